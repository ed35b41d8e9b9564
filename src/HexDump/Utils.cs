/*
 * Formats a byte range as a text hex dump, one line per bytesPerLine bytes. Each line holds an
 * eight-digit hex offset, the bytes as hex pairs with an extra space after every eighth byte, and
 * then a column of their printable ASCII characters. One char buffer sized for a full line is
 * reused, and each line overwrites every column before it is appended.
 */
using System;
using System.Text;

namespace HexDump
{
    class Utils
    {

        public static string HexDump(byte[] bytes, int byteOffset = 0, int length = 0, int bytesPerLine = 32)
        {
            if (bytes == null) return "<null>";
            int bytesLength = bytes.Length - byteOffset;

            // A length of 0, or one longer than what remains after byteOffset, dumps everything to
            // the end of the array.
            if (length > 0 && length < bytesLength) bytesLength = length;

            char[] HexChars = "0123456789ABCDEF".ToCharArray();

            int firstHexColumn =
                  8                   // 8 characters for the address
                + 3;                  // 3 spaces

            // With the default of 32 bytes per line this is 11 + 96 + 3 + 2 = 112, so each line is
            // 144 characters plus the newline.
            int firstCharColumn = firstHexColumn
                + bytesPerLine * 3       // - 2 digit for the hexadecimal value and 1 space
                + (bytesPerLine - 1) / 8 // - 1 extra space every 8 characters from the 9th
                + 2;                  // 2 spaces

            int lineLength = firstCharColumn
                + bytesPerLine           // - characters to show the ascii value
                + Environment.NewLine.Length;     // Carriage return and line feed (should normally be 2)

            char[] line = (new String(' ', lineLength - Environment.NewLine.Length) + Environment.NewLine).ToCharArray();
            // Rounds up: 70 bytes at 32 per line need 3 lines.
            var expectedLines = (bytesLength + bytesPerLine - 1) / bytesPerLine;
            StringBuilder result = new StringBuilder(expectedLines * lineLength);

            for (int i = 0; i < bytesLength; i += bytesPerLine)
            {
                // The printed offset is i + byteOffset, the position in the whole array.
                line[0] = HexChars[(i + byteOffset >> 28) & 0xF];
                line[1] = HexChars[(i + byteOffset >> 24) & 0xF];
                line[2] = HexChars[(i + byteOffset >> 20) & 0xF];
                line[3] = HexChars[(i + byteOffset >> 16) & 0xF];
                line[4] = HexChars[(i + byteOffset >> 12) & 0xF];
                line[5] = HexChars[(i + byteOffset >> 8) & 0xF];
                line[6] = HexChars[(i + byteOffset >> 4) & 0xF];
                line[7] = HexChars[(i + byteOffset >> 0) & 0xF];

                int hexColumn = firstHexColumn;
                int charColumn = firstCharColumn;

                for (int j = 0; j < bytesPerLine; j++)
                {
                    if (j > 0 && (j & 7) == 0) hexColumn++;
                    // Past the end of the data, the last line is padded with spaces so its columns
                    // stay aligned.
                    if (i + j >= bytesLength)
                    {
                        line[hexColumn] = ' ';
                        line[hexColumn + 1] = ' ';
                        line[charColumn] = ' ';
                    }
                    else
                    {
                        byte b = bytes[i + byteOffset + j];
                        line[hexColumn] = HexChars[(b >> 4) & 0xF];
                        line[hexColumn + 1] = HexChars[b & 0xF];
                        // Bytes outside the printable ASCII range 32 to 126 show as a middle dot.
                        line[charColumn] = (b >= 32 && b < 127 ? (char)b : '·');
                    }
                    hexColumn += 3;
                    charColumn++;
                }
                result.Append(line);
            }
            return result.ToString();
        }
    }
}

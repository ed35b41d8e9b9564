using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;

namespace Crossfire.Utility
{
    /// <summary>
    /// Turns the server's message markup into RTF for the message windows: [b] [i] [ul] and their
    /// closing tags, the fonts [fixed] [arcane] [hand] [strange] and [print] (back to the normal
    /// font), and [color=name or #rrggbb] ... [/color].
    /// </summary>
    public static class TextFormat
    {
        public static string FontFixed { get; set; } = "Courier New";
        public static string FontArcane { get; set; } = "Gabriola";
        public static string FontHandwriting { get; set; } = "Segoe Script";
        public static string FontStrange { get; set; } = "Microsoft PhagsPa";

        private static readonly Regex _Tags = new Regex(@"\[(/?)(b|i|ul|fixed|arcane|hand|strange|print|color)(?:=([^\]]*))?\]", RegexOptions.IgnoreCase);

        /// <summary>
        /// Returns a whole RTF document: font 0 is fontName, fonts 1-4 the fixed, arcane,
        /// handwriting and strange fonts; colour 1 is the message colour, later colours come from
        /// colour tags. A colour tag that names no colour is dropped.
        /// </summary>
        public static string FormatToRtf(string message, Color colour, string fontName)
        {
            List<Color> colours = new List<Color>() { colour };
            StringBuilder body = new StringBuilder();
            int last = 0;

            foreach (Match m in _Tags.Matches(message ?? string.Empty))
            {
                AppendText(body, message.Substring(last, m.Index - last));
                last = m.Index + m.Length;

                bool close = m.Groups[1].Length > 0;
                switch (m.Groups[2].Value.ToLowerInvariant())
                {
                    case "b": body.Append(close ? @"\b0 " : @"\b "); break;
                    case "i": body.Append(close ? @"\i0 " : @"\i "); break;
                    case "ul": body.Append(close ? @"\ulnone " : @"\ul "); break;
                    case "print": body.Append(@"\f0 "); break;
                    case "fixed": body.Append(close ? @"\f0 " : @"\f1 "); break;
                    case "arcane": body.Append(close ? @"\f0 " : @"\f2 "); break;
                    case "hand": body.Append(close ? @"\f0 " : @"\f3 "); break;
                    case "strange": body.Append(close ? @"\f0 " : @"\f4 "); break;
                    case "color":
                        if (close)
                        {
                            body.Append(@"\cf1 ");
                            break;
                        }

                        Color c;
                        try
                        {
                            c = ColorTranslator.FromHtml(m.Groups[3].Value.Trim());
                        }
                        catch
                        {
                            break;
                        }
                        if (c.IsEmpty)
                        {
                            break;
                        }

                        int index = colours.FindIndex(x => x.ToArgb() == c.ToArgb());
                        if (index == -1)
                        {
                            colours.Add(c);
                            index = colours.Count - 1;
                        }
                        body.Append(@"\cf").Append(index + 1).Append(' ');
                        break;
                }
            }
            AppendText(body, (message ?? string.Empty).Substring(last));

            StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl");
            string[] fonts = { fontName, FontFixed, FontArcane, FontHandwriting, FontStrange };
            for (int i = 0; i < fonts.Length; i++)
            {
                rtf.Append(@"{\f").Append(i).Append(@"\fnil ").Append(fonts[i]).Append(";}");
            }
            rtf.Append(@"}{\colortbl ;");
            foreach (Color c in colours)
            {
                rtf.Append(@"\red").Append(c.R).Append(@"\green").Append(c.G).Append(@"\blue").Append(c.B).Append(';');
            }
            rtf.Append(@"}\f0\cf1 ").Append(body).Append('}');

            return rtf.ToString();
        }

        private static void AppendText(StringBuilder rtf, string text)
        {
            foreach (char ch in text)
            {
                switch (ch)
                {
                    case '\\':
                    case '{':
                    case '}':
                        rtf.Append('\\').Append(ch);
                        break;
                    case '\r':
                        break;
                    case '\n':
                        rtf.Append(@"\par ");
                        break;
                    case '\t':
                        rtf.Append(@"\tab ");
                        break;
                    default:
                        if (ch > 127)
                        {
                            rtf.Append(@"\u").Append((short)ch).Append('?');
                        }
                        else
                        {
                            rtf.Append(ch);
                        }
                        break;
                }
            }
        }
    }
}

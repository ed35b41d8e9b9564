/*
 * Checks that TextFormat.FormatToRtf turns the server's square-bracket markup into RTF, with a
 * font table, a colour table, and escaped braces and backslashes. It then checks that a
 * RichTextBox reading the result shows the plain text with the right bold, italic and colours.
 */
using System.Drawing;
using System.Windows.Forms;
using Crossfire.Utility;
using Xunit;

namespace ClientTests.ClientUi
{
    public class TextFormatTests
    {
        [Fact]
        public void ServerMarkupBecomesRtf()
        {
            string rtf = TextFormat.FormatToRtf(
                "a [b]bold[/b] [i]it[/i] [fixed]f[print] [arcane]x[/arcane] [hand]h[strange]s[print] [color=red]red[/color] [color=nosuch]none[/color] {\\}",
                Color.Blue, "Sans");

            // Font 0 is the message font passed in, and the fixed and arcane fonts follow as 1 and
            // 2. This check covers only the start of the table, although the text below also uses
            // f3 and f4 for hand and strange.
            Assert.Contains(@"{\fonttbl{\f0\fnil Sans;}{\f1\fnil " + TextFormat.FontFixed + @";}{\f2\fnil " + TextFormat.FontArcane + ";}", rtf);
            // The message colour is colour 1, tag colours follow; a colour tag naming no colour adds none.
            Assert.Contains(@"{\colortbl ;\red0\green0\blue255;\red255\green0\blue0;}", rtf);
            // [print] returns to font 0, and each closing colour tag returns to cf1, the message
            // colour.
            Assert.Contains(@"\f0\cf1 a \b bold\b0  \i it\i0  \f1 f\f0  \f2 x\f0  \f3 h\f4 s\f0  \cf2 red\cf1  none\cf1  \{\\\}}", rtf);

            // What the message window's RichTextBox makes of it.
            using (RichTextBox rtb = new RichTextBox())
            {
                rtb.Rtf = rtf;
                // The markup is gone, and only the literal braces and the backslash remain.
                Assert.Equal("a bold it f x hs red none {\\}", rtb.Text);

                rtb.Select(rtb.Text.IndexOf("bold"), 4);
                Assert.True(rtb.SelectionFont.Bold);
                rtb.Select(rtb.Text.IndexOf("it"), 2);
                Assert.True(rtb.SelectionFont.Italic);
                Assert.False(rtb.SelectionFont.Bold);
                rtb.Select(rtb.Text.IndexOf("red"), 3);
                Assert.Equal(Color.Red.ToArgb(), rtb.SelectionColor.ToArgb());
                rtb.Select(rtb.Text.IndexOf("none"), 4);
                Assert.Equal(Color.Blue.ToArgb(), rtb.SelectionColor.ToArgb());
            }
        }
    }
}

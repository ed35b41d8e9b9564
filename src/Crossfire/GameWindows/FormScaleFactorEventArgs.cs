/*
 * Immutable payload that carries a width and height scale factor as a SizeF, set once through the
 * constructor.
 */
using System.Drawing;

namespace Crossfire.GameWindows
{
    public class FormScaleFactorEventArgs
    {
        public FormScaleFactorEventArgs(SizeF ScaleFactor)
        {
            this.ScaleFactor = ScaleFactor;
        }

        public SizeF ScaleFactor { get; }
    }
}

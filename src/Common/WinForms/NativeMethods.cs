using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Common.WinForms
{
    public static class NativeMethods
    {
        public const int WM_VSCROLL = 0x115;
        public const int SB_LINEUP = 0;
        public const int SB_LINEDOWN = 1;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageUser32(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;

        /// <summary>
        /// On Windows this is user32's SendMessage. Mono has no user32 and its text boxes ignore
        /// WM_VSCROLL, so there a line scroll of a text box moves the box's own scroll bar by one
        /// line; other messages do nothing.
        /// </summary>
        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            if (!IsMono)
            {
                return SendMessageUser32(hWnd, msg, wParam, lParam);
            }

            if (msg == WM_VSCROLL && Control.FromHandle(hWnd) is TextBoxBase box
                && typeof(TextBoxBase).GetField("vscroll", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(box) is ScrollBar bar)
            {
                int line = (int)wParam == SB_LINEUP ? -box.Font.Height : (int)wParam == SB_LINEDOWN ? box.Font.Height : 0;
                bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum - bar.LargeChange + 1, bar.Value + line));
            }
            return IntPtr.Zero;
        }
    }
}

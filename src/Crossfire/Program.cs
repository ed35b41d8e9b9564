using System;
using System.Windows.Forms;
using Crossfire.Forms;

namespace Crossfire
{
    static class Program
    {
        /// <summary>
        /// Settings.xml, the layouts and the key bindings are read from and written to the working
        /// directory.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }
    }
}

// Stand-ins for the VS2015 themes of DockPanelSuite, whose package is not served here: the same
// three class names, each a FlatTheme in its own colours. They are three classes because a dock
// panel ignores a new theme of the same type as its current one.
using System.Drawing;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class VS2015LightTheme : FlatTheme
    {
        public VS2015LightTheme() : base(Color.FromArgb(238, 238, 242), Color.FromArgb(30, 30, 30), Color.FromArgb(0, 122, 204), Color.White, Color.FromArgb(204, 206, 219)) { }
    }

    public class VS2015DarkTheme : FlatTheme
    {
        public VS2015DarkTheme() : base(Color.FromArgb(45, 45, 48), Color.FromArgb(241, 241, 241), Color.FromArgb(0, 122, 204), Color.White, Color.FromArgb(63, 63, 70)) { }
    }

    public class VS2015BlueTheme : FlatTheme
    {
        public VS2015BlueTheme() : base(Color.FromArgb(41, 57, 85), Color.White, Color.FromArgb(255, 242, 157), Color.Black, Color.FromArgb(142, 155, 188)) { }
    }
}

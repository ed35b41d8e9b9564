using System.Drawing;
using WeifenLuo.WinFormsUI.Docking;

namespace Common.Docking
{
    public static class DockPanelSuiteExtensions
    {
        /// <summary>
        /// Replaces the content's pane with one built by the panel theme's pane factory. Unless
        /// show is set, the content stays hidden in its new pane until it is shown.
        /// </summary>
        public static void FloatAt(this IDockContent Content, DockPanel DockPanel, Rectangle floatWindowBounds, bool show = false)
        {
            Content.DockHandler.Pane = DockPanel.Theme.Extender.DockPaneFactory.CreateDockPane(Content, floatWindowBounds, show);
        }
        public static void DockTo(this IDockContent Content, DockPanel DockPanel, DockState visibleState, bool show = false)
        {
            Content.DockHandler.Pane = DockPanel.Theme.Extender.DockPaneFactory.CreateDockPane(Content, visibleState, show);
        }

        /// <summary>
        /// proportion is the share of previousPane's space given to the new pane, which goes on the
        /// alignment side.
        /// </summary>
        public static void DockTo(this IDockContent Content, DockPanel DockPanel, DockPane previousPane, DockAlignment alignment, double proportion, bool show)
        {
            Content.DockHandler.Pane = DockPanel.Theme.Extender.DockPaneFactory.CreateDockPane(Content, previousPane, alignment, proportion, show);
        }
    }
}

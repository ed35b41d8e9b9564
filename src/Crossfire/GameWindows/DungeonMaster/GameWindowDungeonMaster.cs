/*
 * Defines the Dungeon Master game window, which is exported as a GameWindowBase for
 * composition-based discovery. It starts hidden and floating, with load priority 5, and is hidden
 * rather than closed when shut. Its tool-menu image comes from the application resources.
 */
using Crossfire.Properties;
using System.ComponentModel;
using System.ComponentModel.Composition;

namespace Crossfire.GameWindows.DungeonMaster
{
    [Export(typeof(GameWindowBase))]
    public class GameWindowDungeonMaster : GameWindow
    {
        private IContainer components = null;

        public GameWindowDungeonMaster()
        {
            InitializeComponent();
        }

        public override System.Drawing.Image ToolMenuImage
        {
            get { return Resources.Login_16x; }
        }

        public override System.Windows.Forms.ToolStripItemDisplayStyle ToolBarDisplayStyle
        {
            // Returns None for the window's tool-bar display style instead of naming a fixed one.
            get { return System.Windows.Forms.ToolStripItemDisplayStyle.None; }
        }

        /// <summary>
        /// Disposes the component container only when called with disposing true, then defers to
        /// the base for the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();

            gwContent.Size = new System.Drawing.Size(394, 102);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(394, 127);
            this.HideOnClose = true;
            this.InitialState = GameWindowBase.InitialStates.Hidden;
            this.LoadPriority = 5;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "GameWindowDungeonMaster";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Float;
            this.Text = "Dungeon Master";

            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Component Designer generated code
    }
}

using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common.Utility;
using Crossfire.Keybinding;

namespace Crossfire.GameWindows.Keybinds
{
    /// <summary>
    /// Adds or edits one key binding: the key is taken from the key pressed in the key box.
    /// </summary>
    public class FormEditKeybinds : Form
    {
        private Keys _Key = Keys.None;
        private TextBox txtKey;
        private ComboBox cmbModifier;
        private ComboBox cmbLocation;
        private TextBox txtCommand;
        private CheckBox chkEditMode;

        public FormEditKeybinds()
        {
            Text = "Key Binding";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(400, 190);

            var layout = new TableLayoutPanel() { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            txtKey = new TextBox() { ReadOnly = true, Dock = DockStyle.Fill, Text = "(press a key)" };
            cmbModifier = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            cmbModifier.Items.AddRange(Enum.GetValues(typeof(ModifierBinding.ModifierKeys)).Cast<object>().ToArray());
            cmbLocation = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            cmbLocation.Items.AddRange(Enum.GetValues(typeof(KeybindManager.KeybindLocations)).Cast<object>().ToArray());
            txtCommand = new TextBox() { Dock = DockStyle.Fill };
            chkEditMode = new CheckBox() { Text = "Edit mode: only fill in the command line", AutoSize = true };

            var btnOK = new Button() { Text = "OK", DialogResult = DialogResult.OK };
            var btnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel() { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOK });

            AddRow(layout, "Key", txtKey);
            AddRow(layout, "Modifier", cmbModifier);
            AddRow(layout, "Location", cmbLocation);
            AddRow(layout, "Command", txtCommand);
            layout.Controls.Add(chkEditMode, 1, 4);
            layout.Controls.Add(buttons, 1, 5);
            Controls.Add(layout);

            AcceptButton = btnOK;
            CancelButton = btnCancel;

            Modifier = ModifierBinding.ModifierKeys.None;
            BindLocation = KeybindManager.KeybindLocations.Global;
        }

        private static void AddRow(TableLayoutPanel layout, string caption, Control control)
        {
            int row = layout.Controls.Count / 2;
            layout.Controls.Add(new Label() { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            layout.Controls.Add(control, 1, row);
        }

        public Keys Key
        {
            get { return _Key; }
            set
            {
                _Key = value;
                txtKey.Text = value.GetDescription();
            }
        }

        public ModifierBinding.ModifierKeys Modifier
        {
            get { return (ModifierBinding.ModifierKeys)cmbModifier.SelectedItem; }
            set { cmbModifier.SelectedItem = value; }
        }

        public KeybindManager.KeybindLocations BindLocation
        {
            get { return (KeybindManager.KeybindLocations)cmbLocation.SelectedItem; }
            set { cmbLocation.SelectedItem = value; }
        }

        public string Command
        {
            get { return txtCommand.Text; }
            set { txtCommand.Text = value; }
        }

        public bool EditMode
        {
            get { return chkEditMode.Checked; }
            set { chkEditMode.Checked = value; }
        }

        /// <summary>
        /// While the key box has the focus every key but Tab is taken as the key to bind, including
        /// Enter and Escape.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (txtKey.Focused && (keyData & Keys.KeyCode) != Keys.Tab)
            {
                Key = keyData & Keys.KeyCode;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}

/*
 * A dialog for one key binding. The caller sets the properties before showing it and reads them
 * back after OK. The key is taken in ProcessCmdKey, and the modifier and location come from combo
 * boxes that are filled with every value of their enums.
 */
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
        /// <summary>
        /// Stays Keys.None until a key is pressed or set, and the key box keeps its placeholder
        /// text until then.
        /// </summary>
        private Keys _Key = Keys.None;

        public FormEditKeybinds()
        {
            InitializeComponent();

            // The items are added before the setters below, because setting SelectedItem only
            // selects a value that is already in the list.
            cmbModifier.Items.AddRange(Enum.GetValues(typeof(ModifierBinding.ModifierKeys)).Cast<object>().ToArray());
            cmbLocation.Items.AddRange(Enum.GetValues(typeof(KeybindManager.KeybindLocations)).Cast<object>().ToArray());
            Modifier = ModifierBinding.ModifierKeys.None;
            BindLocation = KeybindManager.KeybindLocations.Global;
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
            // The constructor has already selected an item, so this cast unboxes an enum value.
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
            // Tab is let through so that focus can still leave the key box.
            if (txtKey.Focused && (keyData & Keys.KeyCode) != Keys.Tab)
            {
                // Masking with KeyCode drops the Shift, Ctrl and Alt bits, so Ctrl+F5 is stored as
                // F5. Returning true keeps the key away from the text box and from the Accept and
                // Cancel buttons.
                Key = keyData & Keys.KeyCode;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private Label lblKey;
        private TextBox txtKey;
        private Label lblModifier;
        private ComboBox cmbModifier;
        private Label lblLocation;
        private ComboBox cmbLocation;
        private Label lblCommand;
        private TextBox txtCommand;
        private CheckBox chkEditMode;
        private Button btnOK;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.lblKey = new Label();
            this.txtKey = new TextBox();
            this.lblModifier = new Label();
            this.cmbModifier = new ComboBox();
            this.lblLocation = new Label();
            this.cmbLocation = new ComboBox();
            this.lblCommand = new Label();
            this.txtCommand = new TextBox();
            this.chkEditMode = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            // lblKey
            //
            this.lblKey.AutoSize = true;
            this.lblKey.Location = new Point(12, 15);
            this.lblKey.Name = "lblKey";
            this.lblKey.TabIndex = 0;
            this.lblKey.Text = "Key";
            //
            // txtKey
            //
            this.txtKey.Location = new Point(90, 12);
            this.txtKey.Name = "txtKey";
            this.txtKey.ReadOnly = true;
            this.txtKey.Size = new Size(298, 20);
            this.txtKey.TabIndex = 1;
            this.txtKey.Text = "(press a key)";
            //
            // lblModifier
            //
            this.lblModifier.AutoSize = true;
            this.lblModifier.Location = new Point(12, 44);
            this.lblModifier.Name = "lblModifier";
            this.lblModifier.TabIndex = 2;
            this.lblModifier.Text = "Modifier";
            //
            // cmbModifier
            //
            this.cmbModifier.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbModifier.Location = new Point(90, 41);
            this.cmbModifier.Name = "cmbModifier";
            this.cmbModifier.Size = new Size(298, 21);
            this.cmbModifier.TabIndex = 3;
            //
            // lblLocation
            //
            this.lblLocation.AutoSize = true;
            this.lblLocation.Location = new Point(12, 73);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.TabIndex = 4;
            this.lblLocation.Text = "Location";
            //
            // cmbLocation
            //
            this.cmbLocation.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLocation.Location = new Point(90, 70);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new Size(298, 21);
            this.cmbLocation.TabIndex = 5;
            //
            // lblCommand
            //
            this.lblCommand.AutoSize = true;
            this.lblCommand.Location = new Point(12, 102);
            this.lblCommand.Name = "lblCommand";
            this.lblCommand.TabIndex = 6;
            this.lblCommand.Text = "Command";
            //
            // txtCommand
            //
            this.txtCommand.Location = new Point(90, 99);
            this.txtCommand.Name = "txtCommand";
            this.txtCommand.Size = new Size(298, 20);
            this.txtCommand.TabIndex = 7;
            //
            // chkEditMode
            //
            this.chkEditMode.AutoSize = true;
            this.chkEditMode.Location = new Point(90, 128);
            this.chkEditMode.Name = "chkEditMode";
            this.chkEditMode.TabIndex = 8;
            this.chkEditMode.Text = "Edit mode: only fill in the command line";
            //
            // btnOK
            //
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(232, 155);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(313, 155);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            //
            // FormEditKeybinds
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(400, 190);
            this.Controls.Add(this.lblKey);
            this.Controls.Add(this.txtKey);
            this.Controls.Add(this.lblModifier);
            this.Controls.Add(this.cmbModifier);
            this.Controls.Add(this.lblLocation);
            this.Controls.Add(this.cmbLocation);
            this.Controls.Add(this.lblCommand);
            this.Controls.Add(this.txtCommand);
            this.Controls.Add(this.chkEditMode);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEditKeybinds";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Key Binding";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

/*
 * Shows the keybindings of each location in a grouped, sortable list and edits them in place. The
 * Add, Edit and Delete actions change the KeyBind objects in the game's BindingStore directly,
 * update the matching list item, and then save the affected location. The window registers a
 * "bind" user command that opens the add dialog with a preset command. It rebuilds the whole list
 * on load, whenever the manager raises KeybindsChanged, and when server data is cleared. Each list
 * item's Tag pairs the location with the stored KeyBind instance, and every action depends on that
 * pairing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Common.Utility;
using Common.WinForms;
using Crossfire.Keybinding;
using System.Drawing;
using Crossfire.Properties;



namespace Crossfire.GameWindows.Keybinds
{
    [Export(typeof(GameWindowBase))]
    public partial class GameWindowKeybinds : GameWindowBase
    {
        /// <summary>
        /// This one name is used both to register and to unregister the command, and the handler
        /// compares the incoming command against it.
        /// </summary>
        private const string BindUserCommand = "bind";

        private ListViewColumnSorter _sorter;

        public GameWindowKeybinds()
        {
            InitializeComponent();

            // The list gets one group per location, added in enum order. The code later looks
            // groups up with Groups[(int)location], which only works if each location's numeric
            // value equals its position among the groups.
            foreach (KeybindManager.KeybindLocations loc in Enum.GetValues(typeof(KeybindManager.KeybindLocations)))
            {
                lvKeybinds.Groups.Add(loc.ToString(), loc.GetDescription());
            }

            // The sorter is created once here; PopulateData detaches it and reattaches it around
            // each rebuild.
            _sorter = new ListViewColumnSorter(lvKeybinds);
        }

        public override System.Drawing.Image ToolMenuImage
        {
            get { return Resources.ToggleOfficeKeyboardScheme_16x; }
        }

        public override MenuDisplayLocations MenuDisplayLocation
        {
            get { return MenuDisplayLocations.Options; }
        }

        protected override void HookGameInstance(GameInstance gameInstance)
        {
            gameInstance.KeybindManager.KeybindsChanged += KeybindManager_KeybindsChanged;
            // The registration is undone in UnhookGameInstance under the same name, so the command
            // only exists while a game instance is hooked.
            gameInstance.UserCommandManager.RegisterUserCommand(BindUserCommand, UserCommandHandler, "Adds a keybind");
        }

        protected override void UnhookGameInstance(GameInstance gameInstance)
        {
            gameInstance.KeybindManager.KeybindsChanged -= KeybindManager_KeybindsChanged;
            gameInstance.UserCommandManager.UnregisterUserCommand(BindUserCommand);
        }

        protected override void ClearGameWindow(ClearTypeFlags ClearTypes)
        {
            // Only a server clear rebuilds the list; any other clear type leaves it as it is.
            if (ClearTypes.HasFlag(ClearTypeFlags.Server))
            {
                PopulateData();
            }
        }

        private void UserCommandHandler(string Command, string CommandParameters)
        {
            // A "bind" command with empty or whitespace parameters is ignored and opens no dialog.
            if (Command == BindUserCommand && !String.IsNullOrWhiteSpace(CommandParameters))
            {
                AddNewKeybind(CommandParameters);
            }
        }

        private void KeybindManager_KeybindsChanged(object sender, KeybindsChangedEventArgs e)
        {
            // The rebuild goes through UIThread instead of being called directly, because this
            // event comes from the keybind manager rather than from the form.
            this.UIThread(() => PopulateData());
        }

        private void GameWindowKeybinds_Load(object sender, EventArgs e)
        {
            PopulateData();
        }

        private void GameWindowKeybinds_SizeChanged(object sender, EventArgs e)
        {
            lvKeybinds.AutoResizeLastColumn();
        }

        private void lvKeybinds_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            EditSelectedKeybind();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            EditSelectedKeybind();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteSelectedKeybind();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddNewKeybind();
        }

        private void cmsActions_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (lvKeybinds.SelectedItems.Count == 0)
            {
                // Cancelling the opening shows no menu when nothing is selected, so the menu items
                // only appear while a binding is selected.
                e.Cancel = true;
                return;
            }
        }

        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditSelectedKeybind();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSelectedKeybind();
        }

        private void sendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendSelectedKeybind();
        }

        private void PopulateData()
        {
            lvKeybinds.BeginUpdate();
            // The sorter is detached while items are added so the list does not sort on every
            // insert. Assigning it again at the end sorts the full list once.
            lvKeybinds.ListViewItemSorter = null;
            lvKeybinds.Items.Clear();
            // Locations are read in key order, and within each location the bindings keep their
            // stored order.
            foreach (var keygroup in gameInstance.KeybindManager.BindingStore.OrderBy(x => x.Key))
            {
                foreach (KeyBind keybind in keygroup.Value.KeyBindings)
                {
                    ListViewItem item = lvKeybinds.Items.Add(keybind.Key.GetDescription());
                    item.SubItems.Add(keybind.Modifier.GetDescription());
                    item.SubItems.Add(keybind.Command);
                    item.Group = lvKeybinds.Groups[(int)keygroup.Key];

                    // The Tag holds the same KeyBind object as the store, not a copy, so later
                    // edits and deletes act directly on the stored binding.
                    item.Tag = new Tuple<KeybindManager.KeybindLocations, KeyBind>(keygroup.Key, keybind);
                    // Bindings with EditMode set are shown in italics, both here and after an add
                    // or edit.
                    if (keybind.EditMode)
                        item.Font = new Font(Font, FontStyle.Italic);
                }
            }

            lvKeybinds.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.HeaderSize);
            lvKeybinds.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
            // The first column is sized to fit its header and then its content, and the last
            // column is stretched to fill the remaining width.
            lvKeybinds.AutoResizeLastColumn();
            lvKeybinds.ListViewItemSorter = _sorter;
            lvKeybinds.EndUpdate();
        }

        private void EditSelectedKeybind()
        {
            if (lvKeybinds.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, "Please select a binding to edit", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            ListViewItem item = lvKeybinds.SelectedItems[0];

            // This cast assumes that every item was built by PopulateData or AddNewKeybind, which
            // are the only places that set a Tag.
            Tuple<KeybindManager.KeybindLocations, KeyBind> tag = (Tuple<KeybindManager.KeybindLocations, KeyBind>)item.Tag;
            KeybindManager.KeybindLocations bindLocation = tag.Item1;
            KeyBind keybind = tag.Item2;

            using (var dlg = new FormEditKeybinds() { Key = keybind.Key, Modifier = keybind.Modifier, EditMode = keybind.EditMode, Command = keybind.Command, BindLocation = bindLocation })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // The dialog's values are written into the stored KeyBind itself, so the store
                    // changes without the binding being removed and added again.
                    keybind.Key = dlg.Key;
                    keybind.Modifier = dlg.Modifier;
                    keybind.EditMode = dlg.EditMode;
                    keybind.Command = dlg.Command;

                    //Remove and save old location if location has changed
                    if (dlg.BindLocation != bindLocation)
                    {
                        // When the location changes, the same object moves from the old location's
                        // list to the new one, and the Tag is rebuilt so later actions find it in
                        // its new place.
                        gameInstance.KeybindManager.BindingStore[bindLocation].KeyBindings.Remove(keybind);
                        gameInstance.KeybindManager.BindingStore[dlg.BindLocation].KeyBindings.Add(keybind);
                        item.Tag = new Tuple<KeybindManager.KeybindLocations, KeyBind>(dlg.BindLocation, keybind);
                    }

                    item.Text = keybind.Key.GetDescription();
                    item.SubItems[1].Text = keybind.Modifier.GetDescription();
                    item.SubItems[2].Text = keybind.Command;
                    // The group is always set from the dialog's location, which also moves the
                    // item when the location has changed.
                    item.Group = lvKeybinds.Groups[(int)dlg.BindLocation];

                    // Setting the font to null removes an earlier italic, and the item falls back
                    // to the list's font.
                    if (keybind.EditMode)
                        item.Font = new Font(Font, FontStyle.Italic);
                    else
                        item.Font = null;

                    // The new location is saved first. If the binding was moved, the old location
                    // is saved as well, so that it no longer holds the binding; each failed save
                    // shows its own error.
                    if (!gameInstance.KeybindManager.SaveBindings(dlg.BindLocation))
                    {
                        MessageBox.Show(this, "Failed to save " + dlg.BindLocation.ToString() + " bindings", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    if (dlg.BindLocation != bindLocation)
                    {
                        if (!gameInstance.KeybindManager.SaveBindings(bindLocation))
                        {
                            MessageBox.Show(this, "Failed to save " + bindLocation.ToString() + " bindings", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
        }

        private void AddNewKeybind(string Command = "")
        {
            using (var dlg = new FormEditKeybinds())
            {
                // The command is empty when the Add button is used and holds the parameters of a
                // "bind" command when that command is used.
                dlg.Command = Command;
                // "bind" may come while this window was never shown: the main form owns the
                // dialog, as mono would otherwise make this window's handle a top-level one.
                if (dlg.ShowDialog(DockPanel.FindForm()) == DialogResult.OK)
                {
                    // The new binding is added to the store and to the list right here, instead of
                    // the list being rebuilt.
                    KeyBind bind = new KeyBind() { Key = dlg.Key, Modifier = dlg.Modifier, EditMode = dlg.EditMode, Command = dlg.Command };
                    gameInstance.KeybindManager.BindingStore[dlg.BindLocation].KeyBindings.Add(bind);

                    ListViewItem item = lvKeybinds.Items.Add(bind.Key.GetDescription());
                    item.SubItems.Add(bind.Modifier.GetDescription());
                    item.SubItems.Add(bind.Command);
                    item.Group = lvKeybinds.Groups[(int)dlg.BindLocation];

                    item.Tag = new Tuple<KeybindManager.KeybindLocations, KeyBind>(dlg.BindLocation, bind);
                    if (bind.EditMode)
                        item.Font = new Font(Font, FontStyle.Italic);

                    // The new item is selected and scrolled into view, so Edit, Delete and Send
                    // act on it next.
                    item.Selected = true;
                    item.EnsureVisible();

                    if (!gameInstance.KeybindManager.SaveBindings(dlg.BindLocation))
                    {
                        MessageBox.Show(this, "Failed to save " + dlg.BindLocation.ToString() + " bindings", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        private void DeleteSelectedKeybind()
        {
            if (lvKeybinds.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, "Please select a binding to delete", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            ListViewItem item = lvKeybinds.SelectedItems[0];

            Tuple<KeybindManager.KeybindLocations, KeyBind> tag = (Tuple<KeybindManager.KeybindLocations, KeyBind>)item.Tag;
            KeybindManager.KeybindLocations bindLocation = tag.Item1;
            KeyBind keybind = tag.Item2;

            // Button2 makes Cancel the default answer, so pressing Enter keeps the binding.
            if (MessageBox.Show(this, "Are you sure you wish to delete binding?" + Environment.NewLine + Environment.NewLine + keybind.Command, "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                return;

            // The binding is removed from the store before the list item. The item is found by its
            // selected index, which is the same item that was read above.
            gameInstance.KeybindManager.BindingStore[bindLocation].KeyBindings.Remove(keybind);
            lvKeybinds.Items.RemoveAt(lvKeybinds.SelectedIndices[0]);

            if (!gameInstance.KeybindManager.SaveBindings(bindLocation))
            {
                MessageBox.Show(this, "Failed to save " + bindLocation.ToString() + " bindings", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SendSelectedKeybind()
        {
            if (lvKeybinds.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, "Please select a binding to send", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            ListViewItem item = lvKeybinds.SelectedItems[0];

            Tuple<KeybindManager.KeybindLocations, KeyBind> tag = (Tuple<KeybindManager.KeybindLocations, KeyBind>)item.Tag;
            KeyBind keybind = tag.Item2;

            // Only the command text is sent; the binding's key, modifier and location play no
            // part.
            gameInstance.UserCommandManager.SendUserCommand(keybind.Command);
        }


        protected override void InterfaceSettingsChanged(GameSettings.GameSettingsInterface InterfaceSettings, Common.Settings.SettingChangedEventArgs e)
        {
            // The base handler runs first, and then the colours and font are copied onto the list
            // itself.
            base.InterfaceSettingsChanged(InterfaceSettings, e);

            switch (e.SettingName)
            {
                case "BackgroundColour":
                    lvKeybinds.BackColor = InterfaceSettings.BackgroundColour;
                    break;
                case "ForegroundColour":
                    lvKeybinds.ForeColor = InterfaceSettings.ForegroundColour;
                    break;
                case "Font":
                    lvKeybinds.Font = InterfaceSettings.Font;
                    break;
                case "Theme":
                    // The context menu gets the dock panel's theme whenever the theme setting
                    // changes.
                    DockPanel.Theme.ApplyTo(cmsActions);
                    break;
            }
        }
    }
}

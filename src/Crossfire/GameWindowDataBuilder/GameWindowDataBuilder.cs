/*
 * Turns a group of game commands from the loaded game data into a WinForms tool strip of type T.
 * BuildData finds the group by ID and creates the root control. BuildDataInternal then walks the
 * group's sub-items recursively: it resolves group and command references by ID and creates one
 * item per entry through the abstract Create* factories. It styles each item with
 * SetupGroupControl or SetupCommandControl. Subclasses choose the source collection and the
 * control types; any factory or setup step that fails discards the whole result.
 */
using CrossfireData;
using CrossfireResources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Crossfire.GameWindowDataBuilder
{
    public abstract class GameWindowDataBuilder<T> where T : ToolStrip, new()
    {
        protected abstract IEnumerable<GameCommandGroupBase> GameDataStore { get; }
        protected abstract ToolStripDropDownItem CreateGroupControl(CrossfireData.GameCommandGroup commandGroup, System.ComponentModel.Component parent);
        protected abstract ToolStripItem CreateCommandControl(CrossfireData.GameCommand command, System.ComponentModel.Component parent);

        /// <summary>
        /// Returns null, since default(T) is null for a ToolStrip type, when the ID is blank, no
        /// group matches, CreateControl returns null, building fails, or the finished strip has no
        /// items. The caller gets either a complete strip or nothing.
        /// </summary>
        public T BuildData(string GroupID)
        {
            if (string.IsNullOrWhiteSpace(GroupID))
                return default(T);

            // The lookup uses exact ID equality. If several groups share an ID, only the first one
            // in the store is used.
            var group = GameDataStore?.FirstOrDefault(x => x.ID == GroupID);
            if (group == null)
                return default(T);

            var control = CreateControl(group);
            if (control == null)
                return default(T);

            // Only fills in a name the factory left blank. For example, a ContextMenuStrip built
            // for group "main" is named "ContextMenuStripmain".
            if (string.IsNullOrWhiteSpace(control.Name))
                control.Name = typeof(T).Name + group.ID;

            // On failure, the partly built control is disposed here, so callers never receive a
            // half-filled strip.
            if (!BuildDataInternal(group.SubItems, control, control.Items))
            {
                control.Dispose();
                return default(T);
            }

            // A group whose entries were all skipped, for example unresolved references or unknown
            // item types, yields no control rather than an empty one.
            if (control.Items.Count == 0)
            {
                control.Dispose();
                return default(T);
            }

            return control;
        }

        /// <summary>
        /// When set, these defaults replace per-item images, and the setup methods skip the image
        /// lookup. A display style of None means the style is chosen per item from its title and
        /// image.
        /// </summary>
        public Image DefaultGroupImage { get; set; }
        public ToolStripItemDisplayStyle DefaultGroupDisplayStyle { get; set; }
        public Image DefaultCommandImage { get; set; }
        public ToolStripItemDisplayStyle DefaultCommandDisplayStyle { get; set; }

        protected virtual T CreateControl(GameCommandGroupBase gameCommandGroupBase)
        {
            return new T();
        }

        protected virtual ToolStripItem CreateSeperatorControl(GameCommandSeperator seperator, System.ComponentModel.Component parent)
        {
            return new ToolStripSeparator()
            {
                Name = "tsSeparator" + seperator.ID
            };
        }

        public event EventHandler CommandClick;

        /// <summary>
        /// Always returns true here; an override can return false to abort the whole build. This
        /// runs before the group's children are built. It therefore sets its own drop-down image
        /// margin to hidden first, and a child with an image can later switch that margin back on.
        /// </summary>
        protected virtual bool SetupGroupControl(GameCommandGroup commandGroup, System.ComponentModel.Component parent, ToolStripDropDownItem toolStripDropDownItem)
        {
            Image img = DefaultGroupImage;
            ToolStripItemDisplayStyle displayStyle = DefaultGroupDisplayStyle;

            // The image name is looked up first in the game resources, then in the application's
            // embedded resources. If both miss, the item has no image.
            if (img == null && !string.IsNullOrWhiteSpace(commandGroup.Image))
            {
                img = GameResourceLoader.GetImage(commandGroup.Image);
                if (img == null)
                    img = Crossfire.Properties.Resources.ResourceManager.GetObject(commandGroup.Image) as Bitmap;
            }

            // Picks a style only if none was configured. Title plus image gives ImageAndText,
            // title alone gives Text, image alone gives Image, and with neither the style stays
            // None.
            if (displayStyle == ToolStripItemDisplayStyle.None)
            {
                if (!string.IsNullOrWhiteSpace(commandGroup.Title) && img != null)
                    displayStyle = ToolStripItemDisplayStyle.ImageAndText;
                else if (!string.IsNullOrWhiteSpace(commandGroup.Title))
                    displayStyle = ToolStripItemDisplayStyle.Text;
                else if (img != null)
                    displayStyle = ToolStripItemDisplayStyle.Image;
            }

            toolStripDropDownItem.Text = commandGroup.Title;
            toolStripDropDownItem.Tag = commandGroup;
            toolStripDropDownItem.Image = img;
            toolStripDropDownItem.DisplayStyle = displayStyle;

            if (!string.IsNullOrWhiteSpace(commandGroup.ToolTip))
            {
                toolStripDropDownItem.ToolTipText = commandGroup.ToolTip;
                toolStripDropDownItem.AutoToolTip = false;
            }

            if (toolStripDropDownItem.DropDown is ToolStripDropDownMenu drop)
            {
                drop.ShowImageMargin = false;
            }

            // A group with an image turns on the image margin of the drop-down it sits in, so
            // icons have room. A top-level parent that is not a ToolStripDropDownItem is left as
            // it is.
            if (img != null)
            {
                if (parent is ToolStripDropDownItem pToolStripDropDownItem)
                {
                    if (pToolStripDropDownItem.DropDown is ToolStripDropDownMenu pDrop)
                    {
                        pDrop.ShowImageMargin = true;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Resolves the image and display style the same way SetupGroupControl does. Always returns
        /// true here; an override can return false to abort the build.
        /// </summary>
        protected virtual bool SetupCommandControl(GameCommand command, System.ComponentModel.Component parent, ToolStripItem toolStripItem)
        {
            Image img = DefaultCommandImage;
            ToolStripItemDisplayStyle displayStyle = DefaultCommandDisplayStyle;

            if (img == null && !string.IsNullOrWhiteSpace(command.Image))
            {
                img = GameResourceLoader.GetImage(command.Image);
                if (img == null)
                    img = Crossfire.Properties.Resources.ResourceManager.GetObject(command.Image) as Bitmap;
            }

            if (displayStyle == ToolStripItemDisplayStyle.None)
            {
                if (!string.IsNullOrWhiteSpace(command.Title) && img != null)
                    displayStyle = ToolStripItemDisplayStyle.ImageAndText;
                else if (!string.IsNullOrWhiteSpace(command.Title))
                    displayStyle = ToolStripItemDisplayStyle.Text;
                else if (img != null)
                    displayStyle = ToolStripItemDisplayStyle.Image;
            }

            toolStripItem.Text = command.Title;
            toolStripItem.Tag = command;
            toolStripItem.Image = img;
            toolStripItem.DisplayStyle = displayStyle;
            
            // With AutoToolTip off, the explicit ToolTipText below is shown instead of the item
            // text. The tooltip always begins with the quoted command string.
            toolStripItem.AutoToolTip = false;
            if (string.IsNullOrWhiteSpace(command.ToolTip))
            {
                toolStripItem.ToolTipText = string.Format("\"{0}\"", command.CommandString);
            }
            else
            {
                // For example, command string apply with tooltip Use item gives the text "apply" -
                // Use item, including the quotes around apply.
                toolStripItem.ToolTipText = string.Format("\"{0}\" - {1}", command.CommandString, command.ToolTip);
            }

            if (img != null)
            {
                if (parent is ToolStripDropDownItem pToolStripDropDownItem)
                {
                    if (pToolStripDropDownItem.DropDown is ToolStripDropDownMenu pDrop)
                    {
                        pDrop.ShowImageMargin = true;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false as soon as any factory returns null or a setup step fails, and BuildData
        /// then discards everything. Null entries, references that resolve to nothing and items of
        /// any other type are skipped without failing.
        /// </summary>
        private bool BuildDataInternal(IEnumerable<GameCommandBase> gameCommands, System.ComponentModel.Component itemsOwner, ToolStripItemCollection items)
        {
            foreach (var itm in gameCommands)
            {
                if (itm == null)
                    continue;
                if (itm is GameGroupRef || itm is GameCommandGroup)
                {
                    var group = itm as GameCommandGroup;
                    if (group == null)
                    {
                        var groupref = itm as GameGroupRef;
                        if (groupref == null)
                            return false;

                        // A group reference is resolved against the global CommandGroups list, not
                        // against the store the root came from.
                        group = GameDataLoader.GameData.CommandGroups.FirstOrDefault(x => x.ID == groupref.ID);
                    }

                    if (group == null)
                        continue; 

                    var groupControl = CreateGroupControl(group, itemsOwner);
                    if (groupControl == null)
                        return false;

                    if (!SetupGroupControl(group, itemsOwner, groupControl))
                        return false;

                    // The group item is added before its children are built, so its drop-down
                    // exists when child setup adjusts the parent's image margin.
                    items.Add(groupControl);

                    // Recurses with the group item as owner, so nested entries get that item as
                    // their parent, and factories can use this to tell top-level items from nested
                    // ones.
                    if (!BuildDataInternal(group.SubItems, groupControl, groupControl.DropDownItems))
                        return false;
                }
                else if (itm is GameCommandRef || itm is GameCommand)
                {
                    var command = itm as GameCommand;
                    if (command == null)
                    {
                        var commandref = itm as GameCommandRef;
                        if (commandref == null)
                            return false;

                        // Command references are resolved against the global Commands list by ID;
                        // a reference that matches nothing is skipped by the check below.
                        command = GameDataLoader.GameData.Commands.FirstOrDefault(x => x.ID == commandref.ID);
                    }

                    if (command == null)
                        continue;

                    var commandControl = CreateCommandControl(command, itemsOwner);
                    if (commandControl == null)
                        return false;

                    if (!SetupCommandControl(command, itemsOwner, commandControl))
                        return false;

                    // Only handlers subscribed before BuildData runs are attached. Subscribing to
                    // CommandClick later does not affect controls that were already built.
                    if (CommandClick != null)
                        commandControl.Click += CommandClick;

                    items.Add(commandControl);
                }
                else if (itm is GameCommandSeperator sep)
                {
                    var seperator = CreateSeperatorControl(sep, itemsOwner);
                    if (seperator == null)
                        return false;

                    items.Add(seperator);
                }
            }

            return true;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Common.WinForms.ActionMenuHelper {
    /// <summary>
    /// Keeps a context menu of actions on the selected item of a control. Each action may also have
    /// a mouse gesture that runs it directly, and ContextMenuShortcut is the gesture that opens the
    /// menu. Derived classes supply the selection and turn the control's clicks into gestures.
    /// </summary>
    public abstract class ActionMenuHelper<T> {
        private class ActionEntry {
            public ToolStripMenuItem MenuItem;
            public Action<T> Action;
            public ActionShortcuts Shortcut;
        }

        private List<ActionEntry> _actions = new List<ActionEntry>();

        public ContextMenuStrip ActionMenu { get; } = new ContextMenuStrip();
        public ActionShortcuts ContextMenuShortcut { get; set; } = ActionShortcuts.RightMouseClick;

        protected abstract bool IsItemSelected { get; }
        protected abstract T SelectedItem { get; }

        /// <summary>
        /// Adds an action to the menu; the returned id is what SetShortcut and SetTooltip take.
        /// </summary>
        public int AddAction(string title, Image image, Action<T> action, ActionShortcuts shortcut = ActionShortcuts.None) {
            ActionEntry entry = new ActionEntry { MenuItem = new ToolStripMenuItem(title, image), Action = action, Shortcut = shortcut };
            entry.MenuItem.Click += (s, e) => RunAction(entry);
            ActionMenu.Items.Add(entry.MenuItem);
            _actions.Add(entry);
            return _actions.Count - 1;
        }

        /// <summary>
        /// The action gets the named property of the selected item, e.g. a tree node's Tag; it does
        /// not run when that property holds no U.
        /// </summary>
        public int AddAction<U>(string title, Image image, Action<U> action, ActionShortcuts shortcut, string itemProperty) {
            return AddAction(title, image, item => {
                if (item.GetType().GetProperty(itemProperty)?.GetValue(item) is U value) {
                    action(value);
                }
            }, shortcut);
        }

        public void AddSeparator() {
            ActionMenu.Items.Add(new ToolStripSeparator());
        }

        public void SetShortcut(int id, ActionShortcuts shortcut) {
            _actions[id].Shortcut = shortcut;
        }

        public void SetTooltip(int id, string tooltip) {
            _actions[id].MenuItem.ToolTipText = tooltip;
        }

        /// <summary>
        /// With an item selected, the menu gesture opens the menu at the pointer and any other
        /// gesture runs the first action bound to it.
        /// </summary>
        protected void PerformAction(ActionShortcuts shortcut) {
            if (shortcut == ActionShortcuts.None || !IsItemSelected) {
                return;
            }

            if (shortcut == ContextMenuShortcut) {
                ActionMenu.Show(Cursor.Position);
                return;
            }

            ActionEntry entry = _actions.FirstOrDefault(x => x.Shortcut == shortcut);
            if (entry != null) {
                RunAction(entry);
            }
        }

        /// <summary>
        /// Shift takes precedence over Control; a double click counts only for the left button.
        /// </summary>
        protected ActionShortcuts BuildShortcut(MouseEventArgs e, bool isDoubleClick = false) {
            bool shift = (Control.ModifierKeys & Keys.Shift) != 0;
            bool control = (Control.ModifierKeys & Keys.Control) != 0;

            switch (e.Button) {
                case MouseButtons.Left:
                    if (isDoubleClick) {
                        return ActionShortcuts.DoubleLeftClick;
                    }
                    return shift ? ActionShortcuts.ShiftLeftClick : control ? ActionShortcuts.ControlLeftClick : ActionShortcuts.LeftMouseClick;
                case MouseButtons.Right when !isDoubleClick:
                    return shift ? ActionShortcuts.ShiftRightClick : control ? ActionShortcuts.ControlRightClick : ActionShortcuts.RightMouseClick;
                case MouseButtons.Middle when !isDoubleClick:
                    return shift ? ActionShortcuts.ShiftMiddleClick : control ? ActionShortcuts.ControlMiddleClick : ActionShortcuts.MiddleMouseClick;
                default:
                    return ActionShortcuts.None;
            }
        }

        private void RunAction(ActionEntry entry) {
            if (IsItemSelected) {
                entry.Action(SelectedItem);
            }
        }
    }
}

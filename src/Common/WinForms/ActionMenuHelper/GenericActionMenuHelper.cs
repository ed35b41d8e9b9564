/*
 * Turns a control's presses, releases and double clicks into gestures for the base helper, and
 * asks the owner through two events whether anything is selected and what it is. Each query raises
 * a fresh argument object, so no answer carries over between calls.
 */
using System;
using System.Windows.Forms;

namespace Common.WinForms.ActionMenuHelper {
    /// <summary>
    /// Routes clicks on any control to the base helper; the owner supplies the selection through
    /// GetIsItemSelected and GetSelectedItem.
    /// </summary>
    public class GenericActionMenuHelper<TControl, TItem> : ActionMenuHelper<TItem> where TControl : Control {
        public class IsItemSelectedEventArgs : EventArgs {
            public bool IsItemSelected { get; set; }
        }

        public class SelectedItemEventArgs : EventArgs {
            public TItem SelectedItem { get; set; }
        }

        public event EventHandler<IsItemSelectedEventArgs> GetIsItemSelected;
        public event EventHandler<SelectedItemEventArgs> GetSelectedItem;

        private int _clicks;

        public GenericActionMenuHelper(TControl control) {
            if (control == null) {
                throw new ArgumentNullException("control");
            }

            // The count recorded on press lets the matching release tell a single click from a
            // double click. For example, the second press of a double click has Clicks 2, so its
            // release does nothing and MouseDoubleClick handles the gesture alone.
            control.MouseDown += (s, e) => _clicks = e.Clicks;
            control.MouseUp += (s, e) => {
                if (_clicks == 1) {
                    PerformAction(BuildShortcut(e));
                }
            };
            control.MouseDoubleClick += (s, e) => PerformAction(BuildShortcut(e, true));
        }

        /// <summary>
        /// Without a handler nothing counts as selected.
        /// </summary>
        protected override bool IsItemSelected {
            get {
                IsItemSelectedEventArgs e = new IsItemSelectedEventArgs();
                GetIsItemSelected?.Invoke(this, e);
                return e.IsItemSelected;
            }
        }

        protected override TItem SelectedItem {
            get {
                SelectedItemEventArgs e = new SelectedItemEventArgs();
                // Without a handler this returns default(TItem), such as null for a reference
                // type. With several handlers, the last one to set SelectedItem wins.
                GetSelectedItem?.Invoke(this, e);
                return e.SelectedItem;
            }
        }
    }
}

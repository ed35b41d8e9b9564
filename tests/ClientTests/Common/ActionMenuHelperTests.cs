using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common.WinForms.ActionMenuHelper;
using Xunit;

namespace ClientTests
{
    public class ActionMenuHelperTests
    {
        /// <summary>
        /// Raises a click's events in the order mono's list box does, which raises MouseDoubleClick
        /// itself from the second release.
        /// </summary>
        private class ClickableListBox : ListBox
        {
            public void Click(MouseButtons button, int row, int clicks = 1)
            {
                Rectangle bounds = GetItemRectangle(row);
                for (int i = 1; i <= clicks; i++)
                {
                    MouseEventArgs e = new MouseEventArgs(button, i, bounds.X + 2, bounds.Y + 2, 0);
                    OnMouseDown(e);
                    OnMouseUp(e);
                }
            }
        }

        /// <summary>
        /// Gestures with Shift or Control need a keyboard, so they are fed in directly.
        /// </summary>
        private class GestureHelper : ListBoxActionMenuHelper<string>
        {
            public GestureHelper(ListBox listBox) : base(listBox) { }
            public void Perform(ActionShortcuts shortcut) => PerformAction(shortcut);
        }

        private static void WithHelper(System.Action<ClickableListBox, GestureHelper, List<string>> test)
        {
            using (Form form = new Form())
            {
                ClickableListBox list = new ClickableListBox { Dock = DockStyle.Fill };
                list.Items.AddRange(new object[] { "a", "b", "c" });
                form.Controls.Add(list);
                form.Show();

                GestureHelper helper = new GestureHelper(list);
                List<string> ran = new List<string>();
                foreach (ActionShortcuts gesture in System.Enum.GetValues(typeof(ActionShortcuts)).Cast<ActionShortcuts>().Skip(1))
                {
                    helper.AddAction(gesture.ToString(), null, item => ran.Add(gesture + " " + item), gesture);
                }
                test(list, helper, ran);
                helper.ActionMenu.Close();
            }
        }

        [Fact]
        public void ClicksOnTheListRunTheirActionOnTheRowUnderThePointer()
        {
            WithHelper((list, helper, ran) =>
            {
                list.Click(MouseButtons.Middle, 1);
                list.Click(MouseButtons.Left, 2, clicks: 2);
                // The release ending a double click is no second single click.
                Assert.Equal(new[] { "MiddleMouseClick b", "LeftMouseClick c", "DoubleLeftClick c" }, ran);

                // Right click is the menu gesture: it opens the menu instead of running its action.
                list.Click(MouseButtons.Right, 0);
                Assert.Equal(0, list.SelectedIndex);
                Assert.True(helper.ActionMenu.Visible);
                Assert.Equal(3, ran.Count);
            });
        }

        [Fact]
        public void EachGestureRunsItsActionAndTheMenuMovesWithContextMenuShortcut()
        {
            WithHelper((list, helper, ran) =>
            {
                helper.Perform(ActionShortcuts.ShiftLeftClick);
                Assert.Empty(ran);

                list.SelectedIndex = 1;
                // The inventory's alternate bindings: the menu moves to Shift+right click.
                helper.ContextMenuShortcut = ActionShortcuts.ShiftRightClick;
                foreach (ActionShortcuts gesture in System.Enum.GetValues(typeof(ActionShortcuts)))
                {
                    helper.Perform(gesture);
                }
                Assert.Equal(new[] { "LeftMouseClick", "RightMouseClick", "MiddleMouseClick", "DoubleLeftClick", "ShiftLeftClick",
                    "ShiftMiddleClick", "ControlLeftClick", "ControlRightClick", "ControlMiddleClick" }.Select(x => x + " b"), ran);
                Assert.True(helper.ActionMenu.Visible);
            });
        }
    }
}

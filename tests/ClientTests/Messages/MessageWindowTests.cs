/*
 * Drives the client's message window by typing commands into its command box and checking where
 * each reply lands: the main message list, the critical list, the status label, a popup or a
 * message box. A 50 ms timer started in the constructor handles every query or formatted-message
 * form it finds. It records the form's text in _Popups, fills a query's answer box from _Answers
 * in order, and closes the form with OK. A test must enqueue its answers before typing the command
 * that asks for them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClientTests.Client;
using Crossfire.Forms;
using Crossfire.GameWindows;
using Crossfire.GameWindows.Messages;
using Crossfire.Utility.Forms;
using Xunit;

namespace ClientTests.Messages
{
    /// <summary>
    /// Commands typed into the message window's command box while Hero plays on the stand-in server.
    /// </summary>
    public class MessageWindowTests : PlayingClientTestBase
    {
        private readonly Timer _Answerer = new Timer() { Interval = 50 };
        /// <summary>
        /// Answers are used first in, first out, one per query form. An empty queue makes Dequeue
        /// throw inside the tick.
        /// </summary>
        private readonly Queue<string> _Answers = new Queue<string>();
        /// <summary>
        /// Popup texts in the order they were handled; prompts with a password-style answer box get
        /// a "hidden: " prefix.
        /// </summary>
        private readonly List<string> _Popups = new List<string>();

        public MessageWindowTests()
        {
            // Book popups are read and closed, server queries answered with the queued answers.
            _Answerer.Tick += (s, e) =>
            {
                // ToArray copies the matching forms before any of them is closed below.
                foreach (var form in Application.OpenForms.OfType<Form>().Where(x => x is FormQuery || x is FormFormattedMessageBox).ToArray())
                {
                    // A form with a tbAnswer box is a query whose prompt sits in tbQuery; without
                    // one it is a message box whose text sits in rtbMessage.
                    var answer = form.Controls["tbAnswer"] as TextBox;
                    _Popups.Add((answer?.UseSystemPasswordChar == true ? "hidden: " : "") + form.Controls[answer == null ? "rtbMessage" : "tbQuery"].Text);
                    if (answer != null)
                    {
                        answer.Text = _Answers.Dequeue();
                    }
                    // Setting DialogResult closes a form shown with ShowDialog.
                    form.DialogResult = DialogResult.OK;
                }
            };
            _Answerer.Start();
        }

        public override void Dispose()
        {
            // The timer is disposed first so no tick touches forms once base.Dispose has run.
            _Answerer.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Finds txtMessage at any depth in the window and raises the protected OnKeyDown with
        /// Return through reflection, as an Enter key press would. The emptied box shows the
        /// command was taken.
        /// </summary>
        private void Type(string command)
        {
            var box = Window<GameWindowMessages>().Controls.Find("txtMessage", true)[0];
            box.Text = command;
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Return) });
            Assert.Equal("", box.Text);
        }

        private string Shown<T>() where T : GameWindowMessageBase => Window<T>().Controls.Find("rtbMessages", true)[0].Text;

        /// <summary>
        /// Reads a private instance field by name. A wrong name makes GetField return null, and the
        /// call then throws.
        /// </summary>
        private static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        [Fact]
        public void ServerAnswersShowInTheMessageWindowCriticalOnesAlsoInTheCriticalWindowAndBooksInAPopup()
        {
            Type("say hello");
            WaitUntil(() => Shown<GameWindowMessages>().Contains("You say: hello") && Shown<GameWindowCriticalMessages>().Contains("You say: hello"));

            // An unknown command is reported only in the main list and the status strip label, not
            // in the critical window.
            Type("frobnicate");
            WaitUntil(() => Shown<GameWindowMessages>().EndsWith("Unknown command: frobnicate"));
            Assert.DoesNotContain("frobnicate", Shown<GameWindowCriticalMessages>());
            Assert.Equal("Unknown command: frobnicate", Field<ToolStripStatusLabel>(Form, "slblMessages").Text);

            // A book's text goes only to a popup, never into the message list.
            Type("apply old book");
            WaitUntil(() => _Popups.Any(x => x.StartsWith("A Short History of Haven")));
            Assert.DoesNotContain("Short History", Shown<GameWindowMessages>());
        }

        [Fact]
        public void ClientCommandsDoTheirWorkWithoutTheServer()
        {
            Type("echo hi there");
            Type("usercommands");
            WaitUntil(() => Shown<GameWindowMessages>().Contains("hi there\n") && Shown<GameWindowMessages>().Contains("clearinfo, echo, hidewindow"));

            var quests = Window<Crossfire.GameWindows.Quests.GameWindowQuests>();
            bool visible = quests.DockStateVisible;
            // The toggle takes effect at once, so no wait is needed before the assert.
            Type("togglewindow GameWindowQuests");
            Assert.NotEqual(visible, quests.DockStateVisible);

            // A layout saved from the Layout menu with the quests toggled, loaded back after toggling them again.
            Field<ToolStripMenuItem>(Form, "saveLayoutToolStripMenuItem").DropDownItems.OfType<ToolStripMenuItem>().Single(x => x.Text == "Custom Layout 1").PerformClick();
            Assert.Contains("Saved window layout: Custom Layout 1", MessageBoxes);
            Type("togglewindow GameWindowQuests");
            Assert.Equal(visible, quests.DockStateVisible);
            // The menu's "Custom Layout 1" is loaded by the name Custom1. The toggled state it
            // saved comes back.
            Type("loadwindowlayout Custom1");
            Assert.NotEqual(visible, quests.DockStateVisible);

            Type("clearinfo");
            WaitUntil(() => Shown<GameWindowMessages>() == "" && Shown<GameWindowCriticalMessages>() == "");
        }

        [Fact]
        public void QueryAnswersAreSentBackAndAFailureIsShown()
        {
            // The yes/no box is closed without a yes.
            Type("delete");
            WaitUntil(() => Shown<GameWindowMessages>().Contains("You answered no; nothing happens."));

            // The two answers are the current and the new password, used in that order by the two
            // prompts checked below.
            _Answers.Enqueue("secret");
            _Answers.Enqueue("n3w");
            Type("password");
            WaitUntil(() => Shown<GameWindowMessages>().Contains("Your password was changed."));
            Assert.Equal(new[] { "hidden: Password change.\r\nPlease enter your current password.", "hidden: Please enter your new password." }, _Popups);
            Assert.Equal("n3w", Server.World.AccountCharacters["tester"].Single(x => x.Name == "Hero").Password);

            // With the password now n3w, "secret" is wrong. The server refuses after the first
            // prompt, so no second answer is queued.
            _Answers.Enqueue("secret");
            Type("password");
            WaitUntil(() => MessageBoxes.Contains("Failure: password The current password is wrong."));
        }
    }
}

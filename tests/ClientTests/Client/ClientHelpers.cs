using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Common.Plugins;
using Xunit;

namespace ClientTests.Client
{
    /// <summary>
    /// Runs a test in a fresh working directory (the client keeps Settings.xml and its layouts
    /// there), pumps the UI while waiting, and closes the message boxes the client shows, keeping
    /// their text.
    /// </summary>
    public abstract class ClientTestBase : IDisposable
    {
        private readonly string _OldDirectory = Directory.GetCurrentDirectory();
        private readonly string _Directory = Path.Combine(Path.GetTempPath(), "clienttest-" + Guid.NewGuid().ToString("N"));
        private readonly System.Windows.Forms.Timer _MessageBoxCloser = new System.Windows.Forms.Timer() { Interval = 50 };
        protected readonly List<string> MessageBoxes = new List<string>();

        protected ClientTestBase()
        {
            Directory.CreateDirectory(_Directory);
            Directory.SetCurrentDirectory(_Directory);
            // A loaded FormMain adds the client to the process-wide plug-in catalog, whose window loader refuses any
            // later change; each test's FormMain starts from a catalog of its own.
            typeof(GlobalSettings).GetField("<Catalog>k__BackingField", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
                .SetValue(null, new System.ComponentModel.Composition.Hosting.AggregateCatalog());

            // Mono's message box is a form of its own; its text is kept in a private field.
            _MessageBoxCloser.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToArray())
                {
                    var text = box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(box);
                    MessageBoxes.Add(text as string ?? box.Text);
                    box.Close();
                }
            };
            _MessageBoxCloser.Start();
        }

        public virtual void Dispose()
        {
            _MessageBoxCloser.Dispose();
            foreach (var form in Application.OpenForms.Cast<Form>().ToArray())
            {
                form.Dispose();
            }
            Directory.SetCurrentDirectory(_OldDirectory);
            Directory.Delete(_Directory, true);
        }

        protected static void WaitUntil(Func<bool> condition, int seconds = 10, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(condition(), $"condition waited for at line {line}");
        }

        protected static T OpenForm<T>() where T : Form => Application.OpenForms.OfType<T>().FirstOrDefault();
    }
}

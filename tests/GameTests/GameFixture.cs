using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Crossfire;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
    /// <summary>
    /// One Game1 for all tests, on its own thread (MonoGame's GL calls stay on the thread that made the window).
    /// Tests hand it work with Do and let frames run with Frames. Keys go into MonoGame's list of held keys, the
    /// list SDL key events fill and Keyboard.GetState reads, so Game1.Update sees them as the player's keys.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        readonly BlockingCollection<Action> mWork = new BlockingCollection<Action>();
        readonly Thread mThread;
        Game1 mGame;
        List<Keys> mHeld;

        public GameFixture()
        {
            NewWorkingDirectory();
            mThread = new Thread(() => { foreach (Action a in mWork.GetConsumingEnumerable()) a(); });
            mThread.Start();
            Do(() =>
            {
                mGame = new Game1();
                mHeld = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                mGame.RunOneFrame();
            });
        }

        /// <summary>SaveFile.xml is written in the working directory: each test that saves gets a new one.</summary>
        public static string NewWorkingDirectory()
        {
            string dir = Directory.CreateTempSubdirectory("crossfire-").FullName;
            Directory.SetCurrentDirectory(dir);
            return dir;
        }

        public void Do(Action action)
        {
            ExceptionDispatchInfo error = null;
            using var done = new ManualResetEventSlim();
            mWork.Add(() => { try { action(); } catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); } done.Set(); });
            done.Wait();
            error?.Throw();
        }

        public void Frames(int count) => Do(() => { for (int i = 0; i < count; i++) mGame.RunOneFrame(); });

        internal GUIScreen Gui => (GUIScreen)typeof(Game1).GetField("mGUIScreen", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mGame);
        internal Level Level => (Level)typeof(Game1).GetField("mLevel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mGame);
        internal GUIScreen.GUIState State => Gui.mGUIState;

        public void Hold(Keys key, bool down) => Do(() => { if (down) mHeld.Add(key); else mHeld.Remove(key); });

        /// <summary>Holds a key for a few frames and lets it go, as a player's key press.</summary>
        public void Press(Keys key, int frames = 3)
        {
            Hold(key, true);
            Frames(frames);
            Hold(key, false);
            Frames(3);
        }

        internal void WaitFor(GUIScreen.GUIState state, double seconds)
        {
            for (int i = 0; i < seconds * 60 && State != state; i++)
                Frames(1);
            Assert.Equal(state, State);
        }

        public void Dispose()
        {
            Do(() => mGame.Dispose());
            mWork.CompleteAdding();
            mThread.Join();
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}

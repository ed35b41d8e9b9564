using System.Xml.Serialization;
using Crossfire;
using Microsoft.Xna.Framework.Input;
using Xunit;
using S = Crossfire.GUIScreen.GUIState;

namespace GameTests
{
    [Collection("game")]
    public class GameRunTests
    {
        readonly GameFixture f;

        public GameRunTests(GameFixture fixture) { f = fixture; }

        [Fact]
        public void Keys_LeadFromSplashThroughTheMenusIntoPlayAndBack()
        {
            f.WaitFor(S.MAIN_MENU, 10);

            // Options: both volumes, then Back.
            f.Press(Keys.Down); f.Press(Keys.Down); f.Press(Keys.Enter);
            Assert.Equal(S.OPTION_MENU, f.State);
            float bgm = SoundManager.volumeBGM, sfx = SoundManager.volumeSFX;
            f.Press(Keys.Right); f.Press(Keys.Down); f.Press(Keys.Left);
            Assert.True(SoundManager.volumeBGM > bgm && SoundManager.volumeSFX < sfx);
            f.Press(Keys.Down); f.Press(Keys.Enter);
            Assert.Equal(S.MAIN_MENU, f.State);

            // Credits and high scores open on Enter and close on Enter.
            f.Press(Keys.Down); f.Press(Keys.Enter);
            Assert.Equal(S.CREDITS, f.State);
            f.Press(Keys.Enter); f.Press(Keys.Up); f.Press(Keys.Up); f.Press(Keys.Enter);
            Assert.Equal(S.HIGHSCORE, f.State);
            f.Press(Keys.Enter); f.Press(Keys.Up); f.Press(Keys.Enter);
            Assert.Equal(S.FADE, f.State);

            // The comic follows the fade; Enter skips it into play, where the run's distance is the score.
            f.WaitFor(S.COMIC_STRIP, 4);
            f.Press(Keys.Enter);
            Assert.Equal(S.INGAME, f.State);
            float x = Level.mPlayer.mPosition.X;
            f.Press(Keys.Right, 20);
            Assert.True(Level.mPlayer.mPosition.X > x);
            Assert.True(Level.mScore > 1);

            // Escape pauses; Up wraps to Quit, which ends the run at the main menu.
            f.Press(Keys.Escape);
            Assert.Equal(S.PAUSE, f.State);
            f.Press(Keys.Up); f.Press(Keys.Enter);
            Assert.Equal(S.MAIN_MENU, f.State);
        }

        [Fact]
        public void FinishedRun_IsStoredOnceUnderTheTypedName()
        {
            string dir = GameFixture.NewWorkingDirectory();
            f.WaitFor(S.MAIN_MENU, 10);
            f.Press(Keys.Enter);
            f.WaitFor(S.COMIC_STRIP, 4);
            f.Press(Keys.Enter);
            f.Frames(30);

            // A long run (score 120000, above five rows, three jeeps at a time) ends with the player shot down.
            f.Do(() => { Level.mRunDistance = 120000; f.Level.mCurrentJeepLimit = 3; Level.mPlayer.mHealth = 0; });
            f.WaitFor(S.STATBOARD, 5);
            f.Frames(30);
            f.Press(Keys.Enter);
            Assert.Equal(S.ENTER_NAME, f.State);

            f.Hold(Keys.LeftShift, true); f.Press(Keys.Z); f.Hold(Keys.LeftShift, false);
            f.Press(Keys.O); f.Press(Keys.X); f.Press(Keys.Back); f.Press(Keys.E);
            f.Press(Keys.Enter);
            Assert.Equal(S.HIGHSCORE, f.State);
            f.Frames(30);
            f.Press(Keys.Enter);
            Assert.Equal(S.MAIN_MENU, f.State);

            // The next game starts with one jeep at a time again; Quit leads back to the menu.
            f.Press(Keys.Enter);
            f.WaitFor(S.COMIC_STRIP, 4);
            f.Press(Keys.Enter);
            Assert.Equal(1, f.Level.mCurrentJeepLimit);
            f.Press(Keys.Escape); f.Press(Keys.Up); f.Press(Keys.Enter);
            Assert.Equal(S.MAIN_MENU, f.State);

            SaveFileData data;
            using (var file = File.OpenRead(Path.Combine(dir, "SaveFile.xml")))
                data = (SaveFileData)new XmlSerializer(typeof(SaveFileData)).Deserialize(file);
            Assert.Equal(new[] { "Alex", "Robin", "Jamie", "Casey", "Morgan", "Zoe", "Alex", "Robin", "Jamie", "Casey" }, data.mPlayerName);
            Assert.InRange(data.mScore[5], 120000f, 121000f);
            Assert.Equal(100000f, data.mScore[6]);
        }
    }
}

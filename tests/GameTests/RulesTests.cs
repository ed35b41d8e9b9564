/*
 * HighScoreTests checks SaveFileManager's ten-row table from an empty working directory. The first
 * load writes the defaults, a score is put in by rank, and the file alone carries the table to the
 * next load. PlayRulesTests works on the shared GameFixture game through Play. Play runs on the
 * game's thread and resets Level's static entity lists, the skill slots and the player with Fresh,
 * both before and after each body, so every case starts alike. Each Update is fixed at 0.1 s and
 * keyboard states are set by hand, which makes the timings and distances in the asserts exact.
 */
using Crossfire;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace GameTests
{
    /// <summary>
    /// Uses no fixture, yet changes the process's working directory and the static Level.mScore.
    /// Test parallelisation is off for the assembly, so it never runs at the same time as the game
    /// tests.
    /// </summary>
    public class HighScoreTests
    {
        [Fact]
        public void FirstLoadWritesTheDefaultTable_AScoreGoesBetweenRows_BelowTheLastNowhere()
        {
            // A new directory holds no SaveFile.xml, so LoadFile writes the default table.
            string dir = GameFixture.NewWorkingDirectory();
            SaveFileManager.LoadFile();
            Assert.True(File.Exists(Path.Combine(dir, "SaveFile.xml")));
            Assert.Equal(new[] { "Alex", "Robin", "Jamie", "Casey", "Morgan", "Alex", "Robin", "Jamie", "Casey", "Morgan" }, SaveFileManager.mData.mPlayerName);
            Assert.Equal(new[] { 300000f, 200000f, 180000f, 160000f, 140000f, 100000f, 80000f, 50000f, 30000f, 100f }, SaveFileManager.mData.mScore);

            // 90000 ranks between 100000 and 80000 and goes in at row 6. The rows below it move
            // down one and 100 falls off the end. 50 is below the last row's 30000 and is not
            // stored.
            Level.mScore = 90000;
            SaveFileManager.SaveHighScore("ann");
            Level.mScore = 50;
            SaveFileManager.SaveHighScore("bob");
            // Read back as the next start does, from the file alone.
            SaveFileManager.mData = new SaveFileData(10);
            SaveFileManager.LoadFile();
            Assert.Equal(new[] { "Alex", "Robin", "Jamie", "Casey", "Morgan", "Alex", "ann", "Robin", "Jamie", "Casey" }, SaveFileManager.mData.mPlayerName);
            Assert.Equal(new[] { 300000f, 200000f, 180000f, 160000f, 140000f, 100000f, 90000f, 80000f, 50000f, 30000f }, SaveFileManager.mData.mScore);
        }
    }

    /// <summary>The collision and power-up rules of play, run through Level.CheckCollision and Player.Update in 0.1 s steps.</summary>
    [Collection("game")]
    public class PlayRulesTests
    {
        readonly GameFixture f;

        public PlayRulesTests(GameFixture fixture) { f = fixture; }

        /// <summary>Runs body on the game's thread with a healthy running player at the centre and nothing else in play.</summary>
        void Play(Action<Player> body) => f.Do(() => { body(Fresh()); Fresh(); });

        /// <summary>
        /// Resets the player to health 20, vulnerable, running at (550, 360), with no power-ups. It
        /// then runs one Update with no keys held and hands that player over.
        /// </summary>
        static Player Fresh()
        {
            foreach (System.Collections.IList list in new System.Collections.IList[] { Level.mBulletList, Level.mSoldierList, Level.mJeepList,
                Level.mMotorcycleList, Level.mLandMineList, Level.mQuickSandList, Level.mRocksList, Level.mBarbedWireList, Level.mArmorUpList, Level.mPowerUpList })
                list.Clear();
            // Array.Clear sets every slot flag back to false.
            Array.Clear(Level.mSkillSlotArray);
            Array.Clear(Level.mSkillIsResurrection);
            Player p = Level.mPlayer;
            p.mPowerUpList.Clear();
            p.mPowerUpActivatedList.Clear();
            (p.mHealth, p.mIsVulnurable, p.mIsInvincible, p.mState, p.mPosition) = (20, true, false, Player.State.RUN, new Vector2(550, 360));
            // Fixes every Update at 0.1 s. On quick sand, one step right is mMoveSpeedDefault ×
            // 0.4 × 0.1.
            Game1.mDeltaTime = 0.1f;
            // Both states are empty, so no key counts as held or newly pressed.
            Game1.mPreviousKeyboardState = Game1.mCurrentKeyboardState = new KeyboardState();
            p.Update(new GameTime());
            return p;
        }

        static Vector2 Centre(Crossfire.BoundingBox box) => (box.Min + box.Max) / 2;

        /// <summary>
        /// Places a mine at the centre of the player's bottom box and adds it to mLandMineList,
        /// where CheckCollision finds it.
        /// </summary>
        static LandMine MineUnder(Player p)
        {
            var mine = new LandMine();
            mine.LoadContent();
            mine.mBoundingBox.Teleport(Centre(p.mBoundingBoxBottom));
            Level.mLandMineList.Add(mine);
            return mine;
        }

        [Fact]
        public void Mine_Takes5HealthOnce_AndNothingFromAJumpingPlayer()
        {
            Play(p =>
            {
                LandMine mine = MineUnder(p);
                f.Level.CheckCollision();
                // The player is made vulnerable again, yet the second check still leaves 20 − 5 =
                // 15, because the mine has already exploded.
                p.mIsVulnurable = true;
                f.Level.CheckCollision();
                Assert.Equal(15, p.mHealth);
                Assert.Equal(LandMine.State.EXPLOSION, mine.mState);
            });
            Play(p =>
            {
                // A jumping player leaves the mine idle and keeps all 20 health.
                p.mState = Player.State.JUMP;
                LandMine mine = MineUnder(p);
                f.Level.CheckCollision();
                Assert.Equal(20, p.mHealth);
                Assert.Equal(LandMine.State.IDLE, mine.mState);
            });
        }

        [Fact]
        public void QuickSand_SlowsScrollAndSteps_AndBarsJumps_UntilLeft()
        {
            Play(p =>
            {
                var sand = new QuickSand();
                sand.LoadContent();
                sand.mBoundingBox.Teleport(Centre(p.mBoundingBoxBottom));
                Level.mQuickSandList.Add(sand);
                f.Level.CheckCollision();
                Assert.Equal(100, Level.mScrollingSpeed);

                float x = p.mPosition.X;
                // Space is held too, but the player stays in RUN, since quick sand bars jumping.
                // The assert compares to three decimal places.
                Game1.mCurrentKeyboardState = new KeyboardState(Keys.Right, Keys.Space);
                p.Update(new GameTime());
                Assert.Equal(x + Player.mMoveSpeedDefault * 0.4f * 0.1f, p.mPosition.X, 3);
                Assert.Equal(Player.State.RUN, p.mState);

                // With the sand gone, one more check clears the flag and restores the default
                // scroll speed.
                Level.mQuickSandList.Clear();
                f.Level.CheckCollision();
                Assert.False(p.mIsOnQuickSand);
                Assert.Equal(Level.mScrollingSpeedDefault, Level.mScrollingSpeed);
            });
        }

        [Fact]
        public void Invincibility_PickedUpAndUsedWithA_KeepsMinesOffForThreeSeconds()
        {
            Play(p =>
            {
                var pickUp = new Invincibility { mType = PowerUp.Type.INVINCIBILITY };
                pickUp.LoadContent();
                pickUp.mBoundingBox.Teleport(Centre(p.mBoundingBoxTop));
                Level.mPowerUpList.Add(pickUp);
                f.Level.CheckCollision();
                Assert.Same(pickUp, Assert.Single(p.mPowerUpList));
                Assert.True(Level.mSkillSlotArray[0]);

                // The previous state is empty, so A counts as a new press and uses the power-up in
                // slot 0.
                Game1.mCurrentKeyboardState = new KeyboardState(Keys.A);
                p.Update(new GameTime());
                Assert.True(p.mIsInvincible);
                Assert.Empty(p.mPowerUpList);
                MineUnder(p);
                f.Level.CheckCollision();
                Assert.Equal(20, p.mHealth);

                // Copying the current state into the previous one keeps A held but no longer new,
                // so the loop does not use anything again.
                Game1.mPreviousKeyboardState = Game1.mCurrentKeyboardState;
                // The activating Update plus these 28 make 2.9 s of steps, and the player is still
                // invincible. Two more steps bring it to about 3.1 s, and the invincibility has
                // ended.
                for (int i = 0; i < 28; i++)
                    p.Update(new GameTime());
                Assert.True(p.mIsInvincible);
                p.Update(new GameTime());
                p.Update(new GameTime());
                Assert.False(p.mIsInvincible);
                Assert.Empty(p.mPowerUpActivatedList);
                // The mine placed earlier is still in the list and now takes 5: 20 − 5 = 15.
                f.Level.CheckCollision();
                Assert.Equal(15, p.mHealth);
            });
        }
    }
}

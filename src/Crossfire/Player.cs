/*
 * Moves and animates the player each frame and manages its stock of power-ups, using the static
 * input states and `mDeltaTime` from Game1. `LoadContent` creates every sprite and bounding box,
 * so it must run before `Update` or `Draw`. `Update` runs a RUN/JUMP/FALL/DEATH state machine,
 * clamps the position, resolves death through a stored resurrection power-up, moves stored
 * power-ups into the activated list on slot key presses, and finally repositions the bounding
 * boxes. It shares state with Level (skill-slot flags, scrolling speed, counters) and GUIScreen.
 * `Draw` also changes state: it finishes a resurrection by switching DEATH to RUN and clears
 * one-shot effect flags.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace Crossfire
{
    class Player
    {
        // Constant variable
        public const float mMoveSpeedDefault = 280f;
        /// <summary>
        /// Unlike walking, jump motion is applied per `Update` call and is not scaled by delta
        /// time. With gravity 0.981, the speed after n updates is 10 - 0.981n, and the jump ends
        /// once its magnitude passes 10, at n = 21 (-10.601). The player ends up about 3.99 units
        /// higher than at take-off.
        /// </summary>
        const float mJumpSpeedDefault = 10f;
        /// <summary>
        /// A resurrection restores half of this, 20 / 2 = 10 in integer division.
        /// </summary>
        public const int mHealthDefault = 20;
        /// <summary>
        /// Sizes `mKeyIsDownArray` and bounds every loop over the three skill slots in
        /// `Level.mSkillSlotArray` and `Level.mSkillIsResurrection`.
        /// </summary>
        public const int mMaxNumberOfSkill = 3;

        // Player Sprites
        public Sprite mRunSprite;
        public Sprite mRunSpriteUniform;
        public Sprite mJumpSprite;
        public Sprite mJumpSpriteUniform;
        public Sprite mFallBoxerSprite;
        public Sprite mFallUniformSprite;
        public Sprite mDeathSprite;
        public Sprite mResurrectSprite;
        public Sprite mResurrectAppliedSprite;
        public Sprite mBBGEffectSprite;
        public Sprite mSuperSpeedActivatedSprite;
        Sprite mInvulnerableActivatedSprite;

        // Local Enum variable
        public enum State { RUN, JUMP, FALL, DEATH }
        /// <summary>
        /// `Update` derives this from `mHealth` and picks the run, jump and fall sprites by it.
        /// </summary>
        public enum HealthState { JACKET, UNIFORM, BOXERS, CENSORED }

        // Local variable
        //Generic
        public State mState = State.RUN;
        public HealthState mHealthState = HealthState.UNIFORM;
        /// <summary>
        /// Clamped by `CheckBoundaries` to X 80..1010 and Y 100..700; the sprites use a
        /// bottom-centred origin around this point.
        /// </summary>
        public Vector2 mPosition = new Vector2(550, 360);
        public float mMoveSpeed = mMoveSpeedDefault;
        /// <summary>
        /// Recomputed every `Update` while in RUN or JUMP, so outside values are overwritten there.
        /// </summary>
        public float mMoveSpeedModifier = 1;
        /// <summary>
        /// Gravity is subtracted from `mJumpSpeed` once per `Update`, independent of frame time.
        /// </summary>
        float mJumpSpeed = mJumpSpeedDefault, mGravity = 0.981f;
        public int mHealth = mHealthDefault;
        /// <summary>
        /// Static, so one set of pending slot presses is shared by every Player instance. A flag is
        /// set by an edge-triggered key and cleared by the activation loop once it is handled.
        /// </summary>
        public static bool[] mKeyIsDownArray = new bool[mMaxNumberOfSkill];
        /// <summary>
        /// `Update` resets `mIsInsideBarbedWire` to false every frame, so it holds only if
        /// something sets it again before it is next read.
        /// </summary>
        public bool mIsOnQuickSand = false, mIsInsideBarbedWire = false, mIsSlowed = false;
        /// <summary>
        /// `mResurrect` is set in `Update` and cleared in `Draw` after the effect time.
        /// `mConfirmDeath` is set when the death animation ends with no resurrection stored.
        /// `mUsedBulletsBeGone` lasts one `Draw` call.
        /// </summary>
        public bool mIsInvincible = false, mResurrect = false, mConfirmDeath = false, mUsedBulletsBeGone = false;
        public bool mSuperSpeeed = false;
        /// <summary>
        /// While false, `Update` counts `mVulnurableTimer` up to 0.25, then restores it; `Draw`
        /// tints the current sprite red meanwhile.
        /// </summary>
        public bool mIsVulnurable = true;
        public float mVulnurableTimer = 0,  mVulnurableTimerLimit = 0.25f;
        /// <summary>
        /// Leaving FALL needs both the fall animation finished and this timer past 0.7.
        /// </summary>
        public float mFallTimer = 0, mfallTimerLimit = 0.7f;

        // Hurt Blink
        public float mHurtBlinkTimer = 0f;  // Timer
        public bool mHurtBlinkColour = false;

        // Power Ups
        public List<PowerUp> mPowerUpList = new List<PowerUp>();
        public List<PowerUp> mPowerUpActivatedList = new List<PowerUp>();

        // Resurrection
        float mResurrectionEffectTimer = 0;
        float mResurrectionEffectDuration = 0.8f;

        /// <summary>
        /// Set and cleared by the activated power-up loop in `Update`; `Draw` uses them to overlay
        /// effect sprites.
        /// </summary>
        public bool mDrawInvulnerable = false;
        public bool mDrawSuperSpeed = false;
        //Collision
        public BoundingBox mBoundingBoxTop, mBoundingBoxTopAndMiddle, mBoundingBoxBottom;

        // Loads all the necessary files of player
        public void LoadContent()
        {
            // Player
            // Boxers
            mRunSprite = new Sprite();
            mRunSprite.Load("Player\\alan run", 5, 5, 1, 10, true);
            mRunSprite.SetBottomCenteredOrigin();

            // Uniform
            mRunSpriteUniform = new Sprite();
            mRunSpriteUniform.Load("Player\\alan run armor1", 5, 5, 1, 10, true);
            mRunSpriteUniform.SetBottomCenteredOrigin();

            //Jump
            mJumpSprite = new Sprite();
            mJumpSprite.Load("Player\\private alan_jump", 10, 5, 2, 12, false);
            mJumpSprite.SetBottomCenteredOrigin();

            mJumpSpriteUniform = new Sprite();
            mJumpSpriteUniform.Load("Player\\crossfire jump armor", 10, 2, false);
            mJumpSpriteUniform.SetBottomCenteredOrigin();

            // Fall
            mFallBoxerSprite = new Sprite();
            mFallBoxerSprite.Load("Player\\falling animation", 2, 6, false);
            mFallBoxerSprite.SetBottomCenteredOrigin();

            mFallUniformSprite = new Sprite();
            mFallUniformSprite.Load("Player\\falling_uniform", 2, 6, false);
            mFallUniformSprite.SetBottomCenteredOrigin();

            // Dying
            mDeathSprite = new Sprite();
            mDeathSprite.Load("Player\\alan_dying", 13, 3, 5, 24, false);
            mDeathSprite.SetBottomCenteredOrigin();
            // Scaled to half size, unlike the other player sprites.
            mDeathSprite.Scale = new Vector2(0.5f, 0.5f);

            // Resurrection Effect
            mResurrectSprite = new Sprite();
            mResurrectSprite.Load("Player\\private alan_fall", 4, 4, false);
            mResurrectSprite.SetBottomCenteredOrigin();

            //Resurrection Applied - ResurrectionApplied.png
            mResurrectAppliedSprite = new Sprite();
            mResurrectAppliedSprite.Load("Player\\ResurrectionApplied", 1, 1, false);
            mResurrectAppliedSprite.SetBottomCenteredOrigin();

            // Bullets Be Gone Effect - screenflash.png
            mBBGEffectSprite = new Sprite();
            // Drawn at (0,0) in `Draw`, so centring is turned off to anchor it at that corner.
            mBBGEffectSprite.Load("Items\\screenflash", 1, 1);
            mBBGEffectSprite.DisableCenteredOrigin();

            // Invulnerable Activated
            mInvulnerableActivatedSprite = new Sprite();
            mInvulnerableActivatedSprite.Load("Player\\InvulnerableActivated", 1, 1);
            mInvulnerableActivatedSprite.SetBottomCenteredOrigin();

            // Super Speed Activated
            mSuperSpeedActivatedSprite = new Sprite();
            // No bottom-centred origin here; `Draw` places it 60 units above `mPosition`.
            mSuperSpeedActivatedSprite.Load("Player\\fx_firefeet", 5, 5, 1, 10, true);

            //BoundingBox Implementation
            mBoundingBoxTop = new BoundingBox(25, 30);     //Top of player's head
            mBoundingBoxTopAndMiddle = new BoundingBox(25, 55);     //From top of the head to middle of the body
            mBoundingBoxBottom = new BoundingBox(22, 15);  //Bottom of the feet
        }

        // Updates player according to gametime
        public void Update(GameTime gameTime)
        {
            // Player Death - player state
            if (mHealth <= 0)
            {
                mState = State.DEATH;

                GUIScreen.mHasRandomizedTipsOnce = false;
                GUIScreen.mHasPressedPlayButton = false;
                GUIScreen.mNextComicPage = false;
                GUIScreen.mFadeInOut.SetToDefault();
                Level.mScrollingSpeed = 0;
            }

            // Player Health State
            if (mHealth <= mHealthDefault && mHealth > 10)
            {
                mHealthState = HealthState.UNIFORM;
            }
            else if (mHealth < 10)
            {
                mHealthState = HealthState.BOXERS;
            }

            // Movement control
            if (mState == State.RUN || mState == State.JUMP)
            {
                // Slower movement speed if holding left shift
                if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.LeftShift) ||
                    Game1.mCurrentGamePadState.Buttons.LeftShoulder == ButtonState.Pressed)
                {
                    mMoveSpeedModifier = 0.5f;
                }
                // Slower movement speed if player is on quick sand
                else if (mIsOnQuickSand)
                {
                    mMoveSpeedModifier = 0.4f;
                }
                // Slower movement speed if player is slowed
                else if (mIsSlowed)
                {
                    mMoveSpeedModifier = 0.5f;
                }
                // Set movement speed back to normal
                else
                {
                    mMoveSpeedModifier = 1.0f;
                }

                // Move left while left key is pressed
                if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.Left) ||
                    Game1.mCurrentGamePadState.ThumbSticks.Left.X < -.3f ||
                    Game1.mCurrentGamePadState.DPad.Left == ButtonState.Pressed)
                {
                    mPosition.X -= mMoveSpeed * mMoveSpeedModifier * Game1.mDeltaTime;
                }
                // Move right while right key is pressed
                if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.Right) ||
                    Game1.mCurrentGamePadState.ThumbSticks.Left.X > .3f ||
                    Game1.mCurrentGamePadState.DPad.Right == ButtonState.Pressed)
                {
                    mPosition.X += mMoveSpeed * mMoveSpeedModifier * Game1.mDeltaTime;
                }
                // Move up while up key is pressed
                if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.Up) ||
                    Game1.mCurrentGamePadState.ThumbSticks.Left.Y > .3f ||
                    Game1.mCurrentGamePadState.DPad.Up == ButtonState.Pressed)
                {
                    mPosition.Y -= mMoveSpeed * mMoveSpeedModifier * Game1.mDeltaTime;
                }
                // Move down while down key is pressed
                if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.Down) ||
                    Game1.mCurrentGamePadState.ThumbSticks.Left.Y < -.3f ||
                    Game1.mCurrentGamePadState.DPad.Down == ButtonState.Pressed)
                {
                    mPosition.Y += mMoveSpeed * mMoveSpeedModifier * Game1.mDeltaTime;
                }
            }
            // Jumping Control
            if ((Game1.mCurrentKeyboardState.IsKeyDown(Keys.Space) ||
                Game1.mCurrentGamePadState.Buttons.X == ButtonState.Pressed) &&
                mState != State.FALL && !mIsOnQuickSand &&
                mHealth > 0)
                if (mState != State.JUMP)
                {
                    mState = State.JUMP;
                    Level.mTotalJumps += 1;
                }

            // Keep player within boundaries
            CheckBoundaries();

            // Animation logic
            if (mState == State.RUN)
            {
                // Player sprite boxers
                if (mHealthState == HealthState.BOXERS)
                {
                    mRunSprite.Update(gameTime);
                }
                // Player sprite uniform
                else if (mHealthState == HealthState.UNIFORM)
                {
                    mRunSpriteUniform.Update(gameTime);
                }
            }

            if (mState == State.JUMP)
            {
                mPosition.Y -= mJumpSpeed;
                mJumpSpeed -= mGravity;
                // Both jump sprites advance, so either is in step if the health state changes
                // mid-jump.
                mJumpSprite.Update(gameTime);
                mJumpSpriteUniform.Update(gameTime);

                // The end of the jump: the speed is reset for the next jump, the sprites are
                // rewound and the "Jump" sound plays on landing.
                if (Math.Abs(mJumpSpeed) > mJumpSpeedDefault)
                {
                    SoundManager.PlaySFX("Jump");
                    mJumpSpeed = mJumpSpeedDefault;
                    mJumpSprite.Reset();
                    mJumpSpriteUniform.Reset();
                    mState = State.RUN;
                }
            }

            if (mState == State.FALL)
            {
                // FALL is entered from outside this class; this branch only times its exit.
                mFallTimer += Game1.mDeltaTime;

                if (mHealthState == HealthState.BOXERS)
                {
                    mFallBoxerSprite.Update(gameTime);
                    if (mFallBoxerSprite.IsFinishedPlaying && mFallTimer > mfallTimerLimit)
                    {
                        mFallBoxerSprite.Reset();
                        mState = State.RUN;
                        mFallTimer = 0;
                    }
                }
                else if (mHealthState == HealthState.UNIFORM)
                {
                    mFallUniformSprite.Update(gameTime);
                    if (mFallUniformSprite.IsFinishedPlaying && mFallTimer > mfallTimerLimit)
                    {
                        mFallUniformSprite.Reset();
                        mState = State.RUN;
                        mFallTimer = 0;
                    }
                }
            }

            // Revive system
            if (mState == State.DEATH)
            {
                bool ResurrectionUsed = false;
                bool slotCleared = false;

                // Re-zeroed every frame of DEATH in case something else restored scrolling.
                Level.mScrollingSpeed = 0;
                mDeathSprite.Update(gameTime);

                if (mDeathSprite.IsFinishedPlaying)
                {
                    for (int i = 0; i < mPowerUpList.Count; i++)
                    {
                        if (mPowerUpList[i].mType == PowerUp.Type.RESURRECTION)
                        {
                            ResurrectionUsed = true;
                        }
                    }

                    // find resurrection
                    if (ResurrectionUsed)
                    {
                        // find which slot was resurrection dropped at
                        if (mPowerUpList.Count == 1)
                        {
                            for (int i = 0; i < mMaxNumberOfSkill; i++)
                            {
                                Level.mSkillIsResurrection[i] = false;
                                Level.mSkillSlotArray[i] = false;
                            }

                            mPowerUpList.Remove(mPowerUpList[0]);

                            mResurrect = true;
                        }
                        else if (mPowerUpList.Count == 2)
                        {
                            // With two stored power-ups, the first resurrection in list order is
                            // removed. The loop below clears only the first slot flagged as
                            // resurrection; slotCleared keeps it to one.
                            if (mPowerUpList[0].mType == PowerUp.Type.RESURRECTION)
                            {
                                mPowerUpList.Remove(mPowerUpList[0]);
                            }
                            else if (mPowerUpList[1].mType == PowerUp.Type.RESURRECTION)
                            {
                                mPowerUpList.Remove(mPowerUpList[1]);
                            }

                            for (int i = 0; i < mMaxNumberOfSkill; i++)
                            {
                                if (Level.mSkillIsResurrection[i] &&
                                    Level.mSkillSlotArray[i] && !slotCleared)
                                {
                                    Level.mSkillIsResurrection[i] = false;
                                    Level.mSkillSlotArray[i] = false;
                                    slotCleared = true;
                                }
                            }
                            mResurrect = true;
                        }
                        else if (mPowerUpList.Count == 3)
                        {
                            // `resSlot` stays 0 unless a resurrection is found later; the scan
                            // above guarantees one exists in the list.
                            bool resFound = false;
                            int resSlot = 0;

                            // With three stored power-ups, list index and slot index line up.
                            // resFound keeps the first resurrection, and slotCleared limits clearing
                            // to one slot.
                            for (int i = 0; i < mMaxNumberOfSkill; i++)
                            {
                                if (mPowerUpList[i].mType == PowerUp.Type.RESURRECTION && !resFound)
                                {
                                    resSlot = i;
                                    resFound = true;
                                }
                                if (Level.mSkillIsResurrection[i] &&
                                    Level.mSkillSlotArray[i] && !slotCleared)
                                {
                                    Level.mSkillIsResurrection[i] = false;
                                    Level.mSkillSlotArray[i] = false;
                                    slotCleared = true;
                                }
                            }

                            mPowerUpList.Remove(mPowerUpList[resSlot]);
                            resFound = false;

                            mResurrect = true;
                        }


                        // Health becomes 10, scrolling resumes and game over is cleared. The state
                        // is left as DEATH; `Draw` sees `mResurrect` and switches to RUN, so
                        // `Draw` must run for the player to leave DEATH.
                        if (mResurrect)
                        {
                            mResurrectAppliedSprite.Update(gameTime);
                            
                            Game1.mGameOver = false;
                            Level.mScrollingSpeed = Level.mScrollingSpeedDefault;
                            mHealth = mHealthDefault / 2;
                            SoundManager.PlaySFX("Resurrection");
                            Level.mResurrectionUsed += 1;
                            
                            mRunSprite.Update(gameTime);
                            // Rewinding lets the death animation play again from the start on a
                            // later death.
                            mDeathSprite.Reset();
                        }
                    }
                    // if not 'remove' game data
                    else
                    {
                        // While a resurrection effect is still showing, death is not confirmed.
                        if (!mResurrect)
                        {
                            mConfirmDeath = true;
                        }
                    }
                }
            }

            // Cleared each frame; whatever detects barbed wire must set it again.
            mIsInsideBarbedWire = false;

            // Power Up Management
            if (mState != State.DEATH)
            {
                // if player has powerup
                if (mPowerUpList.Count == 1 ||
                    mPowerUpList.Count == 3)
                {
                    if (Level.mSkillSlotArray[0] &&
                        (((Game1.mCurrentKeyboardState.IsKeyDown(Keys.A) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.A)) ||
                        (Game1.mCurrentGamePadState.Buttons.Y == (ButtonState.Pressed) &&
                        Game1.mPreviousGamePadState.Buttons.Y != ButtonState.Pressed))))
                    {
                        mKeyIsDownArray[0] = true;
                    }
                    else if (Level.mSkillSlotArray[1] &&
                        (((Game1.mCurrentKeyboardState.IsKeyDown(Keys.S) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.S)) ||
                        (Game1.mCurrentGamePadState.Buttons.B == (ButtonState.Pressed) &&
                        Game1.mPreviousGamePadState.Buttons.B != ButtonState.Pressed))))
                    {
                        mKeyIsDownArray[1] = true;
                    }
                    else if (Level.mSkillSlotArray[2] &&
                        (((Game1.mCurrentKeyboardState.IsKeyDown(Keys.D) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.D)) ||
                       (Game1.mCurrentGamePadState.Buttons.A == (ButtonState.Pressed) &&
                       Game1.mPreviousGamePadState.Buttons.A != ButtonState.Pressed))))
                    {
                        mKeyIsDownArray[2] = true;
                    }

                    // for loop to activate skill in different slot position
                    for (int i = 0; i < Player.mMaxNumberOfSkill; i++)
                    {
                        // only one skill
                        if (mPowerUpList.Count == 1)
                        {
                            if (mKeyIsDownArray[i])
                            {
                                // A resurrection can't be triggered by hand, and super speed is
                                // refused while falling; both play "Cursor Wrong". The pending
                                // flag is cleared in every case.
                                if (mPowerUpList[0].mType != PowerUp.Type.RESURRECTION)
                                {
                                    if (mPowerUpList[0].mType == PowerUp.Type.SUPERSPEED && mState == State.FALL)
                                    {
                                        SoundManager.PlaySFX("Cursor Wrong");
                                    }
                                    else
                                    {
                                        // Moves the power-up to the activated list and frees its
                                        // Level slot so the HUD and pickups see it as empty.
                                        mPowerUpActivatedList.Add(mPowerUpList[0]);
                                        mPowerUpList.Remove(mPowerUpList[0]);
                                        Level.mSkillSlotArray[i] = false;
                                    }
                                }
                                else
                                {
                                    SoundManager.PlaySFX("Cursor Wrong");
                                }
                                mKeyIsDownArray[i] = false;
                            }
                        }
                        // three skill
                        else if (mPowerUpList.Count == 3)
                        {
                            if (mKeyIsDownArray[i])
                            {
                                if (mPowerUpList[i].mType != PowerUp.Type.RESURRECTION)
                                {
                                    if (mPowerUpList[i].mType == PowerUp.Type.SUPERSPEED && mState == State.FALL)
                                    {
                                        SoundManager.PlaySFX("Cursor Wrong");
                                    }
                                    else
                                    {
                                        mPowerUpActivatedList.Add(mPowerUpList[i]);
                                        mPowerUpList.Remove(mPowerUpList[i]);
                                        Level.mSkillSlotArray[i] = false;
                                    }
                                }
                                else
                                {
                                    SoundManager.PlaySFX("Cursor Wrong");
                                }
                                mKeyIsDownArray[i] = false;
                            }
                        }
                    }
                }
                else if (mPowerUpList.Count == 2)
                {
                    // first skill activated
                    if (Level.mSkillSlotArray[0] &&
                        (((Game1.mCurrentKeyboardState.IsKeyDown(Keys.A) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.A)) ||
                        (Game1.mCurrentGamePadState.Buttons.Y == (ButtonState.Pressed) &&
                        Game1.mPreviousGamePadState.Buttons.Y != ButtonState.Pressed))))
                    {
                        if (mPowerUpList[0].mType != PowerUp.Type.RESURRECTION)
                        {
                            if (mPowerUpList[0].mType == PowerUp.Type.SUPERSPEED && mState == State.FALL)
                            {
                                SoundManager.PlaySFX("Cursor Wrong");
                            }
                            else
                            {
                                mPowerUpActivatedList.Add(mPowerUpList[0]);
                                mPowerUpList.Remove(mPowerUpList[0]);
                                Level.mSkillSlotArray[0] = false;
                            }
                        }
                        else
                        {
                            SoundManager.PlaySFX("Cursor Wrong");
                        }
                    }
                    // second skill activated
                    else if (Level.mSkillSlotArray[0] && Level.mSkillSlotArray[1] &&
                        (((Game1.mCurrentKeyboardState.IsKeyDown(Keys.S) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.S)) ||
                        (Game1.mCurrentGamePadState.Buttons.B == (ButtonState.Pressed) &&
                        Game1.mPreviousGamePadState.Buttons.B != ButtonState.Pressed))))
                    {
                        if (mPowerUpList[1].mType != PowerUp.Type.RESURRECTION)
                        {
                            if (mPowerUpList[1].mType == PowerUp.Type.SUPERSPEED && mState == State.FALL)
                            {
                                SoundManager.PlaySFX("Cursor Wrong");
                            }
                            else
                            {
                                mPowerUpActivatedList.Add(mPowerUpList[1]);
                                mPowerUpList.Remove(mPowerUpList[1]);
                                Level.mSkillSlotArray[1] = false;
                            }
                        }
                        else
                        {
                            SoundManager.PlaySFX("Cursor Wrong");
                        }
                    }
                    // 1st empty and 2nd occupied
                    else if (!Level.mSkillSlotArray[0] && Level.mSkillSlotArray[1] && Level.mSkillSlotArray[2] &&
                        (((Game1.mCurrentKeyboardState.IsKeyDown(Keys.S) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.S)) ||
                        (Game1.mCurrentGamePadState.Buttons.B == (ButtonState.Pressed) &&
                        Game1.mPreviousGamePadState.Buttons.B != ButtonState.Pressed))))
                    {
                        if (mPowerUpList[0].mType != PowerUp.Type.RESURRECTION)
                        {
                            if (mPowerUpList[0].mType == PowerUp.Type.SUPERSPEED && mState == State.FALL)
                            {
                                SoundManager.PlaySFX("Cursor Wrong");
                            }
                            else
                            {
                                mPowerUpActivatedList.Add(mPowerUpList[0]);
                                mPowerUpList.Remove(mPowerUpList[0]);
                                Level.mSkillSlotArray[1] = false;
                            }
                        }
                        else
                        {
                            SoundManager.PlaySFX("Cursor Wrong");
                        }
                    }
                    // 2nd occupied & 3rd occupied
                    else if (!Level.mSkillSlotArray[0] && Level.mSkillSlotArray[1] && Level.mSkillSlotArray[2] &&
                        (((Game1.mCurrentKeyboardState.IsKeyDown(Keys.D) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.D)) ||
                        (Game1.mCurrentGamePadState.Buttons.A == (ButtonState.Pressed) &&
                        Game1.mPreviousGamePadState.Buttons.A != ButtonState.Pressed))))
                    {
                        if (mPowerUpList[1].mType != PowerUp.Type.RESURRECTION)
                        {
                            if (mPowerUpList[1].mType == PowerUp.Type.SUPERSPEED && mState == State.FALL)
                            {
                                SoundManager.PlaySFX("Cursor Wrong");
                            }
                            else
                            {
                                mPowerUpActivatedList.Add(mPowerUpList[1]);
                                mPowerUpList.Remove(mPowerUpList[1]);
                                Level.mSkillSlotArray[2] = false;
                            }
                        }
                        else
                        {
                            SoundManager.PlaySFX("Cursor Wrong");
                        }
                    }
                    // 1st occupied & 2nd empty
                    else if (Level.mSkillSlotArray[0] && !Level.mSkillSlotArray[1] && Level.mSkillSlotArray[2] &&
                        (((Game1.mCurrentKeyboardState.IsKeyDown(Keys.A) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.A)) ||
                        (Game1.mCurrentGamePadState.Buttons.Y == (ButtonState.Pressed) &&
                        Game1.mPreviousGamePadState.Buttons.Y != ButtonState.Pressed))))
                    {
                        if (mPowerUpList[0].mType != PowerUp.Type.RESURRECTION)
                        {
                            if (mPowerUpList[0].mType == PowerUp.Type.SUPERSPEED && mState == State.FALL)
                            {
                                SoundManager.PlaySFX("Cursor Wrong");
                            }
                            else
                            {
                                mPowerUpActivatedList.Add(mPowerUpList[0]);
                                mPowerUpList.Remove(mPowerUpList[0]);
                                Level.mSkillSlotArray[0] = false;
                            }
                        }
                        else
                        {
                            SoundManager.PlaySFX("Cursor Wrong");
                        }
                    }
                    // 1st occupied & 2nd empty
                    else if (Level.mSkillSlotArray[0] && !Level.mSkillSlotArray[1] && Level.mSkillSlotArray[2] &&
                        (((Game1.mCurrentKeyboardState.IsKeyDown(Keys.D) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.D)) ||
                        (Game1.mCurrentGamePadState.Buttons.A == (ButtonState.Pressed) &&
                        Game1.mPreviousGamePadState.Buttons.A != ButtonState.Pressed))))
                    {
                        if (mPowerUpList[1].mType != PowerUp.Type.RESURRECTION)
                        {
                            if (mPowerUpList[1].mType == PowerUp.Type.SUPERSPEED && mState == State.FALL)
                            {
                                SoundManager.PlaySFX("Cursor Wrong");
                            }
                            else
                            {
                                mPowerUpActivatedList.Add(mPowerUpList[1]);
                                mPowerUpList.Remove(mPowerUpList[1]);
                                Level.mSkillSlotArray[2] = false;
                            }
                        }
                        else
                        {
                            SoundManager.PlaySFX("Cursor Wrong");
                        }
                    }
                }

                // Look through skills activated list
                for (int i = 0; i < mPowerUpActivatedList.Count; i++)
                {
                    if (mPowerUpActivatedList[i].mType == PowerUp.Type.INVINCIBILITY)
                    {
                        mDrawInvulnerable = true;
                    }

                    if (mPowerUpActivatedList[i].mType == PowerUp.Type.SUPERSPEED)
                    {
                        mDrawSuperSpeed = true;
                    }

                    // checks if the skill is being used
                    mPowerUpActivatedList[i].mActivated = true;

                    // updates the current skill
                    mPowerUpActivatedList[i].Update(gameTime);

                    // Deletes skill if it's not being used
                    if (!mPowerUpActivatedList[i].mActivated)
                    {
                        if (mPowerUpActivatedList[i].mType == PowerUp.Type.INVINCIBILITY)
                        {
                            mDrawInvulnerable = false;
                        }

                        if (mPowerUpActivatedList[i].mType == PowerUp.Type.SUPERSPEED)
                        {
                            mDrawSuperSpeed = false;
                        }

                        mPowerUpActivatedList.Remove(mPowerUpActivatedList[i]);
                    }
                }
            }

            // Animation while super speed being used
            if (Level.mIsSpeedUp)
            {
                // Animation logic
                if (mHealthState == HealthState.BOXERS)
                {
                    mRunSprite.Update(gameTime);
                }
                else if (mHealthState == HealthState.UNIFORM)
                {
                    mRunSpriteUniform.Update(gameTime);
                }
            }


            if (!mIsVulnurable)
            {
                // At a steady 1/60 delta, 0.25 seconds is 15 frames of red tint.
                mVulnurableTimer += Game1.mDeltaTime;
                if (mVulnurableTimer >= mVulnurableTimerLimit)
                {
                    mIsVulnurable = true;
                    mVulnurableTimer = 0;
                }
            }

            // Super Speed Sprite Update
            if (mDrawSuperSpeed)
            {
                // Animation logic
                mSuperSpeedActivatedSprite.Update(gameTime);
            }

            // BoundingBox Implementation
            mBoundingBoxTop.Teleport(mPosition + new Vector2(0, -15 - mRunSprite.Height / 2 - 12));
            mBoundingBoxTopAndMiddle.Teleport(mPosition + new Vector2(0, -15 - mRunSprite.Height / 2));
            mBoundingBoxBottom.Teleport(mPosition + new Vector2(0, 25 - mRunSprite.Height / 2));
        }

        // Draws player according to gametime
        public void Draw(GameTime gameTime)
        {
            //player indicator
            if (mState == State.RUN)
            {
                // Shows the resurrection overlay until 0.8 of accumulated delta has passed in
                // `Draw`, then resets the timer and ends the resurrection.
                if (mResurrect)
                {
                    if (mResurrectionEffectTimer < mResurrectionEffectDuration)
                    {
                        mResurrectionEffectTimer += Game1.mDeltaTime;
                        mResurrectAppliedSprite.Draw(mPosition);
                    }
                    else
                    {
                        mResurrectionEffectTimer = 0;
                        mResurrect = false;
                    }
                }

                if (mHealthState == HealthState.BOXERS)
                {
                    // Red marks the short invulnerable window after being hit.
                    if (!mIsVulnurable)
                    {
                        mRunSprite.Color = Color.Red;
                    }
                    else
                    {
                        mRunSprite.Color = Color.White;
                    }
                    mRunSprite.Depth = 1.0f - (mPosition.Y / Game1.SCREEN_HEIGHT);
                    mRunSprite.Draw(mPosition);
                }
                else if (mHealthState == HealthState.UNIFORM)
                {
                    if (!mIsVulnurable)
                    {
                        mRunSpriteUniform.Color = Color.Red;
                    }
                    else
                    {
                        mRunSpriteUniform.Color = Color.White;
                    }
                    mRunSpriteUniform.Depth = 1.0f - (mPosition.Y / Game1.SCREEN_HEIGHT);
                    mRunSpriteUniform.Draw(mPosition);
                }
            }
            if (mState == State.JUMP)
            {
                if (mHealthState == HealthState.BOXERS)
                {
                    if (!mIsVulnurable)
                    {
                        mJumpSprite.Color = Color.Red;
                    }
                    else
                    {
                        mJumpSprite.Color = Color.White;
                    }
                    mJumpSprite.Depth = 1.0f - (mPosition.Y / Game1.SCREEN_HEIGHT);
                    mJumpSprite.Draw(mPosition);
                }
                else if (mHealthState == HealthState.UNIFORM)
                {
                    if (!mIsVulnurable)
                    {
                        mJumpSpriteUniform.Color = Color.Red;
                    }
                    else
                    {
                        mJumpSpriteUniform.Color = Color.White;
                    }
                    mJumpSpriteUniform.Depth = 1.0f - (mPosition.Y / Game1.SCREEN_HEIGHT);
                    mJumpSpriteUniform.Draw(mPosition);

                }
            }
            if (mState == State.FALL)
            {
                if (mHealthState == HealthState.BOXERS)
                {
                    if (!mIsVulnurable)
                    {
                        mFallBoxerSprite.Color = Color.Red;
                    }
                    else
                    {
                        mFallBoxerSprite.Color = Color.White;
                    }
                    mFallBoxerSprite.Depth = 1.0f - (mPosition.Y / Game1.SCREEN_HEIGHT);
                    mFallBoxerSprite.Draw(mPosition);
                }
                else if (mHealthState == HealthState.UNIFORM)
                {
                    if (!mIsVulnurable)
                    {
                        mFallUniformSprite.Color = Color.Red;
                    }
                    else
                    {
                        mFallUniformSprite.Color = Color.White;
                    }
                    mFallUniformSprite.Depth = 1.0f - (mPosition.Y / Game1.SCREEN_HEIGHT);
                    mFallUniformSprite.Draw(mPosition);
                }
            }
            if (mState == State.DEATH)
            {
                // This is where a resurrected player leaves DEATH. No body sprite is drawn on this
                // call, only the effect overlay, and the RUN branch above finishes the timer on
                // later calls.
                if (mResurrect)
                {
                    mState = State.RUN;
                    if (mResurrectionEffectTimer < mResurrectionEffectDuration)
                    {
                        mResurrectionEffectTimer += Game1.mDeltaTime;
                        mResurrectAppliedSprite.Draw(mPosition);
                    }
                }
                else
                {
                    mDeathSprite.Depth = 1.0f - (mPosition.Y / Game1.SCREEN_HEIGHT);
                    mDeathSprite.Draw(mPosition);
                }
            }

            // Bullets Be Gone Effect
            if (mUsedBulletsBeGone)
            {
                mBBGEffectSprite.Draw(new Vector2(0, 0));
                mUsedBulletsBeGone = false;
            }

            if (mDrawInvulnerable)
            {
                // Offset 20 units below the player's anchor point.
                mInvulnerableActivatedSprite.Draw(new Vector2(mPosition.X, mPosition.Y + 20));
            }

            if (mDrawSuperSpeed)
            {
                mSuperSpeedActivatedSprite.Draw(new Vector2(mPosition.X, mPosition.Y - 60));
            }
        }

        // Keep player within boundaries
        public void CheckBoundaries()
        {
            if (mPosition.X < 80)
            {
                mPosition.X = 80;
            }
            if (mPosition.X > 1010)
            {
                mPosition.X = 1010;
            }

            if (mPosition.Y < 100)
            {
                mPosition.Y = 100;
            }
            if (mPosition.Y > 700)
            {
                mPosition.Y = 700;
            }
        }
    }
}

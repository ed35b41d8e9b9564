/*
 * Implements a speed-boost pickup that scrolls with the level until it is collected and, once
 * activated, temporarily drives the shared Level state. While the effect runs, Update forces the
 * scroll speed to 560, adds to the run distance, and pushes every bullet, bomb and enemy list up
 * by the same step. This continues until the accumulated delta time reaches mPowerUpEffectDuration
 * or the player falls. When the effect ends, it restores the default scroll speed and clears the
 * player's boost flag. The uncollected pickup is flagged for removal after it has entered and then
 * left the screen, or as soon as it is picked up.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Crossfire
{
    class SuperSpeed : PowerUp
    {
        /// <summary>
        /// Creates the sprites and the collision box that Update and Draw use, so it must run
        /// before either of them.
        /// </summary>
        public void LoadContent()
        {
            mIconSprite = new Sprite();
            mIconSprite.Load("Items\\SuperSpeed", 1, 1);

            mPickUpSprite = new Sprite();
            mPickUpSprite.Load("Items\\SuperSpeed_pickup", 1, 1);

            mBoundingBox = new BoundingBox(45, 45);
        }

        /// <summary>
        /// Accumulates Game1.mDeltaTime while the effect runs and is reset to zero when the effect
        /// ends, so each activation gets the full duration. If mDeltaTime is 1/60, the 3.0 duration
        /// lasts 180 frames.
        /// </summary>
        float mPowerUpEffectTimer = 0.0f;
        float mPowerUpEffectDuration = 3.0f;
        /// <summary>
        /// Acts as a one-shot guard: the sound, the mSpeedUpUsed count and the player's boost flag
        /// apply only while this is above zero. Nothing in this class resets it, so a later
        /// activation of the same instance skips them.
        /// </summary>
        int mCounter = 1;

        public override void Update(GameTime gameTime)
        {
            if (mActivated == true)
            {
                if (mCounter > 0)
                {
                    SoundManager.PlaySFX("SpeedUp");
                    mCounter--;

                    Level.mSpeedUpUsed++;
                    Level.mPlayer.mSuperSpeeed = true;
                }

                // This is cleared on every active frame and set again below only while the effect
                // is still running, so on the frame the effect ends Level.mIsSpeedUp reads false.
                Level.mIsSpeedUp = false;

                // The effect ends when the timer reaches the duration, or at once if the player is
                // in the FALL state; both cases go to the else branch.
                if (mPowerUpEffectTimer < mPowerUpEffectDuration && Level.mPlayer.mState != Player.State.FALL)
                {
                    mPowerUpEffectTimer += Game1.mDeltaTime;
                    // The speed is assigned rather than added to on every frame, so the boost does
                    // not compound.
                    Level.mScrollingSpeed = 560;

                    // With mDeltaTime at 1/60, this adds 560 × 1/60 × 0.1 ≈ 0.93 to the run
                    // distance per frame.
                    Level.mRunDistance += Level.mScrollingSpeed * Game1.mDeltaTime * 0.1f;

                    Level.mIsSpeedUp = true;

                    // update the players opponent live
                    if ( Level.mBulletList.Count > 0)
                    {
                        // Each list gets the same treatment. Objects move up by the scroll step
                        // truncated to an int, so 560 × 1/60 ≈ 9.33 becomes 9. Objects that leave
                        // the screen are only flagged, not removed, so the index loop stays valid.
                        for (int i = 0; i < Level.mBulletList.Count; i++)
                        {
                            Level.mBulletList[i].mPosition.Y -= (int)(Level.mScrollingSpeed * Game1.mDeltaTime);
                            if (Level.CheckInTheScreen(Level.mBulletList[i].mPosition) == false)
                            {
                                Level.mBulletList[i].mIsToBeDestroyed = true;
                            }
                        }
                    }

                    if (Level.mBombList.Count > 0)
                    {
                        for (int i = 0; i < Level.mBombList.Count; i++)
                        {
                            Level.mBombList[i].mPosition.Y -= (int)(Level.mScrollingSpeed * Game1.mDeltaTime);
                            if (Level.CheckInTheScreen(Level.mBombList[i].mPosition) == false)
                            {
                                Level.mBombList[i].mIsToBeDestroyed = true;
                            }
                        }
                    }

                    if (Level.mSoldierList.Count > 0)
                    {
                        for (int i = 0; i < Level.mSoldierList.Count; i++)
                        {
                            Level.mSoldierList[i].mPosition.Y -= (int)(Level.mScrollingSpeed * Game1.mDeltaTime);
                            if (Level.CheckInTheScreen(Level.mSoldierList[i].mPosition) == false)
                            {
                                Level.mSoldierList[i].mIsToBeDestroyed = true;
                            }
                        }
                    }

                    if (Level.mMotorcycleList.Count > 0)
                    {
                        for (int i = 0; i < Level.mMotorcycleList.Count; i++)
                        {
                            Level.mMotorcycleList[i].mPosition.Y -= (int)(Level.mScrollingSpeed * Game1.mDeltaTime);
                            if (Level.CheckInTheScreen(Level.mMotorcycleList[i].mPosition) == false)
                            {
                                Level.mMotorcycleList[i].mIsToBeDestroyed = true;
                            }
                        }
                    }

                    if (Level.mJeepList.Count > 0)
                    {
                        for (int i = 0; i < Level.mJeepList.Count; i++)
                        {
                            Level.mJeepList[i].mPosition.Y -= (int)(Level.mScrollingSpeed * Game1.mDeltaTime);
                            if (Level.CheckInTheScreen(Level.mJeepList[i].mPosition) == false)
                            {
                                Level.mJeepList[i].mIsToBeDestroyed = true;
                            }
                        }
                    }

                    if (Level.mFighterList.Count > 0)
                    {
                        for (int i = 0; i < Level.mFighterList.Count; i++)
                        {
                            Level.mFighterList[i].mPosition.Y -= (int)(Level.mScrollingSpeed * Game1.mDeltaTime);
                            if (Level.CheckInTheScreen(Level.mFighterList[i].mPosition) == false)
                            {
                                Level.mFighterList[i].mIsToBeDestroyed = true;
                            }
                        }
                    }

                    if (Level.mBomberList.Count > 0)
                    {
                        for (int i = 0; i < Level.mBomberList.Count; i++)
                        {
                            Level.mBomberList[i].mPosition.Y -= (int)(Level.mScrollingSpeed * Game1.mDeltaTime);
                            if (Level.CheckInTheScreen(Level.mBomberList[i].mPosition) == false)
                            {
                                Level.mBomberList[i].mIsToBeDestroyed = true;
                            }
                        }
                    }
                }
                else
                {
                    // The default speed; any other base speed in the level would be
                    // overwritten when the effect ends.
                    Level.mScrollingSpeed = Level.mScrollingSpeedDefault;
                    // Clearing the timer and mActivated skips the effect block on later frames
                    // until mActivated is set true again.
                    Level.mPlayer.mSuperSpeeed = false;
                    mPowerUpEffectTimer = 0.0f;
                    mActivated = false;
                }
            }

            if (mIsPickedUp == false)
            {
                // The box is placed at the position from before this frame's scroll step.
                mBoundingBox.Teleport(mPosition);
                mPosition.Y -= (int)(Level.mScrollingSpeed * Game1.mDeltaTime);

                // This is a two-stage check: an item that starts off-screen is not destroyed until
                // it has come on-screen and then left.
                if (mIsInTheScreen == false && Level.CheckInTheScreen(mPosition) == true)
                {
                    mIsInTheScreen = true;
                }
                else
                {
                    if (mIsInTheScreen == true && Level.CheckInTheScreen(mPosition) == false)
                    {
                        mIsToBeDestroyed = true;
                        mIsInTheScreen = false;
                    }
                }
            }
            else
            {
                // Once collected, the pickup is flagged for destruction on every frame; the effect
                // block above does not check this flag.
                if (mIsPickedUp == true)
                {
                    mIsToBeDestroyed = true;
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // Only the pickup sprite is drawn, and only before collection; the icon sprite loaded
            // in LoadContent is not drawn here.
            if (mIsPickedUp == false)
            {
                mPickUpSprite.Draw(mPosition);
            }
        }

    }
}

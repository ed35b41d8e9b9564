/*
 * Provides a collectible power-up that scrolls with the level until it is picked up and, while its
 * inherited mActivated flag is set, slows the whole level for a fixed time. Update does both jobs
 * each frame. The activation branch halves the scroll speed and the speeds of the soldiers,
 * motorcycles, jeeps, fighters, bombers and bullets in Level's shared lists, then doubles them
 * back when the timer runs out. Each object's mHasBeenSlowedDown flag ensures it is never halved
 * twice and is doubled back at most once. The pickup branch moves the item and flags it for
 * removal once it leaves the screen or is picked up.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Crossfire
{
    class AdrenalineRush : PowerUp
    {
        /// <summary>
        /// Seconds elapsed in the current activation; it is reset to zero on the frame the effect
        /// ends.
        /// </summary>
        private float mPowerUpEffectTimer = 0.0f;
        /// <summary>
        /// Length of the slow motion in seconds; with a delta of 1/60 s the effect ends on about
        /// the 181st activated frame, the first one that starts with the timer at or past 3.0.
        /// </summary>
        private float mPowerUpEffectDuration = 3.0f;
        /// <summary>
        /// Limits the sound cue and the Level.mSlowMotionUsed increment to the first activated
        /// frame; it is never restored, so this instance plays the cue at most once.
        /// </summary>
        private int mCounter = 1;

        public void LoadContent()
        {
            mIconSprite = new Sprite();
            mIconSprite.Load("Items\\AdrenalineRush", 1, 1);
            mPickUpSprite = new Sprite();
            mPickUpSprite.Load("Items\\AdrenalineRush_pickup", 1, 1);
            // The pickup collision box is a fixed 45 by 45 rather than sized from the sprite.
            mBoundingBox = new BoundingBox(45, 45);
        }

        public override void Update(GameTime gameTime)
        {
            // Runs only while activated; the branch clears mActivated itself when the effect ends.
            if (mActivated)
            {
                // Player Audio Cue
                if (mCounter > 0)
                {
                    SoundManager.PlaySFX("AdrenalineRush");
                    // Counts the use in the level-wide tally, then spends the counter so later
                    // frames skip this block.
                    ++Level.mSlowMotionUsed; --mCounter;
                }

                // Power Up Effect
                if (mPowerUpEffectTimer < mPowerUpEffectDuration)
                {
                    // Increment Effect Duration
                    mPowerUpEffectTimer += Game1.mDeltaTime;

                    // Apply Slow Motion (1/2)
                    if (!Level.mHasBeenSlowedDown)
                    {
                        // The level flag makes the halving happen once per activation even though
                        // this branch runs every frame; the restore branch doubles it back, e.g.
                        // 200 to 100 and back to 200.
                        Level.mScrollingSpeed /= 2;
                        Level.mHasBeenSlowedDown = true;
                    }

                    // Enemies
                    for (int i = 0; i < Level.mSoldierList.Count; ++i)
                    {
                        if (!Level.mSoldierList[i].mHasBeenSlowedDown)
                        {
                            Level.mSoldierList[i].mMoveSpeed /= 2;
                            Level.mSoldierList[i].mMoveVerticalSpeed /= 2;
                            Level.mSoldierList[i].mHasBeenSlowedDown = true;
                        }
                    }

                    for (int i = 0; i < Level.mMotorcycleList.Count; ++i)
                    {
                        if (!Level.mMotorcycleList[i].mHasBeenSlowedDown)
                        {
                            Level.mMotorcycleList[i].mMoveSpeed /= 2;
                            Level.mMotorcycleList[i].mMoveVerticalSpeed /= 2;
                            Level.mMotorcycleList[i].mHasBeenSlowedDown = true;
                        }
                    }

                    for (int i = 0; i < Level.mJeepList.Count; ++i)
                    {
                        if (!Level.mJeepList[i].mHasBeenSlowedDown)
                        {
                            Level.mJeepList[i].mMoveSpeed /= 2;
                            Level.mJeepList[i].mMoveVerticalSpeed /= 2;
                            Level.mJeepList[i].mHasBeenSlowedDown = true;
                        }
                    }

                    // Fighters have only a move speed to halve, and bombers use mFlySpeed instead.
                    for (int i = 0; i < Level.mFighterList.Count; ++i)
                    {
                        if (!Level.mFighterList[i].mHasBeenSlowedDown)
                        {
                            Level.mFighterList[i].mMoveSpeed /= 2;
                            Level.mFighterList[i].mHasBeenSlowedDown = true;
                        }
                    }

                    for (int i = 0; i < Level.mBomberList.Count; ++i)
                    {
                        if (!Level.mBomberList[i].mHasBeenSlowedDown)
                        {
                            Level.mBomberList[i].mFlySpeed /= 2;
                            Level.mBomberList[i].mHasBeenSlowedDown = true;
                        }
                    }

                    // Bullets are slowed the same way, including ones fired after the effect
                    // began.
                    for (int i = 0; i < Level.mBulletList.Count; ++i)
                    {
                        if (!Level.mBulletList[i].mHasBeenSlowedDown)
                        {
                            Level.mBulletList[i].mMoveSpeed /= 2;
                            Level.mBulletList[i].mHasBeenSlowedDown = true;
                        }
                    }
                }
                // If Finished
                else
                {
                    // Reset Slow Motion (2/2)
                    if (Level.mHasBeenSlowedDown)
                    {
                        // Restores the scroll speed only if this activation halved it, matching
                        // the single halving above.
                        Level.mScrollingSpeed *= 2;
                        Level.mHasBeenSlowedDown = false;
                    }

                    // Enemies
                    for (int i = 0; i < Level.mSoldierList.Count; ++i)
                    {
                        if (Level.mSoldierList[i].mHasBeenSlowedDown)
                        {
                            Level.mSoldierList[i].mMoveSpeed *= 2;
                            Level.mSoldierList[i].mMoveVerticalSpeed *= 2;
                            Level.mSoldierList[i].mHasBeenSlowedDown = false;
                        }
                    }

                    for (int i = 0; i < Level.mMotorcycleList.Count; ++i)
                    {
                        if (Level.mMotorcycleList[i].mHasBeenSlowedDown)
                        {
                            Level.mMotorcycleList[i].mMoveSpeed *= 2;
                            Level.mMotorcycleList[i].mMoveVerticalSpeed *= 2;
                            Level.mMotorcycleList[i].mHasBeenSlowedDown = false;
                        }
                    }

                    for (int i = 0; i < Level.mJeepList.Count; ++i)
                    {
                        if (Level.mJeepList[i].mHasBeenSlowedDown)
                        {
                            Level.mJeepList[i].mMoveSpeed *= 2;
                            Level.mJeepList[i].mMoveVerticalSpeed *= 2;
                            Level.mJeepList[i].mHasBeenSlowedDown = false;
                        }
                    }

                    for (int i = 0; i < Level.mFighterList.Count; ++i)
                    {
                        if (Level.mFighterList[i].mHasBeenSlowedDown)
                        {
                            Level.mFighterList[i].mMoveSpeed *= 2;
                            Level.mFighterList[i].mHasBeenSlowedDown = false;
                        }
                    }

                    for (int i = 0; i < Level.mBomberList.Count; ++i)
                    {
                        if (Level.mBomberList[i].mHasBeenSlowedDown)
                        {
                            Level.mBomberList[i].mFlySpeed *= 2;
                            Level.mBomberList[i].mHasBeenSlowedDown = false;
                        }
                    }

                    for (int i = 0; i < Level.mBulletList.Count; ++i)
                    {
                        if (Level.mBulletList[i].mHasBeenSlowedDown)
                        {
                            Level.mBulletList[i].mMoveSpeed *= 2;
                            Level.mBulletList[i].mHasBeenSlowedDown = false;
                        }
                    }

                    // Resetting the timer and clearing mActivated stops this branch from running
                    // next frame, so the restore loops run once per activation.
                    mPowerUpEffectTimer = 0.0f;
                    mActivated = false;  
                }
            }

            // Draw As Is
            if (!mIsPickedUp)
            {
                // The box is moved to the position from before this frame's scroll, so it trails
                // the drawn item by one frame's step.
                mBoundingBox.Teleport(mPosition);
                // Scrolls upward with the level, so the item also slows while the effect runs; the
                // cast drops the fraction of each step, e.g. 100 times 0.0167 moves 1 pixel, not
                // 1.67.
                mPosition.Y -= (int)(Level.mScrollingSpeed * Game1.mDeltaTime);

                // An item that spawns off screen is kept until it has been seen once; only leaving
                // the screen after that flags it for removal.
                if (!mIsInTheScreen && Level.CheckInTheScreen(mPosition))
                {
                    mIsInTheScreen = true;
                }
                else if (mIsInTheScreen && !Level.CheckInTheScreen(mPosition))
                {
                    mIsToBeDestroyed = true;
                    mIsInTheScreen = false;
                }
            }
            else
            {
                if (mIsPickedUp)
                {
                    mIsToBeDestroyed = true;
                }
            }
       }

        public override void Draw(GameTime gameTime)
        {
            // Picked-up items are not drawn, and mIconSprite is not drawn here.
            if(!mIsPickedUp)
                mPickUpSprite.Draw(mPosition);
        }
    }
}

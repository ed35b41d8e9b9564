/*
 * Timed power-up that keeps the player invincible for mPowerUpEffectDuration seconds after
 * activation, then switches it off and re-arms itself for another activation. The activation
 * effect runs before the pickup logic, which scrolls the uncollected item with the level, flags it
 * for removal after it has been on screen and left it, and flags it once picked up. Draw shows the
 * pickup sprite only while it is uncollected.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Crossfire
{
    class Invincibility: PowerUp
    {
        float mPowerUpEffectTimer = 0.0f;
        float mPowerUpEffectDuration = 3.0f;
        /// <summary>
        /// Guards the sound and usage count so they happen once per activation rather than every
        /// frame.
        /// </summary>
        bool mPlaySound = false;
        public void LoadContent()
        {
            mIconSprite = new Sprite();
            mIconSprite.Load("Items\\Invulnurable", 1, 1);

            mPickUpSprite = new Sprite();
            mPickUpSprite.Load("Items\\Invulnurable_pickup", 1, 1);

            mBoundingBox = new BoundingBox(45f, 45f);

        }
        public override void Update(GameTime gameTime)
        {
            if (mActivated == true)
            {
                if (mPlaySound == false)
                {
                    SoundManager.PlaySFX("Invulnurable");
                    mPlaySound = true;
                    Level.mInvulnurableUsed += 1;
                }
                mPowerUpEffectTimer += Game1.mDeltaTime;
                // Set on every active frame, so the flag stays true for the whole effect even if
                // it is cleared between frames.
                Level.mPlayer.mIsInvincible = true;

                // Strict comparison: with a 1/60 s step the timer first exceeds 3.0 on about the
                // 181st active frame, which ends the effect and resets the timer and the sound
                // guard.
                if (mPowerUpEffectDuration < mPowerUpEffectTimer)
                {
                    Level.mPlayer.mIsInvincible = false;
                    mPowerUpEffectTimer = 0.0f;
                    mActivated = false;
                    mPlaySound = false;
                }


            }
            if (mIsPickedUp == false)
            {
                mBoundingBox.Teleport(mPosition);
                    mPosition.Y -= (int)(Level.mScrollingSpeed * Game1.mDeltaTime);

                    // check if in screen
                if (mIsInTheScreen == false)
                {
                    if (Level.CheckInTheScreen(mPosition) == true)
                    {
                        mIsInTheScreen = true;
                    }
                }
                    // check if out of the screen to be destroyed
                else if (mIsInTheScreen == true)
                {
                    if (Level.CheckInTheScreen(mPosition) == false)
                    {
                        mIsToBeDestroyed = true;
                        mIsInTheScreen = false;

                    }
                }
            }
            else if (mIsPickedUp == true)
            {
                if (mIsPickedUp == true)
                {
                    mIsToBeDestroyed = true;

                }





            }
        }

        public override void Draw(GameTime gameTime)
        {
            if (mIsPickedUp == false)
            {
                mPickUpSprite.Draw(mPosition);
            }
        }
    }
}

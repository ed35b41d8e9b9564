/*
 * Projectile that plays a muzzle-flash animation, flies along mDirection, then plays a hit
 * animation and flags itself for removal. Update checks the three states as sequential ifs in that
 * order, so a state that finishes its animation hands over to the next state within the same call.
 * Flight ends when the bullet gets closer to mTargetPosition than mDistanceToTarget, or after
 * mLifeSpanMax seconds. Draw renders only the current state's sprite, and the bounding box is
 * moved onto the position at the end of every Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace Crossfire
{
    class Bullet
    {
        public enum State
        {
            MUZZLEFLASH,
            FLIGHT,
            HIT
        }
        public Game1.Faction mFaction;

        public Bullet.State mState = Bullet.State.MUZZLEFLASH;

        public Sprite mMuzzleFlashSprite;

        public Sprite mFlightSprite;

        public Sprite mHitSprite;

        public Vector2 mPosition;

        public Vector2 mDirection;

        public float mRotation;

        /// <summary>
        /// Pixels per second along mDirection; the step scales with the direction's length, so a
        /// unit direction moves exactly this far per second.
        /// </summary>
        public float mMoveSpeed = 390.0f;

        public bool mIsToBeDestroyed = false;

        public bool mHasBeenSlowedDown = false;

        public bool mWasDodged = true;

        public float mLifeSpanCurrent;
        public float mLifeSpanMax;

        public Vector2 mTargetPosition;
        public float mDistanceToTarget;
        public float tempX;
        public float tempY;
        public float tempDifference;

        public BoundingBox mBoundingBox;

        public void LoadContent()
        {
            mMuzzleFlashSprite = new Sprite();
            mMuzzleFlashSprite.Load("Projectile\\bullet_muzzleflash", 2, 32, false);

            mFlightSprite = new Sprite();
            mFlightSprite.Load("Projectile\\bullet_flight", 1, 1);

            mHitSprite = new Sprite();
            mHitSprite.Load("Projectile\\bullet_hit", 2, 30, false);
            mLifeSpanCurrent = 0.0f;
            mLifeSpanMax = 7.0f;

            // The hit box is 15 pixels smaller than the hit sprite on each axis.
            mBoundingBox = new BoundingBox(mHitSprite.Width-15, mHitSprite.Height-15);

        }
        public void Update(GameTime gameTime)
        {

            // Rotation is measured clockwise from straight up: (1,-1) gives atan(1) = π/4, and for
            // downward directions π is added, so (0,1) gives π. When Y is exactly 0 neither branch
            // runs and the previous rotation is kept.
            if (mDirection.Y < 0.0f)
            {
                mRotation = (float)Math.Atan(mDirection.X / -mDirection.Y);
            }
            else if (mDirection.Y > 0.0f)
            {
                mRotation = (float)Math.Atan(mDirection.X / -mDirection.Y) + (float)Math.PI;
            }

            if (mState == State.MUZZLEFLASH)
            {
                mMuzzleFlashSprite.Rotation = mRotation;
                mMuzzleFlashSprite.Update(gameTime);
                if (mMuzzleFlashSprite.IsFinishedPlaying == true)
                {
                    // Resetting the flash lets it play from its first frame if the sprite is
                    // reused.
                    mState = State.FLIGHT;
                    mMuzzleFlashSprite.Reset();
                }
            }

            if (mState == State.FLIGHT)
            {
                mPosition += (mDirection * mMoveSpeed) * Game1.mDeltaTime;

                mFlightSprite.Rotation = mRotation;

                mFlightSprite.Update(gameTime);

                mLifeSpanCurrent += Game1.mDeltaTime;

                tempX = mTargetPosition.X - mPosition.X;
                tempY = mTargetPosition.Y - mPosition.Y;

                // Straight-line distance to the target; e.g. an offset of (30,40) gives 50.
                tempDifference = (float)Math.Sqrt((tempX * tempX) + (tempY * tempY));

                if (tempDifference < mDistanceToTarget)
                {
                    mState = State.HIT;
                }
                // After mLifeSpanMax (7) seconds of flight the bullet switches to HIT even if it
                // never came near the target.
                if (mLifeSpanCurrent >= mLifeSpanMax)
                {
                    mState = State.HIT;
                }


            }

            if (mState == State.HIT)
            {
                mHitSprite.Rotation = mRotation;

                mHitSprite.Update(gameTime);

                if (mHitSprite.IsFinishedPlaying == true)
                {
                    mHitSprite.Reset();
                    // Removal is flagged only after the hit animation has fully played.
                    mIsToBeDestroyed = true;
                }
            }

            mBoundingBox.Teleport(mPosition);

        }

        public void Draw(GameTime gameTime)
        {
            if (mState == Bullet.State.MUZZLEFLASH)
            {
                mMuzzleFlashSprite.Draw(mPosition);
            }

            if (mState == State.FLIGHT)
            {

                mFlightSprite.Draw(mPosition);
            }

            if (mState == State.HIT)
            {
                mHitSprite.Draw(mPosition);
            }

        }
    }
}

/*
 * Models a scrolling mine that shows its body while intact, plays a half-scale explosion once
 * mState is set to EXPLOSION, and afterwards shows only a ground mark. Update moves the mine and
 * its box and runs the explosion animation. When the animation finishes, Update drops durability
 * to zero. On-screen tracking flags the mine for removal after it has been seen and then leaves
 * the screen.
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
    class LandMine
    {
        public enum State
        {
            IDLE, EXPLOSION
        }

        // Default variables
        public State mState;
        public static float WIDTH;
        public static float HEIGHT;
        public Vector2 mPosition;
        public Sprite mLandMineSprite;
        public Sprite mLandMineMarkSprite;
        public Sprite mLandMineExplosionSprite;
        public BoundingBox mBoundingBox;

        // Calculations variables
        public bool mIsToBeDestroyed = false;
        public bool mIsInTheScreen = false;
        public bool mHasDamagedPlayer = false;
        public int mDurability = 1;

        public void LoadContent()
        {
            mLandMineSprite = new Sprite();
            mLandMineSprite.Load("Obstacles\\prop_mine", 1, 1);
            mLandMineMarkSprite = new Sprite();
            mLandMineMarkSprite.Load("Obstacles\\landmine_mark", 1, 1);
            mLandMineExplosionSprite = new Sprite();
            mLandMineExplosionSprite.Load("Projectile\\explosion_ss", 13, 5, 3, 13, false);
            mLandMineExplosionSprite.Scale = new Vector2(0.5f, 0.5f);
            WIDTH = mLandMineSprite.Width;
            HEIGHT = mLandMineSprite.Height;
            mDurability = 1;
            mBoundingBox = new BoundingBox(WIDTH, HEIGHT);
            // Parks the box off screen so nothing collides with it before the first Update moves
            // it.
            mBoundingBox.Teleport(new Vector2(-100, -100));
        }

        public void Update(GameTime gameTime)
        {
            // All state
            mLandMineSprite.Update(gameTime);
            // Move along
            mBoundingBox.Teleport(mPosition);
            // The box follows the position from before this frame's scroll, and the scroll step is
            // truncated to whole pixels.
            mPosition.Y -= (int)(Level.mScrollingSpeed * Game1.mDeltaTime);

            // If Explosion
            if (mState == State.EXPLOSION)
            {
                mLandMineExplosionSprite.Update(gameTime);

                // Update Boundng Box
                mBoundingBox = new BoundingBox(mLandMineExplosionSprite.Width / 3, mLandMineExplosionSprite.Height / 3);
                mBoundingBox.Teleport(mPosition);

                if (mLandMineExplosionSprite.IsFinishedPlaying)
                {
                    // Zero durability together with IDLE makes Draw show only the mark from then
                    // on.
                    mDurability = 0;
                    mState = State.IDLE;
                }
            }

            // A mine spawned off screen is kept until it has been seen once.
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

        public void Draw(GameTime gameTime)
        {
            // The body and the mark share a fixed depth, while the explosion sprite keeps its own.
            mLandMineSprite.Depth = 0.998f;
            mLandMineMarkSprite.Depth = 0.998f;

            if (mState == State.IDLE)
            {
                if (mDurability > 0)
                {
                    mLandMineSprite.Draw(mPosition);
                }
                else
                {
                    mLandMineMarkSprite.Draw(mPosition);
                }
            }
            else if (mState == State.EXPLOSION)
            {
                // The mark is drawn together with the explosion while the explosion plays.
                mLandMineExplosionSprite.Draw(mPosition);
                mLandMineMarkSprite.Draw(mPosition);
            }
        }
    }
}

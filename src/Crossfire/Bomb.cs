/*
 * A bomb falls straight down the screen until it passes its target's height, then becomes an
 * explosion that moves up with the level scroll and plays its animation once. When that animation
 * ends, the bomb flags itself so the owner of Level.mBombList can remove it. LoadContent must run
 * before Update or Draw, because it creates both sprites and the box.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Crossfire
{ 
    class Bomb
    {
        public State mState = State.BOMB;

        public Sprite mBomberBombSprite;
        public Sprite mBomberExplodeSprite;

        public bool mIsToBeDestroyed = false;
        public bool mIsInTheScreen = false;
        public bool mHasExploded = false;

        public float mDropSpeed = 350;

        public Vector2 mPosition = Vector2.Zero;
        public Vector2 mTargetPosition = Vector2.Zero;

        public BoundingBox mBoundingBox;

        public enum State
        {
            BOMB, EXPLODE
        }

        public void LoadContent()
        {
            mBomberBombSprite = new Sprite();
            mBomberBombSprite.Load("Projectile\\prop_bomb", 1, 1, false);
            mBomberExplodeSprite = new Sprite();
            mBomberExplodeSprite.Load("Projectile\\explosion_ss", 13, 5, 3, 13, false);
            // The box is sized to the explosion frame, not the bomb image. It is only moved in the
            // EXPLODE state, so while the bomb falls it stays centred on the origin.
            mBoundingBox = new BoundingBox(mBomberExplodeSprite.Width, mBomberExplodeSprite.Height);
        }

        public void Update(GameTime gameTime)
        {
            if (mState == State.BOMB)
            {
                // At 350 px/s and a delta of 1/60 s, the bomb drops about 5.8 px per frame.
                mPosition.Y += mDropSpeed * Game1.mDeltaTime;
                mBomberBombSprite.Update(gameTime);

                // Only Y is compared, and strictly, so the bomb must pass below the target's Y
                // before it explodes.
                if (mPosition.Y > mTargetPosition.Y)
                {
                    mState = State.EXPLODE;
                }
            }

            // This is a separate if rather than an else, so the frame that switches to EXPLODE
            // already moves the box and advances the explosion.
            if (mState == State.EXPLODE)
            {
                // The explosion moves up at the same Level.mScrollingSpeed rate that Rocks use, so
                // it keeps pace with the scrolling obstacles.
                mPosition.Y -= Level.mScrollingSpeed * Game1.mDeltaTime;
                mBoundingBox.Teleport(mPosition);
                mBomberExplodeSprite.Update(gameTime);

                if (mBomberExplodeSprite.IsFinishedPlaying)
                {
                    mIsToBeDestroyed = true;
                }
            }
        }

        public void Draw(GameTime gameTime)
        {
            if (mState == State.BOMB)
            {
                mBomberBombSprite.Draw(mPosition);
            }
            else if (mState == State.EXPLODE)
            {
                mBomberExplodeSprite.Draw(mPosition);
            }
        }
    }
}

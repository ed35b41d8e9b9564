/*
 * A rock scrolls up with the level and keeps a fixed 64x44 box centred on its position. Once
 * mDurability is zero or less it is drawn with the damaged image. It flags itself for removal
 * after it has been on screen and then left it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Crossfire
{ 
    class Rocks
    {
        public Vector2 mPosition;

        public Sprite mRocks;
        public Sprite mRocksDamaged;

        public BoundingBox mBoundingBox;

        public bool mIsToBeDestroyed = false;
        public bool mIsInTheScreen = false;

        /// <summary>
        /// Values of 0 or below switch Draw to the damaged sprite.
        /// </summary>
        public int mDurability = 1;

        public static float WIDTH, HEIGHT;

        public void LoadContent()
        {
            mRocks = new Sprite();
            mRocks.Load("Obstacles\\prop_rocks", 1, 1);

            mRocksDamaged = new Sprite();
            mRocksDamaged.Load("Obstacles\\rocks_damaged", 1, 1);

            WIDTH = mRocks.Width;
            HEIGHT = mRocks.Height;

            // The box size is fixed at 64x44 rather than taken from WIDTH and HEIGHT, so it does
            // not follow the sprite image.
            mBoundingBox = new BoundingBox(64, 44);
        }

        public void Update(GameTime gameTime)
        {
            // The cast truncates each frame's step to whole pixels, unlike Bomb's explosion. A
            // step of 1.67 px moves only 1 px, and any step under 1 px moves nothing.
            mPosition.Y -= (int)(Level.mScrollingSpeed * Game1.mDeltaTime);
            mBoundingBox.Teleport(mPosition);
            // Only the intact sprite is advanced. The damaged one is drawn without an Update call.
            mRocks.Update(gameTime);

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
            // Both images share this near-1 depth, so a rock keeps the same layer when it switches
            // to the damaged image.
            mRocks.Depth = 0.997f;
            mRocksDamaged.Depth = 0.997f;

            if (mDurability > 0)
            {
                mRocks.Draw(mPosition);
            }
            else
            {
                mRocksDamaged.Draw(mPosition);
            }
        }
    }
}

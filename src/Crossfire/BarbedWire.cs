/*
 * Defines a scrolling obstacle that loads an intact and a damaged sprite, moves up with the level,
 * keeps a reduced collision box on it and flags itself for removal after leaving the screen. Draw
 * picks the sprite by mDurability.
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
    class BarbedWire
    {
        public Vector2 mPosition;
        public Sprite mBarbedWireSprite;
        public Sprite mBarbedWireDamagedSprite;
        /// <summary>
        /// Static, so each LoadContent call overwrites it with the sprite size shared by all wires.
        /// </summary>
        public static float WIDTH;
        public static float HEIGHT;
        public int mDurability;
        public bool mIsInTheScreen = false;
        public bool mIsToBeDestroyed;
        public BoundingBox mBoundingBox;                    // Bounding Box for collision
        public float mPlayerOriginalSpeed = 0;

        public void LoadContent()
        {
            mBarbedWireSprite = new Sprite();
            mBarbedWireSprite.Load("Obstacles\\barbwires", 1, 1);
            mBarbedWireDamagedSprite = new Sprite();
            mBarbedWireDamagedSprite.Load("Obstacles\\barbwires_damaged", 1, 1);

            // The box is 25 pixels narrower and 20 pixels shorter than the sprite.
            mBoundingBox = new BoundingBox(mBarbedWireSprite.Width - 25, mBarbedWireSprite.Height - 20);
            WIDTH = mBarbedWireSprite.Width;
            HEIGHT = mBarbedWireSprite.Height;
            mDurability = 1;
        }

        public void Update(GameTime gameTime)
        {
            mPosition.Y -= (int)(Level.mScrollingSpeed * Game1.mDeltaTime);
            // Shifts the box vertically by 30 minus half the sprite height, e.g. by -20 for a 100
            // pixel tall sprite.
            mBoundingBox.Teleport(mPosition + new Vector2(0, 30 - (mBarbedWireSprite.Height / 2)));
            mBarbedWireSprite.Update(gameTime);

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
            // Lower objects get a smaller depth: at a quarter of the screen height the depth is
            // 0.75, and at the bottom it is 0.
            mBarbedWireSprite.Depth = 1.0f - (mPosition.Y / Game1.SCREEN_HEIGHT); mBarbedWireDamagedSprite.Depth = 1.0f - (mPosition.Y / Game1.SCREEN_HEIGHT);

            if (mDurability > 0)
                mBarbedWireSprite.Draw(mPosition);
            else
                mBarbedWireDamagedSprite.Draw(mPosition);
        }
    }
}

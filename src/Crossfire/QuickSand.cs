using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Crossfire
{
    /// <summary>
    /// Quicksand obstacle that scrolls up with the level and is culled after it has been on screen
    /// and leaves.
    /// </summary>
    class QuickSand
    {
        public Sprite mQuickSand; // Set quick sand's sprite

        public Vector2 mPosition = new Vector2(550, 360); // Set quick sand's position

        public static float WIDTH, HEIGHT; // Set the entire sprite sheet's Width & Height

        public BoundingBox mBoundingBox; // Set bounding box

        public bool mIsToBeDestroyed = false; // Check if quick sand is to be destroyed
        public bool mIsInTheScreen = false; // Check if quick sand is in the screen or not

        /// <summary>
        /// Starts at 1, so a single hit is enough when something decrements it.
        /// </summary>
        public int mDurability = 1; // Set how many times is the quick sand hit before it breaks

        public void LoadContent() // Load quick sand's resource
        {
            mQuickSand = new Sprite();
            mQuickSand.Load("Obstacles\\quicksand", 57, 8, 8, 12, true); // Load quick sand's sprite animation

            WIDTH = mQuickSand.Width;
            HEIGHT = mQuickSand.Height;

            // Fixed 128 by 128 box, independent of the sprite's frame size.
            mBoundingBox = new BoundingBox(128, 128); // Set bounding box
        }

        public void Update(GameTime gameTime)
        {
            // Cast to int so the patch moves whole pixels; a per-frame step below 1 pixel
            // truncates to 0 and the patch stops.
            mPosition.Y -= (int)(Level.mScrollingSpeed * Game1.mDeltaTime); // Move the quick sand

            mBoundingBox.Teleport(mPosition); // Set the bounding box with the quick sand's position

            mQuickSand.Update(gameTime); // Update quick sand's sprite animation

            if (!mIsInTheScreen && Level.CheckInTheScreen(mPosition))
            {
                mIsInTheScreen = true; // First time spawning
            }
            else if (mIsInTheScreen && !Level.CheckInTheScreen(mPosition))
            {
                mIsToBeDestroyed = true; // Second time spawning
                mIsInTheScreen = false;
            }
        }

        public void Draw(GameTime gameTime)
        {
            // Near 1 so it draws under the motorcycles, whose depth falls as they move down.
            mQuickSand.Depth = 0.999f;
            mQuickSand.Draw(mPosition); // Draw quick sand's sprite animation
        }
    }
}

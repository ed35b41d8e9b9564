/*
 * Armor pickup that rides the scrolling level upward until it leaves the screen or is collected;
 * either way Update flags it for removal, and collection also raises the level's armor tally.
 * Update keeps the bounding box on the current position, and Draw renders the sprite there.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Crossfire
{
    class ArmorUp
    {
        public Vector2 mPosition;

        Sprite mArmorUpSprite;
        public bool mIsPickedUp = false;
        public bool mIsInTheScreen = false;
        public bool mIsToBeDestroyed = false;

        public BoundingBox mBoundingBox;


        public void LoadContent()
        {
            mArmorUpSprite = new Sprite();
            mArmorUpSprite.Load("Items\\ArmorUp", 1, 1);
            mBoundingBox = new BoundingBox(50f, 50f);
        }

        public void Update(GameTime gameTime)
        {
            if (mIsPickedUp == false)
            {
                // The box is moved before the position changes, so collision checks this frame use
                // the position from before this frame's scroll step.
                mBoundingBox.Teleport(mPosition);
                // The (int) cast truncates the step, e.g. speed 100 × delta 0.016 = 1.6 moves only
                // 1 pixel.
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
                    // Only an item that has already been on screen can be flagged by leaving it,
                    // so one placed outside the screen is kept until it scrolls in.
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
                    Level.mArmorUpGrabbed += 1;
                }


            }
        }

        public void Draw(GameTime gameTime)
        {
            mArmorUpSprite.Draw(mPosition);
        }
    }
}

#region Using Statements

using Microsoft.Xna.Framework;	// both XNA framework and XNA Framework for the Xbox 360 need these two - Links references to the Framework namespaces.
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;	// except this one is only for Xbox 360 to support music and videos being integrated. 
#endregion

namespace Crossfire
{
    class Resurrection : PowerUp
    {
        /* Methods */
        public new void LoadContent()
        {
            mIconSprite = new Sprite();
            mIconSprite.Load("Items\\Resurrection", 1, 1);

            mPickUpSprite = new Sprite();
            mPickUpSprite.Load("Items\\Resurrection_pickup", 1, 1);

            // Collision box of 45 by 45 pixels.
            mBoundingBox = new BoundingBox(45, 45);
        }

        public override void Update(GameTime gameTime)
        {
            // Cleared every frame, so it is true for at most one frame after being set elsewhere.
            mActivated = false;

            if (!mIsPickedUp)
            {
                // The box is moved to the position before it scrolls, so it trails the sprite by
                // one frame of movement.
                mBoundingBox.Teleport(mPosition);

                mPosition.Y -= (int)(Level.mScrollingSpeed * Game1.mDeltaTime);

                // A pickup spawned off screen is kept until it has been on screen once, then
                // removed when it leaves.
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
            else if (mIsPickedUp)
            {
                // Once picked up it is removed on the next update and no longer drawn.
                mIsToBeDestroyed = true;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            if (!mIsPickedUp)
            {
                mPickUpSprite.Draw(mPosition);
            }
        }
    }
}

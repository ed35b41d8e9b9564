/*
 * Power-up that, when activated, flags every bullet in the level's list for removal at once,
 * whatever its faction, marks the player as having used it, plays its sound and counts the use.
 * While not picked up it scrolls with the level like the other pickups and is flagged for removal
 * after it has been on screen and left it; once picked up it flags itself for removal and is no
 * longer drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Crossfire
{
    class BulletsBegone:PowerUp
    {
        public void LoadContent()
        {
            mIconSprite = new Sprite();
            mIconSprite.Load("Items\\BulletsBegone", 1, 1);

            mPickUpSprite = new Sprite();
            mPickUpSprite.Load("Items\\BulletsBegone_pickup", 1, 1);

            mBoundingBox = new BoundingBox(45f, 45f);

        }
        public override void Update(GameTime gameTime)
        {
            if (mActivated == true)
            {
                for (int i = 0; i < Level.mBulletList.Count; i += 1)
                {
                    Level.mBulletList[i].mIsToBeDestroyed = true;
                }

                Level.mPlayer.mUsedBulletsBeGone = true;
                // Clearing the flag makes the wipe a one-frame effect; it runs again only if
                // mActivated is set again.
                mActivated = false;
                SoundManager.PlaySFX("BulletsBeGone");
                Level.mBulletsbeGoneUsed += 1;
            }

            if (mIsPickedUp == false)
            {
                // The box is moved before the scroll step, so it sits at the position from before
                // this frame's scroll.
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
                    if(Level.CheckInTheScreen(mPosition)==false)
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

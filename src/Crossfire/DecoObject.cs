/*
 * Decorative prop that takes its texture from its type, appears at a random spot below the bottom
 * edge, and scrolls upward with the level on each update. Once it is a sprite height above the top
 * edge, it flags itself for removal. LoadContent must run before Update or Draw, because it
 * creates the sprite and places the prop. Draw derives the sort depth from the current height.
 */
#region Using Statements
using System;

using Microsoft.Xna.Framework;	// both XNA framework and XNA Framework for the Xbox 360 need these two - Links references to the Framework namespaces.
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;	// except this one is only for Xbox 360 to support music and videos being integrated. 
#endregion

namespace Crossfire
{
    class DecoObject
    {
        /* Attributes */
        public enum Type
        {
            prop_bush = 0,
            prop_cactus,
            prop_cowhead,
            prop_deadbush,
            prop_grass,
            /// <summary>
            /// TOTAL is not a prop; it equals the number of props, 5, and matches no branch in
            /// LoadContent, which then leaves mDecoSprite unset.
            /// </summary>
            TOTAL
        }
        public Type mType;
        public bool mIsToBeDestroyed = false;

        public Vector2 mPosition;
        public Sprite mDecoSprite;
        
        public void LoadContent()
        {
            if(mType == Type.prop_bush)
            {
                mDecoSprite = new Sprite();
                mDecoSprite.Load("Level\\prop_bush", 1, 1);
            }
            else if(mType == Type.prop_cactus)
            {
                mDecoSprite = new Sprite();
                mDecoSprite.Load("Level\\prop_cactus", 1, 1);
            }
            else if(mType == Type.prop_cowhead)
            {
                mDecoSprite = new Sprite();
                mDecoSprite.Load("Level\\prop_cowhead", 1, 1);
            }
            else if(mType == Type.prop_deadbush)
            {
                mDecoSprite = new Sprite();
                mDecoSprite.Load("Level\\prop_deadbush", 1, 1);
            }
            else if(mType == Type.prop_grass)
            {
                mDecoSprite = new Sprite();
                mDecoSprite.Load("Level\\prop_grass", 1, 1);
            }

            Spawn();
        }

        public void Update(GameTime gameTime)
        {
            // UPDATE DISTANCE.
            mPosition.Y -= (int)(Level.mScrollingSpeed * Game1.mDeltaTime);

            mDecoSprite.Update(gameTime);

            // The sprite origin is centred, so Y below minus the height means the whole image has
            // left the top.
            if (mPosition.Y < -mDecoSprite.Height)
            {
                mIsToBeDestroyed = true;
            }
        }

        public void Draw(GameTime gameTime)
        {
            // Depth is 0 at the bottom edge (Y 720), 0.5 halfway and 1 at the top (Y 0), so under
            // Game1's back-to-front batch, props higher on screen are drawn behind lower ones.
            mDecoSprite.Depth = 1.0f - (mPosition.Y / Game1.SCREEN_HEIGHT);
            mDecoSprite.Draw(mPosition);
        }

        public void Spawn()
        {
            // X falls in 0 to 1099 and Y in 820 to 1179 (720 plus 0 to 359 plus 100), since
            // Random.Next excludes its upper bound, so every prop starts below the screen.
            mPosition = new Vector2(Game1.mRandom.Next(0, Game1.SCREEN_WIDTH), (Game1.SCREEN_HEIGHT + Game1.mRandom.Next(0, 360) + 100));
        }
    }
}

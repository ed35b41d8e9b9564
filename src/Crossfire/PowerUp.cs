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
    /// <summary>
    /// Base for pickups; subclasses supply the content, movement and drawing, and the base methods
    /// do nothing.
    /// </summary>
    class PowerUp
    {
        /* Attributs Declaration */
        public enum Type
        {
            ADRENALINE_RUSH = 0,
            BULLETS_BEGONE,
            INVINCIBILITY,
            RESURRECTION,
            SUPERSPEED,
            TOTAL_TYPE
        }

        public Type mType;
        public bool mIsToBeDestroyed = false;
        /// <summary>
        /// Set once the pickup enters the screen, so leaving it afterwards can be told apart from
        /// not yet having arrived.
        /// </summary>
        public bool mIsInTheScreen = false;
        public bool mIsPickedUp = false;
        public bool mHasBeenSlowedDown = false;
        public bool mActivated = false;

        public BoundingBox mBoundingBox;
        public Sprite mIconSprite;
        public Sprite mPickUpSprite;
        public Vector2 mPosition;

        public void LoadContent()
        {
        }

        public virtual void Update(GameTime gameTime)
        {
        }

        public virtual void Draw(GameTime gameTime)
        {
        }
    }
}

/*
 * This is a full-screen black overlay. Its alpha is stepped each Update while mFadeIn or mFadeOut
 * is set, until mFadeDuration seconds of accumulated delta time have passed. Draw stretches a 1x1
 * white texture over 1280x720, tinted black with that alpha. mFadeIn wins when both flags are set,
 * and SetToDefault clears everything so another fade can start.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Crossfire
{
    public class FadeInOut
    {
        Texture2D whiteRectangle;

        public float mFadeTimer = 0;
        public float mFadeDuration = 3;

        public int mFadeOpacity = 0;

        public bool mFadeIn = false;
        public bool mFadeOut = false;

        public void LoadContent()
        {
            // LoadContent also replaces the shared Game1.spriteBatch. Draw then uses that batch
            // without calling Begin, so the caller must have begun it.
            Game1.spriteBatch = new SpriteBatch(Game1.graphics.GraphicsDevice);

            whiteRectangle = new Texture2D(Game1.graphics.GraphicsDevice, 1, 1);

            whiteRectangle.SetData(new Color[] { Color.White });
        }

        public void Update(GameTime gameTime)
        {
            if (mFadeIn)
            {
                if (mFadeTimer < mFadeDuration)
                {
                    mFadeTimer += Game1.mDeltaTime;
                    // The alpha moves 3 per frame whatever the delta. From 0 it reaches 255 after
                    // 85 frames, about 1.4 s at 60 fps. It then stays clamped until the 3 s timer
                    // runs out.
                    mFadeOpacity += 3;

                    if (mFadeOpacity >= 255)
                        mFadeOpacity = 255;
                }
            }
            else if (mFadeOut)
            {
                if (mFadeTimer < mFadeDuration)
                {
                    mFadeTimer += Game1.mDeltaTime;
                    mFadeOpacity -= 3;

                    if (mFadeOpacity <= 0)
                        mFadeOpacity = 0;
                }
            }
        }

        public void Draw(GameTime gameTime)
        {
            // new Color(0, 0, 0, mFadeOpacity) is black with alpha 0 to 255. At 0 the overlay is
            // invisible, and at 255 it covers the whole area.
            Game1.spriteBatch.Draw(whiteRectangle, new Rectangle(0, 0, 1280, 720), new Color(0, 0, 0, mFadeOpacity));
        }

        public void SetToDefault()
        {
            mFadeTimer = 0;
            mFadeOpacity = 0;

            mFadeIn = false;
            mFadeOut = false;
        }
    }
}

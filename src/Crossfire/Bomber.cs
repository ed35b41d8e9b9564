/*
 * A bomber spawns above the top of the screen at the player's X and flies straight down. When it
 * comes within 10 px of where the player stood at spawn, it drops one Bomb into Level.mBombList
 * aimed at that point. The BOOM state lasts only inside a single Update call: it creates the bomb
 * and switches straight back to FLY. The bomber is flagged for removal once it has entered the
 * screen and then left it. LoadContent calls Spawn, so Level.mPlayer must already exist.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;

namespace Crossfire
{ 
    class Bomber
    {
        public State mState;

        public Vector2 mTargetPosition = Vector2.Zero;

        public Sprite mBomberFlySprite;

        public Vector2 mPosition;

        public float mFlySpeed = 180;

        public bool mBoom = false;
        public bool mIsToBeDestroyed = false;
        public bool mIsInTheScreen = false;
        public bool mHasBeenSlowedDown = false;

        /// <summary>
        /// These are static, so every bomber shares them, and each LoadContent call overwrites them
        /// with the sprite size.
        /// </summary>
        public static float WIDTH, HEIGHT;

        public enum State
        {
            FLY, BOOM
        }

        public void LoadContent()
        {
            mBomberFlySprite = new Sprite();
            mBomberFlySprite.Load("Enemies\\bombers", 1, 1);

            WIDTH = mBomberFlySprite.Width;
            HEIGHT = mBomberFlySprite.Height;

            Spawn();
        }

        public void Update(GameTime gameTime)
        {
            if (mState == State.FLY)
            {
                mBomberFlySprite.Update(gameTime);
                mPosition.Y += mFlySpeed * Game1.mDeltaTime;
            }

            // X never changes and the target's X equals the spawn X, so the distance is just the Y
            // gap. At 180 px/s and 1/60 s the bomber moves 3 px per frame, which cannot skip the
            // 10 px window. mBoom makes this a one-shot trigger.
            if (Vector2.Distance(mPosition, mTargetPosition) < 10 && !mBoom)
            {
                mState = State.BOOM;
            }

            if (mState == State.BOOM)
            {
                mBoom = true;
                mState = State.FLY;
                Bomb bomb = new Bomb();
                bomb.LoadContent();
                bomb.mPosition.X = mPosition.X;
                // The bomb starts at the top edge (Y 0), not at the bomber. It falls on its own
                // until it passes the target's Y.
                bomb.mPosition.Y = 0;
                bomb.mTargetPosition = mTargetPosition;
                Level.mBombList.Add(bomb);
            }

            // An exit only counts after an entry. A bomber that never becomes visible is never
            // flagged here.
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
            if (mState == State.FLY)
            {
                // The bomber uses a fixed layer depth, unlike Jeep, whose depth follows its Y.
                mBomberFlySprite.Depth = 0.01f;
                mBomberFlySprite.Draw(mPosition);
            }
        }

        public void Spawn()
        {
            mState = State.FLY;

            // Y -150 is above the top edge. The target is the player's position at this moment and
            // is not updated later.
            mPosition = new Vector2(Level.mPlayer.mPosition.X, -150);
            mTargetPosition = Level.mPlayer.mPosition;
        }
    }
}

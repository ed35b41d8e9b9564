/*
 * Simulates a strafing plane that crosses the screen from a side chosen against the player's
 * position, then fires a fixed burst. LoadContent picks the faction, start point and target.
 * Update moves the plane toward the target at mMoveSpeed and switches to OUTBOUND once the plane
 * passes the far edge. From then on it adds two bullets every mFireRecycleMax seconds to Level's
 * shared bullet list until mShotLimit rounds have fired, and then flags itself for removal. The
 * bullets start at the spawn point, aim along the spawn-to-target line and carry a travel distance
 * that shrinks with each round.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Crossfire
{
    class Fighter
    {
        //Fighter's High Level Substate
        public enum State
        {
            INBOUND, OUTBOUND, DONE
        }
        /// <summary>
        /// Number of firing rounds; each round adds two bullets, so a pass fires 60.
        /// </summary>
        private const int mShotLimit = 30;
        public Sprite mFighterSprite;
        public Vector2 mPosition;
        /// <summary>
        /// Spawn point, kept as the bullets' start and as the base of the governor distance.
        /// </summary>
        public Vector2 mOriginPosition;
        public Vector2 mTargetPosition;
        public Vector2 mDirection;
        /// <summary>
        /// Per-round travel limit handed to each bullet; see the governor step in Update.
        /// </summary>
        public float mTargetGovernor;
        public float mFireRecycleTimer;
        public float mFireRecycleMax;
        public int mShots = 0;
        public static float WIDTH;
        public static float HEIGHT;
        public bool mHasFired = false;
        public Game1.Faction mFaction;
        public State mState;
        public bool mIsToBeDestroyed = false;
        public bool mHasBeenSlowedDown = false;
        public float mMoveSpeed = 1500;
        public float mRotation = 0;
        //Temp Vars
        float tempX, tempY, tempDifference;

        public void LoadContent()
        {
            mFighterSprite = new Sprite();
            // Fighter from Axis
            if (Level.mPlayer.mPosition.X > 670)
            {
                // Min-Max(100p, 620p)
                mFighterSprite.Load("Enemies\\fighters", 1, 1);
                mFighterSprite.SpriteEffects = SpriteEffects.FlipHorizontally;
                // A player right of x 670 gets an Axis plane that enters from the left at x -150
                // and heads for x 1250; its target height is within 220 pixels of the player's,
                // with the upper bound excluded by Random.Next.
                mPosition = new Vector2(-150, Game1.mRandom.Next(100, 620));
                mTargetPosition = new Vector2(1250, Game1.mRandom.Next((int)Level.mPlayer.mPosition.Y - 220, (int)Level.mPlayer.mPosition.Y + 220));
                 
                mOriginPosition = mPosition;
                mFaction = Game1.Faction.AXIS;
            }
            // Fighter from Allies
            else if (Level.mPlayer.mPosition.X < 430)
            {
                // Min-Max(100p, 620p)
                mFighterSprite.Load("Enemies\\fighters", 1, 1);
                // A player left of x 430 gets an Allies plane crossing the other way.
                mPosition = new Vector2(1250, Game1.mRandom.Next(100, 620));
                mTargetPosition = new Vector2(-150, Game1.mRandom.Next((int)Level.mPlayer.mPosition.Y - 220, (int)Level.mPlayer.mPosition.Y + 220));
                mOriginPosition = mPosition;
                mFaction = Game1.Faction.ALLIES;
            }
            else
            {
                // Min-Max(100p, 620p)
                mFaction = (Game1.Faction)(Game1.mRandom.Next() % 2);
                // Between x 430 and 670 the faction is random, and the start and target follow the
                // side it picked.
                if (mFaction == Game1.Faction.AXIS)
                {
                    mFighterSprite.Load("Enemies\\fighters", 1, 1);
                    mFighterSprite.SpriteEffects = SpriteEffects.FlipHorizontally;
                    mPosition = new Vector2(-150, Game1.mRandom.Next(100, 620));
                    mTargetPosition = new Vector2(1250, Game1.mRandom.Next((int)Level.mPlayer.mPosition.Y - 220, (int)Level.mPlayer.mPosition.Y + 220));
                    mOriginPosition = mPosition;
                } 
                else if (mFaction == Game1.Faction.ALLIES)
                {
                    mFighterSprite.Load("Enemies\\fighters", 1, 1);
                    mPosition = new Vector2(1250, Game1.mRandom.Next(100, 620));
                    mTargetPosition = new Vector2(-150, Game1.mRandom.Next((int)Level.mPlayer.mPosition.Y - 220, (int)Level.mPlayer.mPosition.Y + 220));
                    mOriginPosition = mPosition;
                }
            }

            // Every plane starts INBOUND, so it fires only after crossing the far edge.
            mState = State.INBOUND;
            WIDTH = mFighterSprite.Width;
            HEIGHT = mFighterSprite.Height;
            // Rounds are 0.05 seconds apart, so the 30 rounds take about 1.5 seconds.
            mFireRecycleMax = 0.05f;
        }

        public void Update(GameTime gameTime)
        {
            // Rotation
            mDirection = mTargetPosition - mPosition;
            mRotation = (float)Math.Atan2(mDirection.Y, mDirection.X) + MathHelper.PiOver2;

            // Movement
                tempX = mTargetPosition.X - mPosition.X;
                tempY = mTargetPosition.Y - mPosition.Y;
            // Get Slope
                tempDifference = (float)Math.Sqrt((tempX * tempX) + (tempY * tempY));
            // Unitize
                if (tempDifference > mMoveSpeed * Game1.mDeltaTime)
                {
                tempX = (tempX / tempDifference) * mMoveSpeed;
                tempY = (tempY / tempDifference) * mMoveSpeed;
            // Translate
                mPosition.X += tempX * Game1.mDeltaTime;
                mPosition.Y += tempY * Game1.mDeltaTime;
                }
                else
                {
                    mPosition = mTargetPosition;
                }

            // Lerp Governor
                tempX = mTargetPosition.X - mOriginPosition.X;
                tempY = mTargetPosition.Y - mOriginPosition.Y;
                tempDifference = (float)Math.Sqrt((tempX * tempX) + (tempY * tempY));
                // The origin-to-target distance shrinks linearly with rounds fired: for a 1400
                // pixel path, 0 rounds give 1400, 15 give 700 and 29 give about 47.
                mTargetGovernor = tempDifference - tempDifference / mShotLimit * mShots;

            // State
            // Check OutBoundState
            if (mState == State.INBOUND)
            {
                // Axis planes fly right and Allies planes fly left, so each faction checks its own
                // exit edge.
                if (mFaction == Game1.Faction.AXIS && mPosition.X > 1110)
                {
                    mState = State.OUTBOUND;
                }
                else if (mFaction == Game1.Faction.ALLIES && mPosition.X < -10)
                {
                    mState = State.OUTBOUND;
                }
            }

            // The fire timer keeps growing during INBOUND, so the first round fires on the first
            // OUTBOUND frame.
            if (mState == State.OUTBOUND && mShots < mShotLimit && mFireRecycleTimer >= mFireRecycleMax)
            {
                float angle = 0;
                // The aim comes from the fixed spawn-to-target line, not from the plane's current
                // position.
                Vector2 target = Vector2.Normalize(mTargetPosition - mOriginPosition);
                if (target.Y < 0)
                {
                    // Builds an angle measured from straight up, then subtracts a quarter turn so
                    // that cos and sin give the aim; e.g. target (0.6, -0.8) gives atan(0.75) =
                    // 0.644, then -0.927, whose cos and sin are 0.6 and -0.8 again.
                    angle = (float)Math.Atan(target.X / -target.Y);
                }
                else if (target.Y > 0)
                {
                    angle = (float)Math.Atan(target.X / -target.Y) + MathHelper.Pi;
                }
                angle -= MathHelper.PiOver2;

                float directionX = (float)Math.Cos(angle);
                float directionY = (float)Math.Sin(angle);

                SoundManager.PlaySFX("MachineGun02");

                Bullet mBullet = new Bullet();
                mBullet.LoadContent();
                // The two bullets sit 15 pixels to either side of the spawn point, at right angles
                // to the aim.
                mBullet.mPosition = mOriginPosition + GetOffsetFromDirection(angle - MathHelper.PiOver2);
                mBullet.mMoveSpeed = 1000;
                mBullet.mFaction = mFaction;
                mBullet.mDirection = new Vector2(directionX, directionY);
                // Both bullets of a round share its target and governor distance.
                mBullet.mTargetPosition.Y = mTargetPosition.Y;
                mBullet.mTargetPosition.X = mTargetPosition.X; 
                mBullet.mDistanceToTarget = mTargetGovernor;
                Level.mBulletList.Add(mBullet);

                mBullet = new Bullet();
                mBullet.LoadContent();
                mBullet.mPosition = mOriginPosition + GetOffsetFromDirection(angle + MathHelper.PiOver2);
                mBullet.mMoveSpeed = 1000;
                mBullet.mFaction = mFaction;
                mBullet.mDirection = new Vector2(directionX, directionY);
                mBullet.mTargetPosition.Y = mTargetPosition.Y;
                mBullet.mTargetPosition.X = mTargetPosition.X;
                mBullet.mDistanceToTarget = mTargetGovernor;
                Level.mBulletList.Add(mBullet);

                ++mShots;
                mFireRecycleTimer = 0;
            }

            // Change High State
            if (mShots >= mShotLimit)
            {
                // Reaching the limit ends the pass whether or not the plane has reached its
                // target.
                mHasFired = true;
                mState = State.DONE;
                mIsToBeDestroyed = true;
            }

            // The timer is advanced after the firing check, so it counts up from zero toward the
            // next round.
            mFireRecycleTimer += Game1.mDeltaTime;

            mFighterSprite.Update(gameTime);
        }

        public Vector2 GetOffsetFromDirection(float rotation)
        {
            // Returns a point 15 pixels from the origin in the given direction, in radians.
            return new Vector2(((float)Math.Cos(rotation) * 15), ((float)Math.Sin(rotation) * 15));
        }

        public void Draw(GameTime gameTime)
        {
            mFighterSprite.Depth = 0.01f;
            mFighterSprite.Draw(mPosition);
        }
    }
}

/*
 * A ground vehicle enemy of a given faction, plus the axis-aligned BoundingBox used by these
 * entities. A jeep spawns off one side of the screen: ALLIES on the right moving left, AXIS on the
 * left moving right with a flipped sprite. It also drifts up or down at a random speed. Once
 * visible, it fires a five-bullet spread at the player each time its frame counter reaches the
 * shot delay. In DEATH it plays an explosion and flags itself for removal when the animation ends.
 * Leaving the screen after being on it also flags it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace Crossfire
{ 
    class Jeep
    {
        public Game1.Faction mFaction;
        public State mState;
        public Type mType;

        /// <summary>
        /// These are static, so they are shared by all jeeps and overwritten by each LoadContent
        /// call.
        /// </summary>
        public static float WIDTH, HEIGHT;

        public float mMoveSpeed = 200;
        public float mMoveVerticalSpeed = 0;
        /// <summary>
        /// This counts Update calls, not seconds. Each MOVE frame adds 2 to it: one from the
        /// horizontal branch and one from the vertical branch.
        /// </summary>
        public float mShootDelayTimer = 0;
        /// <summary>
        /// It starts at 0, so the first check after the jeep becomes visible fires at once. After
        /// each shotgun volley it is 200, which is 100 frames at 2 per frame, or about 1.7 s at 60
        /// fps.
        /// </summary>
        public float mShootDelayDuration = 0;

        public Sprite mJeepSprite;
        public Sprite mShootSprite;
        public Sprite mDeathSprite;
        public BoundingBox mBoundingBox;
        public Vector2 mPosition, mGunPosition;

        public float mStartShootingDistance;

        public bool mIsMovingLeft, mIsMovingUp;
        public bool mIsInTheScreen = false;
        public bool mIsToBeDestroyed = false;
        public bool mHasBeenSlowedDown = false;
        public bool mHasHitPlayer = false;

        public enum State
        {
            MOVE,
            DEATH,
        }

        public enum Type
        {
            SHOTGUN, HANDGUN, MACHINEGUN,
        }

        public void LoadContent(Game1.Faction faction)
        {
            mFaction = faction;
            // Every jeep is given the SHOTGUN type. That is the only type with firing code in
            // Update.
            mType = Type.SHOTGUN;

            if (mFaction == Game1.Faction.ALLIES)
            {
                mJeepSprite = new Sprite();
                mJeepSprite.Load("Enemies\\truck", 5, 5);
                mJeepSprite.SetBottomCenteredOrigin();

                mShootSprite = new Sprite();
                mShootSprite.Load("Enemies\\truck", 5, 3, false);
                mShootSprite.SetBottomCenteredOrigin();

                mDeathSprite = new Sprite();
                mDeathSprite.Load("Projectile\\explosion_ss", 13, 5, 3, 13, false);
                mDeathSprite.SetBottomCenteredOrigin();
            }
            else if (mFaction == Game1.Faction.AXIS)
            {
                mJeepSprite = new Sprite();
                mJeepSprite.Load("Enemies\\truck", 5, 5);
                mJeepSprite.SetBottomCenteredOrigin();

                mShootSprite = new Sprite();
                mShootSprite.Load("Enemies\\truck", 5, 5, false);
                mShootSprite.SetBottomCenteredOrigin();

                mDeathSprite = new Sprite();
                mDeathSprite.Load("Projectile\\explosion_ss", 13, 5, 3, 13, false);
                mDeathSprite.SetBottomCenteredOrigin();
            }

            // Spawn must run after the sprites exist, because the AXIS branch flips mJeepSprite.
            // The faction must already be set, because Spawn branches on it.
            Spawn();

            WIDTH = mJeepSprite.Width;
            HEIGHT = mJeepSprite.Height;
            // The box takes the jeep sprite's size. Update recentres it each frame.
            mBoundingBox = new BoundingBox(mJeepSprite.Width, mJeepSprite.Height);
        }

        public void Update(GameTime gameTime)
        {
            // The gun point is half the sprite height above mPosition. Bullets start there, and
            // the aim direction is measured from it.
            mGunPosition.Y = mPosition.Y - mJeepSprite.Height/2;
            mGunPosition.X = mPosition.X;
            // The box centre sits 15 px plus half the sprite height above mPosition. Both the gun
            // point and the box use the position from before this frame's movement, so they trail
            // the sprite by one frame's step.
            mBoundingBox.Teleport(mPosition + new Vector2(0, -15 - mJeepSprite.Height / 2));

            if (mState == State.MOVE)
            {
                if (mIsMovingLeft)
                {
                    // Both horizontal branches and both vertical branches bump mShootDelayTimer,
                    // so it always gains exactly 2 per MOVE frame.
                    mPosition.X -= mMoveSpeed * Game1.mDeltaTime;
                    mStartShootingDistance -= mMoveSpeed * Game1.mDeltaTime;
                    mShootDelayTimer++;
                }
                else
                {
                    mPosition.X += mMoveSpeed * Game1.mDeltaTime;
                    mStartShootingDistance -= mMoveSpeed * Game1.mDeltaTime;
                    mShootDelayTimer++;
                }

                if (mIsMovingUp)
                {
                    // Vertical speed is set once in Spawn, so the jeep keeps moving up or down at
                    // that rate until it leaves the screen.
                    mPosition.Y -= mMoveVerticalSpeed * Game1.mDeltaTime;
                    mStartShootingDistance -= mMoveVerticalSpeed * Game1.mDeltaTime;
                    mShootDelayTimer++;
                }
                else
                {
                    mPosition.Y += mMoveVerticalSpeed * Game1.mDeltaTime;
                    mStartShootingDistance -= mMoveVerticalSpeed * Game1.mDeltaTime;
                    mShootDelayTimer++;
                }

                mJeepSprite.Update(gameTime);

                // mIsInTheScreen is only updated at the end of Update. The first shot can
                // therefore come no earlier than the frame after the jeep becomes visible.
                if (mIsInTheScreen && mShootDelayTimer >= mShootDelayDuration)
                {
                    mState = State.MOVE;
                    mShootSprite.Reset();

                    if (mType == Type.SHOTGUN)
                    {
                        mShootDelayDuration = 200;

                        float angle = 0;

                        // This is the unit vector from the gun point to the player. The spread is
                        // built around it.
                        Vector2 direction = Vector2.Normalize(Level.mPlayer.mPosition - mGunPosition);

                        // Screen Y grows downward, so atan(x / -y) gives the angle from straight
                        // up, with clockwise positive. For example, (0, -1) gives 0.
                        if (direction.Y < 0)
                        {
                            angle = (float)Math.Atan(direction.X / (-direction.Y));
                        }
                        else if (direction.Y > 0)
                        {
                            // When the player is below the gun, atan alone would point the
                            // opposite way, so π is added. For example, (0.6, 0.8) gives
                            // atan(-0.75) + π ≈ 2.498.
                            angle = (float)Math.Atan(direction.X / (-direction.Y)) + (float)Math.PI;
                        }

                        // Subtracting π/2 turns the up-based angle into one measured from +X, so
                        // (cos, sin) points back along the original direction. For (0, -1), 0
                        // becomes -π/2, which gives (0, -1). For (0.6, 0.8), 2.498 becomes 0.927,
                        // which gives about (0.6, 0.8).
                        angle = angle - (float)Math.PI / 2;

                        // These are five headings at -0.6, -0.3, 0, +0.3 and +0.6 rad from the
                        // aim, about ±17° and ±34°. The sine values below pair with them by name.
                        float cos00 = (float)Math.Cos(angle - 0.6f);
                        float cos01 = (float)Math.Cos(angle - 0.3f);
                        float cos1 = (float)Math.Cos(angle);
                        float cos20 = (float)Math.Cos(angle + 0.3f);
                        float cos21 = (float)Math.Cos(angle + 0.6f);

                        float sin00 = (float)Math.Sin(angle - 0.6f);
                        float sin01 = (float)Math.Sin(angle - 0.3f);
                        float sin1 = (float)Math.Sin(angle);
                        float sin20 = (float)Math.Sin(angle + 0.3f);
                        float sin21 = (float)Math.Sin(angle + 0.6f);

                        SoundManager.PlaySFX("Shotgun");

                        // Each of the five bullets gets its content loaded, starts at the gun
                        // point, moves at 200, takes one of the unit headings and carries the
                        // jeep's faction. It is then added to Level.mBulletList, whose owner
                        // updates it.
                        Bullet bullet = new Bullet();
                        bullet.LoadContent();
                        bullet.mPosition = mGunPosition;
                        bullet.mMoveSpeed = 200;
                        bullet.mDirection = new Vector2(cos01, sin01);
                        bullet.mFaction = mFaction;
                        Level.mBulletList.Add(bullet);

                        bullet = new Bullet();
                        bullet.LoadContent();
                        bullet.mPosition = mGunPosition;
                        bullet.mMoveSpeed = 200;
                        bullet.mDirection = new Vector2(cos1, sin1);
                        bullet.mFaction = mFaction;
                        Level.mBulletList.Add(bullet);

                        bullet = new Bullet();
                        bullet.LoadContent();
                        bullet.mPosition = mGunPosition;
                        bullet.mMoveSpeed = 200;
                        bullet.mDirection = new Vector2(cos20, sin20);
                        bullet.mFaction = mFaction;
                        Level.mBulletList.Add(bullet);

                        bullet = new Bullet();
                        bullet.LoadContent();
                        bullet.mPosition = mGunPosition;
                        bullet.mMoveSpeed = 200;
                        bullet.mDirection = new Vector2(cos00, sin00);
                        bullet.mFaction = mFaction;
                        Level.mBulletList.Add(bullet);

                        bullet = new Bullet();
                        bullet.LoadContent();
                        bullet.mPosition = mGunPosition;
                        bullet.mMoveSpeed = 200;
                        bullet.mDirection = new Vector2(cos21, sin21);
                        bullet.mFaction = mFaction;
                        Level.mBulletList.Add(bullet);
                    }
                    // The timer resets after every volley check that passes, whatever the type.
                    // The next shot needs another mShootDelayDuration counts.
                    mShootDelayTimer = 0;
                }
            }
            else if (mState == State.DEATH)
            {
                // A dying jeep does not move. Only its box is still recentred at the top of
                // Update.
                mDeathSprite.Update(gameTime);

                if (mDeathSprite.IsFinishedPlaying)
                {
                    mIsToBeDestroyed = true;
                }
            }
            
            // Becoming visible is recorded once. Leaving afterwards flags the jeep for removal,
            // and one that never enters is not flagged here.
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
            if (mState == State.MOVE)
            {
                // Depth falls as the jeep moves down the screen. With H as Game1.SCREEN_HEIGHT, Y
                // = H/2 gives 0.5 and Y = H gives 0, so jeeps lower on screen get smaller depths.
                mJeepSprite.Depth = 1 - mPosition.Y / Game1.SCREEN_HEIGHT;
                mJeepSprite.Draw(mPosition);
            }
            else if (mState == State.DEATH)
            {
                mDeathSprite.Depth = 1 - mPosition.Y/Game1.SCREEN_HEIGHT;
                mDeathSprite.Draw(mPosition);
            }
        }

        public void Spawn()
        {
            mState = State.MOVE;

            if (mFaction == Game1.Faction.ALLIES)
            {
                // Random.Next excludes its upper bound, so X is 1200–1399 and Y is 100–619. The
                // jeep then moves left.
                mPosition = new Vector2(Game1.mRandom.Next(1200, 1400), Game1.mRandom.Next(100, 620));
                mIsMovingLeft = true;
            }
            else if (mFaction == Game1.Faction.AXIS)
            {
                // Only the driving sprite is flipped. The death sprite keeps its default facing.
                mJeepSprite.SpriteEffects = SpriteEffects.FlipHorizontally;
                // X is -300 to -101, left of the origin. The jeep then moves right.
                mPosition = new Vector2(Game1.mRandom.Next(-300, -100), Game1.mRandom.Next(100, 620));
                mIsMovingLeft = false;
            }

            // Jeeps starting at or below Y 360 move up and the rest move down, each at 60–179
            // px/s. Both branches draw the speed the same way.
            if (mPosition.Y >= 360)
            {
                mIsMovingUp = true;
                mMoveVerticalSpeed = Game1.mRandom.Next(60, 180);
            }
            else
            {
                mIsMovingUp = false;
                mMoveVerticalSpeed = Game1.mRandom.Next(60, 180);
            }


        }
    }

    /// <summary>
    /// An axis-aligned box stored as min and max corners in screen coordinates, where Y grows
    /// downward. Width and height are kept separately and only used by Teleport to rebuild the
    /// corners around a centre.
    /// </summary>
    public class BoundingBox
    {
        protected Vector2 mMin;
        protected Vector2 mMax;

        protected float mWidth;
        protected float mHeight;

        //the minimum world space vertex that makes up the box
        // x : left right
        // y : top bottom
        public Vector2 Min
        {
            get
            {
                return mMin;
            }
            set
            {
                mMin = value;
            }
        }
        //2 properties to access the x and y coordinates of mMin
        //Form: Min.X, Min.Y
        public float MinX
        {
            get
            {
                return mMin.X;
            }
            set
            {
                mMin.X = value;
            }
        }
        public float MinY
        {
            get
            {
                return mMin.Y;
            }
            set
            {
                mMin.Y = value;
            }
        }

        //the miaximum world space vertex that makes up the box
        // x : left right
        // y : top bottom
        public Vector2 Max
        {
            get
            {
                return mMax;
            }
            set
            {
                mMax = value;
            }
        }
        //2 properties to access the x and y coordinates of mMax
        public float MaxX
        {
            get
            {
                return mMax.X;
            }
            set
            {
                mMax.X = value;
            }
        }
        public float MaxY
        {
            get
            {
                return mMax.Y;
            }
            set
            {
                mMax.Y = value;
            }
        }

        /// <summary>
        /// Setting Width or Height does not move the corners. The new size takes effect at the next
        /// Teleport.
        /// </summary>
        public float Width
        {
            get
            {
                return mWidth;
            }
            set
            {
                mWidth = value;
            }
        }

        public float Height
        {
            get
            {
                return mHeight;
            }
            set
            {
                mHeight = value;
            }
        }

        /// <summary>
        /// Width and height must be stored before Teleport, because Teleport reads them to place
        /// the corners.
        /// </summary>
        public BoundingBox(Vector2 position, float mWidth, float mHeight)
        {
            this.mWidth = mWidth;
            this.mHeight = mHeight;
            Teleport(position);
        }

        /// <summary>
        /// This constructor centres the box on the origin until the first Teleport.
        /// </summary>
        public BoundingBox(float mWidth, float mHeight)
        : this(Vector2.Zero, mWidth, mHeight)
        {
        }

        /// <summary>
        /// A 64x44 box teleported to (100, 200) gets min (68, 178) and max (132, 222).
        /// </summary>
        public void Teleport(Vector2 position)
        {
            mMin.X = position.X - mWidth / 2;
            mMin.Y = position.Y - mHeight / 2;
            mMax.X = position.X + mWidth / 2;
            mMax.Y = position.Y + mHeight / 2;
        }

        /// <summary>
        /// Both corners shift by the same amount, so the size is kept. This does not depend on
        /// mWidth or mHeight.
        /// </summary>
        public void Move(Vector2 adjustment)
        {
            mMin += adjustment;
            mMax += adjustment;
        }

        /// <summary>
        /// Returns the shortest vector that, added to left, pushes it out of right. The method
        /// measures the four overlap depths along ±X and ±Y, returns zero if any is negative, and
        /// otherwise keeps the smallest; on a tie the earlier check wins. Example: left from (0, 0)
        /// to (10, 10) and right from (8, 2) to (18, 12) give depths 2, 18, 8 and 12, so the result
        /// is (-2, 0).
        /// </summary>
        public static Vector2 CalculateMinimumTranslationDistance(BoundingBox left, BoundingBox right)
        {
            Vector2 adjust = Vector2.Zero;
            float minDist = 0.0f, newDistance = 0.0f;
            int axis = 0, direction = 0;

            // Only want to check if it is colliding
            //right - left
            minDist = (left.Max.X - right.Min.X);
            /*
            Don't have to calculate anything -- no intersection if less than 0
            */
            if (minDist < 0)
            {
                return Vector2.Zero;
            }
            newDistance = minDist;        axis = 0;        direction = -1;
            //left - right
            minDist = (right.Max.X - left.Min.X);
            /*
            Don't have to calculate anything -- no intersection if less than 0
            */
            if (minDist < 0)
            {
                return Vector2.Zero;
            }
            if (minDist < newDistance)
            {
                newDistance = minDist;        axis = 0;        direction = 1;
            }
            //top to bottom
            minDist = (left.Max.Y - right.Min.Y);
            /*
            Don't have to calculate anything -- no intersection if less than 0
            */
            if (minDist < 0)
            {
                return Vector2.Zero;
            }
            if (minDist < newDistance)
            {
                newDistance = minDist;        axis = 1;        direction = -1;
            }
            // bottom to top
            minDist = (right.Max.Y - left.Min.Y);
            /*
            Don't have to calculate anything -- no intersection if less than 0
            */
            if (minDist < 0)
            {
                return Vector2.Zero;
            }
            if (minDist < newDistance)
            {
                newDistance = minDist;        axis = 1;        direction = 1;
            }
            //Update vector
            if (axis == 1)
                adjust.Y = direction * newDistance;
            else
                adjust.X = direction * newDistance;
            // Only one component is non-zero. Boxes that merely touch give a depth of 0, so they
            // also return the zero vector.
            return adjust;
        }

        /// <summary>
        /// Intersect(BoundingBox other)
        /// Check if two Bounding Box has intersected/colliding : both X & Y axis
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Intersect(BoundingBox other)
        {
            // Strict comparisons mean boxes that only share an edge do not count as intersecting.
            if (mMin.X < other.mMax.X &&
                mMax.X > other.mMin.X &&
                mMin.Y < other.mMax.Y &&
                mMax.Y > other.mMin.Y)
            {
                return true;
            }
            return false;
        }
    }
}

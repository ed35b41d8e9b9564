using System;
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
    /// Enemy motorcycle that crosses the screen on a wavy path, fires at the player whenever its
    /// vertical motion changes direction, and explodes when killed.
    /// </summary>
    class Motorcycle
    {
        public enum State // Enemy's state machine
        {
            DRIVE, SHOOT, DEATH
        }

        public State mState = State.DRIVE; // Set initial enemy's

        public Game1.Faction mFaction; // Set the enemy's army

        public Sprite mMotorcycleSprite; // Set enemy's sprite animation
        public Sprite mShootSprite; // Set enemy's shooting sprite animation
        public Sprite mDeathSprite; // Set enemy's death sprite animation
        /// <summary>
        /// Static, so every motorcycle shares the values taken from whichever instance last ran
        /// LoadContent.
        /// </summary>
        public static float WIDTH, HEIGHT; // Set the entire sprite sheet's Width & Height

        public BoundingBox mBoundingBox; // Set bounding box

        public Vector2 mPosition; // Set initial position
        public Vector2 mGunPosition; // Set to the enemy's gun position to shoot and face the player

        public float mMoveSpeed = 250; // Set movement speed
        public float mMoveVerticalSpeed = 0; // Set movement speed

        public bool mIsDrivingLeft; // Check if the enemy is driving left
        public bool mIsDrivingUp; // Check if the enemy is driving up

        public float mBulletMoveSpeed = 200;

        public bool mIsInTheScreen = false; // Check if the enemy is in the screen or not
        public bool mIsToBeDestroyed = false; // Check if the enemy is to be destroyed or not

        public bool mHasBeenSlowedDown = false; // Check if the enemy has been slowed down or not

        public bool mHasShotOnce = false; // Check if the enemy has shot once or not

        public bool mHasHitPlayer = false; // Check if the enemy has hit the player or not

        /// <summary>
        /// Cleared once the death state starts, which freezes movement, bounding box and gun
        /// position where the enemy died.
        /// </summary>
        private bool mDriveIn = true; // Check if the enemy is driving in the level
        /// <summary>
        /// Grows by 0.05 to 0.1 radians each frame, so one full sine period takes about 63 to 126
        /// frames.
        /// </summary>
        public double angleFluctuate = 0; // For the enemies to drive in an arc.
        /// <summary>
        /// Y before this frame's sine step, compared afterwards to tell whether the bike moved up
        /// or down.
        /// </summary>
        public float mTempPositionY = 0;

        /// <summary>
        /// Call before Update or Draw; for a faction other than ALLIES or AXIS no sprite is created
        /// and reading Width below fails.
        /// </summary>
        public void LoadContent(Game1.Faction faction) // Load enemy's resource
        {
            mFaction = faction;

            if (mFaction == Game1.Faction.ALLIES) // Check if the enemy is allies
            {
                mMotorcycleSprite = new Sprite();
                mMotorcycleSprite.Load("Enemies\\bike_sprite", 10, 5, 2, 10, true); // Load enemy's sprite animation
                mMotorcycleSprite.SetBottomCenteredOrigin();
                mMotorcycleSprite.SpriteEffects = SpriteEffects.FlipHorizontally;

                mShootSprite = new Sprite();
                mShootSprite.Load("Enemies\\Soldier\\soldier_allies_shoot", 5, 3, false); // Load enemy's shooting sprite animation
                mShootSprite.SetBottomCenteredOrigin();

                mDeathSprite = new Sprite();
                mDeathSprite.Load("Projectile\\explosion_ss", 13, 5, 3, 13, false); // Load enemy's death sprite animation
                mDeathSprite.SetBottomCenteredOrigin();
            }
            else if (mFaction == Game1.Faction.AXIS) // Else it's axis
            {
                mMotorcycleSprite = new Sprite();
                mMotorcycleSprite.Load("Enemies\\bike2_sprite", 10, 5, 2, 10, true);  // Load enemy's sprite animation
                mMotorcycleSprite.SetBottomCenteredOrigin();

                mShootSprite = new Sprite();
                mShootSprite.Load("Enemies\\Soldier\\soldier_allies_shoot", 5, 3, false); // Load enemy's shooting sprite animation
                mShootSprite.SetBottomCenteredOrigin();

                mDeathSprite = new Sprite();
                mDeathSprite.Load("Projectile\\explosion_ss", 13, 5, 3, 13, false);  // Load enemy's death sprite animation
                mDeathSprite.SetBottomCenteredOrigin();
            }

            WIDTH = mMotorcycleSprite.Width;
            HEIGHT = mMotorcycleSprite.Height;

            // Spawn needs mFaction already set, since it picks the start side from it.
            Spawn(); // Spawn enemy

            mBoundingBox = new BoundingBox(mMotorcycleSprite.Width, mMotorcycleSprite.Height); // Set enemy's bounding box
        }

        public void Update(GameTime gameTime)
        {
            if (mDriveIn && mState != State.DEATH)
            {
                // The box sits above the bottom-centred origin: a sprite 60 high gives a box
                // centre 45 pixels above mPosition.
                mBoundingBox.Teleport(mPosition + 
                    new Vector2(0,
                        -15 - mMotorcycleSprite.Height / 2)); // Track bounding box positions forever
                if (mFaction == Game1.Faction.ALLIES)
                {
                    // The gun goes ahead of the bike in its travel direction, to the left for the
                    // leftward ALLIES and to the right for AXIS.
                    mGunPosition.X = mPosition.X - (WIDTH / 2) - 20;
                    mGunPosition.Y = mPosition.Y - (mMotorcycleSprite.Height / 2 + 10);
                }
                else
                {
                    mGunPosition.X = mPosition.X + (WIDTH / 2) + 20;
                    mGunPosition.Y = mPosition.Y - (mMotorcycleSprite.Height / 2 + 10);
                }

                // The random step keeps bikes spawned together from weaving in step.
                angleFluctuate += Game1.mRandom.NextDouble() * 0.05 + 0.05;

                if(mIsDrivingLeft)
                {
                    mPosition.X -= mMoveSpeed * Game1.mDeltaTime; // Move enemy to the left
                }
                else
                {
                    mPosition.X += mMoveSpeed * Game1.mDeltaTime; // Move enemy to the right
                }

                if(mIsDrivingUp)
                {
                    mTempPositionY = mPosition.Y;
                    mPosition.Y -= (float)Math.Sin(angleFluctuate) * mMoveVerticalSpeed * Game1.mDeltaTime; // Move enemy up

                    // mHasShotOnce records the last vertical direction, so SHOOT fires once each
                    // time the sine changes sign, not every frame.
                    if(mPosition.Y < mTempPositionY && !mHasShotOnce)
                    {
                        mState = State.SHOOT; // Get in shooting state
                        mHasShotOnce = true;
                    }
                    else if(mPosition.Y > mTempPositionY && mHasShotOnce)
                    {
                        mState = State.SHOOT; // Get in shooting state
                        mHasShotOnce = false;
                    }

                    // An extra fifth of the scroll speed drifts the bike further the way it was
                    // set to drive.
                    mPosition.Y -= Level.mScrollingSpeed * Game1.mDeltaTime * 0.2f;
                }
                else
                {
                    mTempPositionY = mPosition.Y;
                    mPosition.Y += (float)Math.Sin(angleFluctuate) * mMoveVerticalSpeed * Game1.mDeltaTime; // Move enemy down

                    if (mPosition.Y > mTempPositionY && !mHasShotOnce)
                    {
                        mState = State.SHOOT; // Get in shooting state
                        mHasShotOnce = true;
                    }
                    else if (mPosition.Y < mTempPositionY && mHasShotOnce)
                    {
                        mState = State.SHOOT; // Get in shooting state
                        mHasShotOnce = false;
                    }

                    mPosition.Y += Level.mScrollingSpeed * Game1.mDeltaTime * 0.2f;
                }

                mMotorcycleSprite.Update(gameTime); // Update enemy's sprite animation
            }

            // SHOOT lasts one Update only: it goes straight back to DRIVE, so Draw shows the
            // shooting sprite only if it is set elsewhere between Update and Draw.
            if (mState == State.SHOOT)
            {
                mState = State.DRIVE;
                mShootSprite.Reset(); // Reset the shooting sprite animation to the first frame

                float angle = 0;

                Vector2 directionOfEnemy = Vector2.Normalize(Level.mPlayer.mPosition - mGunPosition); // Position of the player subtracted by the enemy's position

                // Gives the direction's angle measured from straight up; the added PI covers the
                // lower half where Atan alone would point the wrong way.
                if (directionOfEnemy.Y < 0)
                    angle = (float)Math.Atan((double)directionOfEnemy.X / -directionOfEnemy.Y);
                else if (directionOfEnemy.Y > 0)
                    angle = (float)Math.Atan((double)directionOfEnemy.X / -directionOfEnemy.Y) + (float)Math.PI;

                // Subtracting PI/2 turns that into a standard angle from the positive X axis, so
                // Cos and Sin below give the unit direction again.
                angle -= (float)Math.PI / 2;

                float x = (float)Math.Cos(angle);
                float y = (float)Math.Sin(angle);

                SoundManager.PlaySFX("Handgun");

                Bullet bullet = new Bullet(); // Shoot a bullet

                bullet.LoadContent();
                // Vector2 is a struct, so the bullet gets its own copy of the gun position.
                bullet.mPosition = mGunPosition;
                bullet.mMoveSpeed = mBulletMoveSpeed;
                bullet.mDirection = new Vector2(x, y);

                Level.mBulletList.Add(bullet); // Put the bullet to the bullet list
            }
            else if (mState == State.DEATH)
            {
                mDeathSprite.Update(gameTime); // Update death sprite animation

                mDriveIn = false;

                if(mDeathSprite.IsFinishedPlaying)
                {
                    mIsToBeDestroyed = true; // Set this to be destroyed
                }
            }

            // An enemy starts off-screen, so it is only culled after it has been seen and then
            // leaves; one that never enters is never marked here.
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
            if (mState == State.DRIVE)
            {
                // Lower bikes get a smaller depth: Y 0 gives 1 and Y 720 gives 0, assuming a
                // 720-pixel-high view.
                mMotorcycleSprite.Depth = 1 - (mPosition.Y / Game1.SCREEN_HEIGHT);
                mMotorcycleSprite.Draw(mPosition); // Draw driving animation
            }
            else if (mState == State.SHOOT)
            {
                mShootSprite.Depth = 1 - (mPosition.Y / Game1.SCREEN_HEIGHT);
                mShootSprite.Draw(mPosition); // Draw shooting animation
            }
            else if (mState == State.DEATH)
            {
                mDeathSprite.Depth = 1 - (mPosition.Y / Game1.SCREEN_HEIGHT);
                mDeathSprite.Draw(mPosition); // Draw death animation
            }
        }

        /// <summary>
        /// Also resets the state, so it can be reused to respawn an existing bike.
        /// </summary>
        public void Spawn() // Spawn enemy
        {
            mState = State.DRIVE; // Reset to original state

            if (mFaction == Game1.Faction.ALLIES) // Check if the enemy is allies
            {
                // ALLIES always enter at mid-height from the right edge, so they always drive up.
                mPosition = new Vector2(1250, 360);
                mIsDrivingLeft = true;
            }
            else if (mFaction == Game1.Faction.AXIS) // Else it is axis
            {
                // Random.Next excludes the upper bound, so AXIS start Y is 50 to 669.
                mPosition = new Vector2(-150, Game1.mRandom.Next(50, 670));
                mIsDrivingLeft = false;
            }

            // Bikes starting in the lower half weave upward and those in the upper half downward,
            // keeping them towards the middle.
            if(mPosition.Y >= 360)
            {
                mIsDrivingUp = true;
                mMoveVerticalSpeed = Game1.mRandom.Next(200, 250);
            }
            else
            {
                mIsDrivingUp = false;
                mMoveVerticalSpeed = Game1.mRandom.Next(200, 250);
            }
        }
    }
}

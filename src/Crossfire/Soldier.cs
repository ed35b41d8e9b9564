/*
 * Soldier of either faction that enters from one side, runs diagonally toward the middle and fires
 * into Level.mBulletList with one of three randomly chosen weapons. LoadContent must run before
 * Update: it picks the weapon, loads the faction's sprites, calls Spawn and builds the bounding
 * boxes Update repositions. Update is a state machine of sequential ifs, so a state set earlier in
 * a call can be processed later in the same call. mRunInDistance counts movement down to the next
 * SHOOT, and mPreviousState records whether to resume RUN or STOPPED afterwards; Draw picks the
 * current state's sprite and layers it by height.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace Crossfire
{
    class Soldier
    {
        public enum State
        {
            RUN,
            SHOOT,
            FALL,
            DEATH,
            STOPPED
        }

        public enum Type
        {
            SHOTGUN,
            HANDGUN,
            MACHINEGUN
        }

        public Game1.Faction mFaction;

        public Soldier.State mState;

        /// <summary>
        /// Assigned only from mState inside the RUN and STOPPED blocks, so once a weapon finishes
        /// firing the soldier goes back to one of those two states.
        /// </summary>
        public Soldier.State mPreviousState;

        public Soldier.Type mType;

        public Sprite mRunSprite;

        public Sprite mStoppedSprite;

        public Sprite mShootSprite;

        public Sprite mFallSprite;

        public Sprite mDeathSprite;

        public Vector2 mPosition;

        public Vector2 mGunPosition;

        /// <summary>
        /// Horizontal run speed in pixels per second; mMoveVerticalSpeed is set by Spawn, and
        /// mMoveSpeedModifier drops to 0.4 on quicksand during RUN.
        /// </summary>
        public float mMoveSpeed = 180.0f;
        public float mMoveVerticalSpeed = 0.0f;
        public float mMoveSpeedModifier = 1.0f;

        public bool mIsLookingUp;

        public bool mIsInTheScreen = false;

        public bool mIsToBeDestroyed = false;

        /// <summary>
        /// Remaining movement before the next shot; RUN subtracts both the horizontal and vertical
        /// steps, STOPPED only the vertical one, and the weapons reset it after firing (shotgun and
        /// machine gun to 1000, handgun to 150).
        /// </summary>
        public float mRunInDistance;

        public bool mIsRunningLeft;
        public bool mIsRunningUp;

        public bool mHasBeenSlowedDown = false;

        public bool mIsCaughtInBarbedWire = false;
        public bool mIsOnQuickSand = false;

        public float mTimer = 0.0f;
        public float mTimerLimit = 1.0f;

        public float mShootTimer = 0.0f;
        public float mShootDuration = 0.1f;

        public float mShootCurrentAngle = 0.0f;
        /// <summary>
        /// Machine-gun sweep step in degrees between consecutive bullets.
        /// </summary>
        public float mShootAngleIncrement = 10.0f;
        public int mShootCount = 0;

        /// <summary>
        /// Degree bounds whose difference sets how many sweep steps the machine gun fires; only
        /// mShootMaxAngle also offsets the start angle.
        /// </summary>
        public int mShootMinAngle = 60;
        public int mShootMaxAngle = 120;

        public BoundingBox mBoundingBox;
        /// <summary>
        /// Extra boxes above and below the main one, all repositioned at the end of Update relative
        /// to the soldier's feet.
        /// </summary>
        public BoundingBox mBoundingBoxTop;
        public BoundingBox mBoundingBoxBottom;

        public void LoadContent(Game1.Faction faction)
        {
            mFaction = faction;

            // type
            int random = Game1.mRandom.Next() % 3;
            if (random == 0)
            {
                mType = Soldier.Type.SHOTGUN;
            }
            else if (random == 1)
            {
                mType = Soldier.Type.HANDGUN;
            }
            else if (random == 2)
            {
                mType = Soldier.Type.MACHINEGUN;
            }




            // Both factions load the same sheets; AXIS soldiers differ only by the horizontal flip
            // on their run, stopped and shoot sprites.
            if (mFaction == Game1.Faction.ALLIES)
            {
                mRunSprite = new Sprite();
                mRunSprite.Load("Enemies\\Soldier\\soldier 2", 5, 10, true);
                mRunSprite.SetBottomCenteredOrigin();
                mRunSprite.Scale = new Vector2(1.1f, 1.1f);

                mStoppedSprite = new Sprite();
                mStoppedSprite.Load("Enemies\\Soldier\\soldier 2", 5, 0);
                mStoppedSprite.SetBottomCenteredOrigin();
                mStoppedSprite.Scale = new Vector2(1.1f, 1.1f);

                mShootSprite = new Sprite();
                mShootSprite.Load("Enemies\\Soldier\\soldier 2", 5, 10, false);
                mShootSprite.SetBottomCenteredOrigin();
                mShootSprite.Scale = new Vector2(1.1f, 1.1f);

                // The fall sprite keeps its default scale, unlike the run, stopped and shoot
                // sprites.
                mFallSprite = new Sprite();
                mFallSprite.Load("Enemies\\Soldier\\soldier 2", 5, 0);
                mFallSprite.SetBottomCenteredOrigin();

                mDeathSprite = new Sprite();
                mDeathSprite.Load("Player\\alan_dying", 13, 3, 5, 24, false);
                mDeathSprite.SetBottomCenteredOrigin();
                mDeathSprite.Scale = new Vector2(0.5f, 0.5f);
            }
            else if (mFaction == Game1.Faction.AXIS)
            {
                mRunSprite = new Sprite();
                mRunSprite.Load("Enemies\\Soldier\\soldier 2", 5, 10, true);

                mRunSprite.SetBottomCenteredOrigin();
                mRunSprite.Scale = new Vector2(1.1f, 1.1f);

                mStoppedSprite = new Sprite();
                mStoppedSprite.Load("Enemies\\Soldier\\soldier 2", 5, 0);
                mStoppedSprite.SetBottomCenteredOrigin();
                mStoppedSprite.Scale = new Vector2(1.1f, 1.1f);

                mShootSprite = new Sprite();
                mShootSprite.Load("Enemies\\Soldier\\soldier 2", 5, 10, false);
                mShootSprite.SetBottomCenteredOrigin();
                mShootSprite.Scale = new Vector2(1.1f, 1.1f);

                mFallSprite = new Sprite();
                mFallSprite.Load("Enemies\\Soldier\\soldier 2", 5, 0);
                mFallSprite.SetBottomCenteredOrigin();

                mDeathSprite = new Sprite();
                mDeathSprite.Load("Player\\alan_dying", 13, 3, 5, 24, false);
                mDeathSprite.SetBottomCenteredOrigin();
                mDeathSprite.Scale = new Vector2(0.5f, 0.5f);

                mStoppedSprite.SpriteEffects = SpriteEffects.FlipHorizontally;
                mRunSprite.SpriteEffects = SpriteEffects.FlipHorizontally;
                mShootSprite.SpriteEffects = SpriteEffects.FlipHorizontally;
            }
            // Spawn sets the starting state, position, directions and run-in distance; the boxes
            // created after it are the ones Update repositions each frame.
            Spawn();


            // The main box is the run sprite shrunk by 15 pixels on each axis.
            mBoundingBox = new BoundingBox(mRunSprite.Width - 15, mRunSprite.Height - 15);
            mBoundingBoxTop = new BoundingBox(25f, 55f);
            mBoundingBoxBottom = new BoundingBox(22f, 15f);

        }
        public void Update(GameTime gameTime)
        {
            if (mFaction == Game1.Faction.ALLIES)
            {
                // The gun sits half a sprite width toward the running side and half a height above
                // the feet, since the origin is bottom-centred; e.g. a 60×80 ALLIES sprite at
                // (500,400) fires from (470,360).
                mGunPosition.X = mPosition.X - mRunSprite.Width / 2;
                mGunPosition.Y = mPosition.Y - mRunSprite.Height / 2;
            }
            else
            {
                mGunPosition.X = mPosition.X + mRunSprite.Width / 2;
                mGunPosition.Y = mPosition.Y - mRunSprite.Height / 2;
            }

            if (mState == State.RUN)
            {
                // Quicksand slows only RUN movement to 40%; the handgun's walk while shooting does
                // not use this factor.
                if (mIsOnQuickSand == true)
                {
                    mMoveSpeedModifier = 0.4f;
                }
                else
                {
                    mMoveSpeedModifier = 1.0f;
                }
                if (mIsRunningLeft == true)
                {
                    // Both axes count against mRunInDistance, so the budget is spent by |dx| +
                    // |dy|; e.g. 180 and 100 px/s over 0.02 s move 3.6 and 2 pixels and subtract
                    // 5.6.
                    mPosition.X -= mMoveSpeed * mMoveSpeedModifier * Game1.mDeltaTime;
                    mRunInDistance -= mMoveSpeed * mMoveSpeedModifier * Game1.mDeltaTime;
                }
                else
                {
                    mPosition.X += mMoveSpeed * mMoveSpeedModifier * Game1.mDeltaTime;
                    mRunInDistance -= mMoveSpeed * mMoveSpeedModifier * Game1.mDeltaTime;
                }
                if (mIsRunningUp == true)
                {
                    mPosition.Y -= mMoveVerticalSpeed * mMoveSpeedModifier * Game1.mDeltaTime;
                    mRunInDistance -= mMoveVerticalSpeed * mMoveSpeedModifier * Game1.mDeltaTime;
                }
                else
                {
                    mPosition.Y += mMoveVerticalSpeed * mMoveSpeedModifier * Game1.mDeltaTime;
                    mRunInDistance -= mMoveVerticalSpeed * mMoveSpeedModifier * Game1.mDeltaTime;
                }

                // Remembering RUN tells the weapon branch which state to resume after firing.
                if (mRunInDistance < 0)
                {
                    mPreviousState = mState;
                    mState = State.SHOOT;

                }
                mRunSprite.Update(gameTime);

            }
            // STOPPED soldiers drift with the level scroll and spend the budget by their vertical
            // speed alone; the run animation advances although Draw shows the stopped sprite.
            if (mState == State.STOPPED)
            {
                mRunInDistance -= mMoveVerticalSpeed * Game1.mDeltaTime;

                mPosition.Y -= Level.mScrollingSpeed * Game1.mDeltaTime;
                if (mRunInDistance < 0)
                {
                    mPreviousState = mState;
                    mState = State.SHOOT;

                }
                mRunSprite.Update(gameTime);

            }
            // FALL only scrolls with the level here; its animation is played further down, after
            // the SHOOT block.
            if (mState == State.FALL)
            {

                mPosition.Y -= Level.mScrollingSpeed * Game1.mDeltaTime;
                
            }
            if (mState == State.SHOOT)
            {
                mShootSprite.Update(gameTime);

                float angle = 0.0f;

                Vector2 direction = Vector2.Zero;

                // Aim at the player when they are ahead in the running direction, otherwise in a
                // random forward direction.
                if (CheckPlayerIsInFront() == true)
                {
                    direction = Vector2.Normalize(Level.mPlayer.mPosition - mGunPosition);

                }
                else
                {
                    direction = GetRandomFrontDirection();
                }


                // Same convention as Bullet: angle clockwise from straight up, with π added for
                // downward directions.
                if (direction.Y < 0.0f)
                {
                    angle = (float)Math.Atan(direction.X / -direction.Y);
                }
                else if (direction.Y > 0.0f)
                {
                    angle = (float)Math.Atan(direction.X / -direction.Y) + (float)Math.PI;
                }


                // Shifting by π/2 turns that into an angle from the +X axis so cos and sin rebuild
                // the direction: (1,1)/√2 gives 3π/4, minus π/2 is π/4, i.e. (0.707, 0.707).
                angle -= MathHelper.PiOver2;

                // Shotgun spread: the outer pellets are 0.5 rad (about 28.6°) either side of the
                // aim line.
                float xDirectionLeft = (float)Math.Cos(angle - 0.5);
                float xDirectionRight = (float)Math.Cos(angle + 0.5);

                float xDirectionCenter = (float)Math.Cos(angle);

                float yDirectionLeft = (float)Math.Sin(angle - 0.5);
                float yDirectionRight = (float)Math.Sin(angle + 0.5);

                float yDirectionCenter = (float)Math.Sin(angle);

                if (mType == Type.SHOTGUN)
                {
                    // A soldier caught in barbed wire is carried up by the level scroll while
                    // shooting.
                    if (mIsCaughtInBarbedWire == true)
                    {
                        mPosition.Y -= Level.mScrollingSpeed * Game1.mDeltaTime;
                    }
                    // The shotgun fires only when the shoot animation ends, then returns to the
                    // remembered state and waits another 1000 units of movement.
                    if (mShootSprite.IsFinishedPlaying == true)
                    {
                        if (mPreviousState == State.RUN)
                        {
                            mState = State.RUN;
                        }
                        else if (mPreviousState == State.STOPPED)
                        {
                            mState = State.STOPPED;
                        }

                        mShootSprite.Reset();
                        mRunInDistance = 1000f;

                        SoundManager.PlaySFX("Shotgun");
                        // Each bullet gets its own LoadContent, starts at the gun position and
                        // carries the soldier's faction; all three share the same origin.
                        Bullet bullet = new Bullet();
                        bullet.LoadContent();
                        bullet.mPosition = mGunPosition;
                        bullet.mDirection = new Vector2(xDirectionLeft, yDirectionLeft);
                        bullet.mFaction = mFaction;
                        Level.mBulletList.Add(bullet);

                        bullet = new Bullet();
                        bullet.LoadContent();
                        bullet.mPosition = mGunPosition;
                        bullet.mDirection = new Vector2(xDirectionCenter, yDirectionCenter);
                        bullet.mFaction = mFaction;
                        Level.mBulletList.Add(bullet);

                        bullet = new Bullet();
                        bullet.LoadContent();
                        bullet.mPosition = mGunPosition;
                        bullet.mDirection = new Vector2(xDirectionRight, yDirectionRight);
                        bullet.mFaction = mFaction;
                        Level.mBulletList.Add(bullet);

                    }
                }
                else if (mType == Type.HANDGUN)
                {
                    if (mShootSprite.IsFinishedPlaying == true)
                    {
                        if (mPreviousState == State.RUN)
                        {
                            mState = State.RUN;
                        }
                        else if (mPreviousState == State.STOPPED)
                        {
                            mState = State.STOPPED;
                        }
                        mShootSprite.Reset();
                        // The handgun waits only 150 units, so it fires far more often than the
                        // shotgun.
                        mRunInDistance = 150f;

                        SoundManager.PlaySFX("Handgun");
                        Bullet bullet = new Bullet();
                        bullet.LoadContent();
                        bullet.mPosition = mGunPosition;
                        bullet.mDirection = new Vector2(xDirectionCenter, yDirectionCenter);
                        bullet.mFaction = mFaction;
                        Level.mBulletList.Add(bullet);


                    }
                    // Unlike the other weapons, the handgun keeps walking at full speed while
                    // shooting, with no quicksand factor, and this walk also reduces
                    // mRunInDistance.
                    if (mIsCaughtInBarbedWire == false)
                    {

                        if (mIsRunningLeft == true)
                        {
                            mPosition.X -= mMoveSpeed * Game1.mDeltaTime;
                            mRunInDistance -= mMoveSpeed * Game1.mDeltaTime;
                        }
                        else
                        {
                            mPosition.X += mMoveSpeed * Game1.mDeltaTime;
                            mRunInDistance -= mMoveSpeed * Game1.mDeltaTime;
                        }
                        if (mIsRunningUp == true)
                        {
                            mPosition.Y -= mMoveVerticalSpeed * Game1.mDeltaTime;
                            mRunInDistance -= mMoveVerticalSpeed * Game1.mDeltaTime;
                        }
                        else
                        {
                            mPosition.Y += mMoveVerticalSpeed * Game1.mDeltaTime;
                            mRunInDistance -= mMoveVerticalSpeed * Game1.mDeltaTime;
                        }

                    }
                    else
                    {
                        if (mIsCaughtInBarbedWire == true)
                        {
                            mPosition.Y -= Level.mScrollingSpeed * Game1.mDeltaTime;
                        }

                    }

                    // Second Update of the shoot sprite this frame, the first being at the top of
                    // SHOOT, so the handgun animation advances twice per frame.
                    mShootSprite.Update(gameTime);
                }

                else if (mType == Type.MACHINEGUN)
                {
                    if (mIsCaughtInBarbedWire == true)
                    {
                        mPosition.Y -= Level.mScrollingSpeed * Game1.mDeltaTime;
                    }
                    // The machine gun ignores the aim computed above and the animation end; it
                    // fires one bullet each time more than mShootDuration seconds have built up,
                    // and the timer restarts at 0, so any excess is dropped.
                    mShootTimer += Game1.mDeltaTime;
                    if (mShootTimer > mShootDuration)
                    {
                        // play sound
                        SoundManager.PlaySFX("MachineGun02");

                        float xDirection = 0.0f;
                        float yDirection = 0.0f;
                        if (mIsRunningLeft == true)
                        {
                            // A left-runner's sweep starts at π − 30° = 150° (down-left, since Y
                            // grows downward) and steps 10° per shot up to 210° (up-left).
                            xDirection = (float)Math.Cos(Math.PI - (MathHelper.ToRadians(mShootMaxAngle) - MathHelper.PiOver2) + mShootCount * MathHelper.ToRadians(mShootAngleIncrement));
                            yDirection = (float)Math.Sin(Math.PI - (MathHelper.ToRadians(mShootMaxAngle) - MathHelper.PiOver2) + mShootCount * MathHelper.ToRadians(mShootAngleIncrement));
                        }
                        else
                        {
                            // A right-runner's sweep starts at −30° (up-right) and ends at +30°
                            // (down-right).
                            xDirection = (float)Math.Cos((0) - (MathHelper.ToRadians(mShootMaxAngle) - MathHelper.PiOver2) + mShootCount * MathHelper.ToRadians(mShootAngleIncrement));
                            yDirection = (float)Math.Sin((0) - (MathHelper.ToRadians(mShootMaxAngle) - MathHelper.PiOver2) + mShootCount * MathHelper.ToRadians(mShootAngleIncrement));
                        }


                        Bullet bullet = new Bullet();
                        bullet.LoadContent();
                        bullet.mPosition = mGunPosition;
                        bullet.mDirection = new Vector2(xDirection, yDirection);
                        bullet.mFaction = mFaction;
                        Level.mBulletList.Add(bullet);

                        mShootTimer = 0.0f;
                        mShootCount += 1;

                        // (120 − 60) / 10 = 6, so the burst ends after the shot made at count 6,
                        // i.e. 7 bullets, then resumes the remembered state and waits 1000 units.
                        if (mShootCount > (mShootMaxAngle - mShootMinAngle) / mShootAngleIncrement)
                        {
                            mRunInDistance = 1000f;
                            mShootCount = 0;

                            if (mPreviousState == State.RUN)
                            {
                                mState = State.RUN;
                            }
                            else if (mPreviousState == State.STOPPED)
                            {
                                mState = State.STOPPED;
                            }
                            mShootSprite.Reset();
                        }

                    }
                }

            }
            // Reached after SHOOT in the same call; once the fall animation finishes the soldier
            // always resumes RUN, not the previous state.
            if (mState == State.FALL)
            {
                mFallSprite.Update(gameTime);
                mPosition.Y -= 0.0f;

                if (mFallSprite.IsFinishedPlaying == true)
                {
                    mFallSprite.Reset();
                    mState = State.RUN;
                }


            }
            // DEATH plays the dying animation once and then flags removal; nothing in Update moves
            // the soldier in this state.
            if (mState == State.DEATH)
            {
                mDeathSprite.Update(gameTime);

                if (mDeathSprite.IsFinishedPlaying == true)
                {
                    mIsToBeDestroyed = true;
                }
            }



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
                if (Level.CheckInTheScreen(mPosition) == false)
                {
                    mIsToBeDestroyed = true;
                    mIsInTheScreen = false;

                }
            }

            // Boxes are anchored half a sprite height above the feet: the main box at the body
            // centre, the top box 15 pixels higher, the bottom box 25 pixels lower.
            mBoundingBox.Teleport(mPosition + new Vector2(0f, -mRunSprite.Height / 2));
            mBoundingBoxTop.Teleport(mPosition + new Vector2(0f, -15 - mRunSprite.Height / 2));
            mBoundingBoxBottom.Teleport(mPosition + new Vector2(0f, +25 - mRunSprite.Height / 2));
        }


        public void Draw(GameTime gameTime)
        {

            if (mState == State.RUN)
            {
                // Draw depth falls as Y grows: a soldier at half the screen height gets 0.5, one
                // at the bottom edge 0.
                mRunSprite.Depth = 1.0f - (mPosition.Y / Game1.SCREEN_HEIGHT);
                mRunSprite.Draw(mPosition);

            }
            else if (mState == State.SHOOT)
            {
                mShootSprite.Depth = 1.0f - (mPosition.Y / Game1.SCREEN_HEIGHT);

                mShootSprite.Draw(mPosition);
            }
            else if (mState == State.STOPPED)
            {
                mStoppedSprite.Depth = 1.0f - (mPosition.Y / Game1.SCREEN_HEIGHT);

                mStoppedSprite.Draw(mPosition);

            }
            else if (mState == State.FALL)
            {
                mFallSprite.Depth = 1.0f - (mPosition.Y / Game1.SCREEN_HEIGHT);

                mFallSprite.Draw(mPosition);
            }
            else if (mState == State.DEATH)
            {
                mDeathSprite.Depth = 1.0f - (mPosition.Y / Game1.SCREEN_HEIGHT);

                mDeathSprite.Draw(mPosition);
            }
        }

        /// <summary>
        /// Forward X is fixed at 0.5773 toward the running side while Y is a random value from 0 up
        /// to 1, pointing up or down by a coin flip; the vector is not normalised because SHOOT
        /// only turns it into an angle.
        /// </summary>
        public Vector2 GetRandomFrontDirection()
        {
            if (mIsRunningLeft == true)
            {
                if (Game1.mRandom.Next() % 2 == 0)
                {
                    return new Vector2(-0.5773f, (float)Game1.mRandom.NextDouble());
                }
                else
                {
                    return new Vector2(-0.5773f, -(float)Game1.mRandom.NextDouble());
                }
            }
            else
            {
                if (Game1.mRandom.Next() % 2 == 0)
                {
                    return new Vector2(0.5773f, (float)Game1.mRandom.NextDouble());
                }
                else
                {
                    return new Vector2(0.5773f, -(float)Game1.mRandom.NextDouble());
                }
            }
        }

        /// <summary>
        /// Compares X only; a player at exactly the soldier's X counts as not in front.
        /// </summary>
        public bool CheckPlayerIsInFront()
        {
            if (mIsRunningLeft == true)
            {
                if (mPosition.X > Level.mPlayer.mPosition.X)
                {
                    return true;
                }
                else
                {

                    return false;
                }
            }
            else
            {
                if (mPosition.X < Level.mPlayer.mPosition.X)
                {
                    return true;
                }
                else
                {

                    return false;
                }
            }
        }

        public void Spawn()
        {
            // Spawn always restarts the soldier in RUN.
            mState = State.RUN;

            if (mFaction == Game1.Faction.ALLIES)
            {
                // ALLIES enter at X 1250 running left, AXIS at X −150 running right; Y is an
                // integer from 100 to 619 because Next's upper bound is exclusive.
                mPosition = new Vector2(1250f, Game1.mRandom.Next(100, 620));
                mIsRunningLeft = true;

            }
            else if (mFaction == Game1.Faction.AXIS)
            {
                mPosition = new Vector2(-150f, Game1.mRandom.Next(100, 620));
                mIsRunningLeft = false;
            }
            // Soldiers with Y ≥ 360 run up and the rest run down; both get a vertical speed of 60
            // to 179 px/s.
            if (mPosition.Y >= 360f)
            {
                mIsRunningUp = true;
                mMoveVerticalSpeed = Game1.mRandom.Next(60, 180);
            }
            else
            {
                mIsRunningUp = false;
                mMoveVerticalSpeed = Game1.mRandom.Next(60, 180);
            }

            // The first shot comes after 200 to 699 units of movement.
            mRunInDistance = Game1.mRandom.Next(200, 700);
        }


    }
}

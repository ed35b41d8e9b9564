/*
 * Runs one play session of a vertically scrolling stage. It owns the static lists of every live
 * bullet, bomb, soldier, vehicle, obstacle, pickup and scenery object, plus the player, and drives
 * them all each frame. Update first applies a one-shot reset when mNewGame is set, then scrolls
 * the two background tiles and updates entities in a fixed order. It then resolves contacts in
 * CheckCollision, spawns new entities, and advances the distance counters that gate spawning and
 * difficulty. Removal is deferred: any code may set mIsToBeDestroyed, and the owning list drops
 * the object the next time its update loop reaches it. LoadContent must run before the first
 * Update, because Update dereferences mPlayer and the sprites created there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace Crossfire
{
    /// <summary>
    /// Per-stage spawn limits and timers are instance fields, while the entity lists, the player,
    /// the scroll speed and the run-distance counters are static, so every Level instance shares
    /// them and they can be reached through the type name without an instance.
    /// </summary>
    class Level
    {
        /// <summary>
        /// Pairs an enemy kind with a distance value; the constructor only copies its two arguments
        /// into the fields.
        /// </summary>
        public struct EnemySpawnPoint
        {
            public EnemySpawnType mType;
            public float mSpawnDistance;

            public EnemySpawnPoint(EnemySpawnType type, float spawnDistance)
            {
                this.mType = type;
                this.mSpawnDistance = spawnDistance;
            }
        }

        /// <summary>
        /// Pairs an obstacle kind with a fixed position; the constructor only copies its two
        /// arguments into the fields.
        /// </summary>
        public struct ObstacleSpawnPoint
        {
            public ObstacleSpawnType mType;
            public Vector2 mSpawnPosition;

            public ObstacleSpawnPoint(ObstacleSpawnType type, Vector2 spawnPosition)
            {
                this.mType = type;
                this.mSpawnPosition = spawnPosition;
            }
        }

        /// <summary>
        /// TOTAL sits last, so its integer value (4) equals the number of real enemy kinds before
        /// it and can serve as a count.
        /// </summary>
        public enum EnemySpawnType
        {
            MOTORCYCLE, JEEP, FIGHTER, BOMBER, TOTAL
        }

        /// <summary>
        /// As with the enemy kinds, TOTAL (4) is the count of the four obstacle kinds listed before
        /// it.
        /// </summary>
        public enum ObstacleSpawnType
        {
            BARBED_WIRE, LAND_MINE, QUICK_SAND, ROCKS, TOTAL
        }

        /// <summary>
        /// Twelve object kinds precede TOTAL, so TOTAL converts to 12.
        /// </summary>
        public enum ObjectType
        {
            PLAYER, SOLDIER, MOTORCYCLE, JEEP, FIGHTER, BOMBER, BARBED_WIRE,
            LAND_MINE, QUICK_SAND, ROCKS, BULLET, BOMB,
            TOTAL
        }

        public int mStageNumber = 1;
        /// <summary>
        /// The initializer reads a const that is declared further down; const values are fixed when
        /// the code is compiled, so declaration order does not matter here.
        /// </summary>
        public float mStageTotalDistance = mStageTotalDistanceLvl01;
        public List<EnemySpawnPoint> mEnemySpawnPointList = new List<EnemySpawnPoint>();
        public List<ObstacleSpawnPoint> mObstacleSpawnPointList = new List<ObstacleSpawnPoint>();
        /// <summary>
        /// Spawning in this file is driven by the mEnableSpawn flags and the run-distance counters,
        /// not by this flag or by the two spawn-point lists above.
        /// </summary>
        public bool mSpawnOK = false;

        /// <summary>
        /// Converts scrolled pixels into distance units. At the default 250 pixels per second, one
        /// second of play adds 250 * 1 * 0.1 = 25 units to every run-distance counter.
        /// </summary>
        public const float mDistanceMultiplier = .1f;

        const float mStageTotalDistanceLvl01 = 5000.0f;
        

        //Jeep Spawning
        public int mMaxJeepCount = 3;
        /// <summary>
        /// The jeep limit starts at 1 and rises by one each time mSpawnIncreaseCounter passes 850,
        /// stopping at mMaxJeepCount. The new-game reset puts it back to 1.
        /// </summary>
        public int mCurrentJeepLimit = 1;
        public bool mEnableSpawnJeep = false;
        /// <summary>
        /// One flag per skill slot, true while that slot holds a collected power-up. DrawHUD and
        /// the full-inventory branch of CheckCollision index slots 0 to 2 directly, so
        /// Player.mMaxNumberOfSkill has to be at least 3.
        /// </summary>
        public static bool[] mSkillSlotArray = new bool[Player.mMaxNumberOfSkill];
        /// <summary>
        /// Parallel to mSkillSlotArray: marks which slot holds a resurrection power-up. When the
        /// inventory is full, CheckCollision shifts these flags down by one slot alongside the held
        /// list.
        /// </summary>
        public static bool[] mSkillIsResurrection = new bool[Player.mMaxNumberOfSkill];

        //Motorcycle Spawning
        public int mMaxMotorcycleCount = 4;
        public int mCurrentMotorcycleLimit = 1;
        /// <summary>
        /// Motorcycles begin with a limit of 1 and grow toward four, the same way the jeep limit
        /// does.
        /// </summary>
        public bool mEnableSpawnMotorcycle = false;

        //Bomber Spawning
        public int mMaxBomberCount = 2;
        public int mCurrentBomberLimit = 1;
        public bool mEnableSpawnBomber = false;
        /// <summary>
        /// While true, the first bomber waits for 1500 units of distance; after that first spawn
        /// the gap between waves drops to 900.
        /// </summary>
        public bool mBomberFirstSpawn = true;

        //Figher Spawning
        public int mMaxFighterCount = 3;
        public int mCurrentFighterLimit = 1;
        public bool mEnableSpawnFighter = false;
        /// <summary>
        /// While true, the first fighter waits for 2000 units of distance; later waves need only
        /// 600.
        /// </summary>
        public bool mFighterFirstSpawn = true;

        //Landmine Spawning
        public int mMaxLandMineCount = 10;
        /// <summary>
        /// Land mines and rocks start with four per wave. Each obstacle limit rises by one every
        /// time mObstacleSpawnIncreaseCounter passes 500, up to its maximum.
        /// </summary>
        public int mCurrentLandMineLimit = 4;
        public bool mEnableSpawnLandMine = false;

        //Barbedwire Sapwning
        public int mMaxBarbedWireCount = 3;
        public int mCurrentBarbedWireLimit = 1;
        public bool mEnableSpawnBarbedWire = false;

        //QuickSand Spawning
        public int mMaxQuickSandCount = 3;
        public int mCurrentQuickSandLimit = 1;
        public bool mEnableSpawnQuickSand = false;

        //Rocks Spawning
        public int mMaxRocksCount = 8;
        public int mCurrentRocksLimit = 4;
        public bool mEnableSpawnRocks = false;

        //ArmorUp Spawning
        public int mMaxArmorUpCount = 1;
        /// <summary>
        /// Update never raises the armor or power-up limits, unlike the enemy and obstacle limits,
        /// so at most one armor pickup and one power-up lie on the field at a time.
        /// </summary>
        public int mCurrentArmorUpLimit = 1;
        public bool mEnableSpawnArmorUp = false;

        //PowerUp Spawning
        public int mMaxPowerUpCount = 1;
        public int mCurrentPowerUpLimit = 1;
        public bool mEnableSpawnPowerUp = false;

        /// <summary>
        /// Both counters grow by the same per-frame distance as mRunDistance and are zeroed when
        /// they pass their thresholds (850 for enemies, 500 for obstacles). Each pass raises every
        /// limit that is still below its maximum by one.
        /// </summary>
        public float mSpawnIncreaseCounter = 0.0f;                      // Spawn increase counter - for enemies
        public float mObstacleSpawnIncreaseCounter = 0.0f;          // Spawn increase counter - for obstacles

        public const float mScrollingSpeedDefault = 250.0f;
        /// <summary>
        /// CheckCollision rewrites this every frame from the player's state: 0 on death, 100 while
        /// falling or in quicksand, 162.5 in barbed wire, otherwise the default. Update sets it to
        /// 500 during a speed-up.
        /// </summary>
        public static float mScrollingSpeed = mScrollingSpeedDefault;

        /// <summary>
        /// UpdateDecoObjects keeps this list at ten objects.
        /// </summary>
        public static List<DecoObject> mDecoObjectList = new List<DecoObject>();        
        
        private Sprite mBackgroundSprite;
        /// <summary>
        /// Two copies of the background are drawn 720 pixels apart and leapfrog each other as they
        /// scroll, so the backdrop never shows a gap.
        /// </summary>
        private Vector2 mBackgroundPos01;
        private Vector2 mBackgroundPos02;

        /// <summary>
        /// When true, CheckCollision leaves mScrollingSpeed unchanged in its default case, so a
        /// speed set elsewhere persists. This file only reads the flag.
        /// </summary>
        public static bool mHasBeenSlowedDown = false;
        public static bool mIsSpeedUp = false;

        public static List<Bullet> mBulletList = new List<Bullet>();                    //this list will store all bullets fired
        public static List<Bomb> mBombList = new List<Bomb>();                       //this list will store all bombs dropped
        public static List<Soldier> mSoldierList = new List<Soldier>();                 //this list will store all enemy soldiers
        public static List<Motorcycle> mMotorcycleList = new List<Motorcycle>();            //this list will store all enemy motorcycles
        public static List<Jeep> mJeepList = new List<Jeep>();                      //this list will store all enemy jeeps
        public static List<Fighter> mFighterList = new List<Fighter>();                 //this list will store all enemy fighters        
        public static List<Bomber> mBomberList = new List<Bomber>();                    //this list will store all enemy bombers
        public static List<BarbedWire> mBarbedWireList = new List<BarbedWire>();           //this list will store all barbed wire objects
        public static List<LandMine> mLandMineList = new List<LandMine>();             //this list will store all landmine objects
        public static List<QuickSand> mQuickSandList = new List<QuickSand>();           //this list will store all quicksand objects
        public static List<Rocks> mRocksList = new List<Rocks>();                   //this list will store all rocks
        public static List<ArmorUp> mArmorUpList = new List<ArmorUp>();                //this list will store all uniforms
        public static List<PowerUp> mPowerUpList = new List<PowerUp>();             //this list will store all Power Up
        /// <summary>
        /// Counts bullets that were flagged for destruction while mWasDodged was still set. A
        /// bullet that hits the player has that flag cleared in CheckCollision, so it is not
        /// counted.
        /// </summary>
        public static int mBulletsDodged = 0;
        /// <summary>
        /// Created in LoadContent and reused across new games; the reset block only restores its
        /// health, state and flags.
        /// </summary>
        public static Player mPlayer;
        private Sprite mPanelSprite;
        private Sprite mAvatarSprite;
        private Sprite mAvatarArmorSprite;
        private Sprite mAvatarNakedSprite;
        /// <summary>
        /// A soldier is added whenever fewer than mMinSoldier are alive. The minimum starts at 2
        /// and SpawnSoldiers raises it toward 7.
        /// </summary>
        private int mMaxSoldier = 7;
        private int mMinSoldier = 2;
        private float mSpawnSoldierDelayTimer = 0.0f;
        private float mSpawnSoldierDelayDuration = 0.5f;

        private float mSpawnPowerUpDelayTimer = 0.0f;
        /// <summary>
        /// The real wait between power-ups is this value plus a random 0 to 4 seconds, drawn again
        /// on every frame.
        /// </summary>
        private float mSpawnPowerUpDelayDuration = 1.0f;

        private float mSpawnArmorUpDelayTimer = 0.0f;
        /// <summary>
        /// The armor pickup waits 15 seconds plus a random 0 to 4 seconds.
        /// </summary>
        private float mSpawnArmorUpDelayDuration = 15.0f;

        /// <summary>
        /// Mirrors mRunDistance every frame; DrawHUD truncates it to a whole number for display.
        /// </summary>
        public static float mScore = 0.0f;
        /// <summary>
        /// Counts seconds after the player's death is confirmed. When it reaches 1, the game-over
        /// flag is raised.
        /// </summary>
        private float mGameOverTimer = 0.0f;

        /// <summary>
        /// Starts true, so the very first Update also performs the full reset.
        /// </summary>
        public static bool mNewGame = true;

        /// <summary>
        /// Every counter advances by the same amount each frame. mRunDistance is the score, and
        /// each per-kind counter is reset to 0 when that kind spawns, so it measures the distance
        /// since the last wave.
        /// </summary>
        public static float mRunDistance = 1.0f;
        public static float mRunDistanceJeep = 1.0f;
        public static float mRunDistanceMotorcycle = 1.0f;
        public static float mRunDistanceFighter = 1.0f;
        public static float mRunDistanceBomber = 1.0f;
        public static float mRunDistanceLandMine = 1.0f;
        public static float mRunDistanceBarbedWire = 1.0f;
        public static float mRunDistanceRocks = 1.0f;
        public static float mRunDistanceQuickSand = 1.0f;

        /// <summary>
        /// Per-session statistics. The new-game reset zeroes them; apart from that, this file only
        /// increments mBulletsDodged.
        /// </summary>
        public static int mInvulnurableUsed = 0;
        public static int mResurrectionUsed = 0;
        public static int mSpeedUpUsed = 0;
        public static int mSlowMotionUsed = 0;
        public static int mBulletsbeGoneUsed = 0;
        public static int mArmorUpGrabbed = 0;
        public static int mTotalJumps = 0;

        /// <summary>
        /// Builds the background, the player and the HUD sprites. It must run before Update or
        /// Draw, both of which use these objects without null checks.
        /// </summary>
        public void LoadContent()
        {
            mBackgroundSprite = new Sprite();
            mBackgroundSprite.Load("Level\\bg", 1, 1);
            mBackgroundSprite.DisableCenteredOrigin();
            // With the centred origin disabled, each background position is the tile's top-left
            // corner, which the 720-pixel leapfrog arithmetic in Update relies on.
            mBackgroundSprite.Depth = 1.0f;

            mBackgroundPos01 = new Vector2(0, 0);
            // The second tile starts directly below the first, so together the pair covers two
            // screen heights.
            mBackgroundPos02 = new Vector2(0, 720);

            mPlayer = new Player();
            mPlayer.LoadContent();

            mPanelSprite = new Sprite();
            mPanelSprite.Load("GUI\\gui_side", 1, 1);
            mPanelSprite.Scale = new Vector2(1.0f, 1.1f);
            mPanelSprite.Position = new Vector2(1165, 395);

            mAvatarSprite = new Sprite();
            mAvatarSprite.Load("GUI\\pvtalan_large", 1, 1);
            // Placement is derived from the portrait's own size, so a differently sized image
            // stays anchored at the same corner of the panel.
            mAvatarSprite.Position = new Vector2(1135 + (mAvatarSprite.Width / 2 ) - 30, 10 + (mAvatarSprite.Height / 2) + 30);

            mAvatarArmorSprite = new Sprite();
            mAvatarArmorSprite.Load("GUI\\pvtalan_uniform", 1, 1);
            // The uniform portrait and the one below it are placed from mAvatarSprite's
            // dimensions, so all three portraits share one position and swap in place.
            // mAvatarSprite must therefore be loaded before them.
            mAvatarArmorSprite.Position = new Vector2(1135 + (mAvatarSprite.Width / 2) - 30, 10 + (mAvatarSprite.Height / 2) + 30);

            mAvatarNakedSprite = new Sprite();
            mAvatarNakedSprite.Load("GUI\\pvtalan_naked man", 1, 1);
            mAvatarNakedSprite.Position = new Vector2(1135 + (mAvatarSprite.Width / 2) - 30, 10 + (mAvatarSprite.Height / 2) + 30);
        }

        /// <summary>
        /// Runs one frame. The order of steps matters: reset, game-over timing, scrolling, player,
        /// bombs, soldiers, bullets and pickups, vehicles and obstacles, collisions, spawning, and
        /// then the distance and difficulty counters.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // One-shot reset for a new session. It restores the player, counters, limits and
            // flags, flags every live entity for destruction, and clears the skill slots.
            if (mNewGame == true)
            {
                Game1.mGameOver = false;
                // The default health is also the cap that armor pickups respect.
                mPlayer.mHealth = Player.mHealthDefault;
                mPlayer.mConfirmDeath = false;
                mPlayer.mDeathSprite.Reset();
                mPlayer.mState = Player.State.RUN;

                mBulletsDodged = 0;
                mRunDistance = 1.0f;
                mRunDistanceJeep = 1.0f;
                mRunDistanceMotorcycle = 1.0f;
                mRunDistanceFighter = 1.0f;
                mRunDistanceBomber = 1.0f;
                mRunDistanceLandMine = 1.0f;
                mRunDistanceBarbedWire = 1.0f;
                mRunDistanceRocks = 1.0f;
                mRunDistanceQuickSand = 1.0f;

                mIsSpeedUp = false;
                mScrollingSpeed = mScrollingSpeedDefault;

                mEnableSpawnArmorUp = false;
                mEnableSpawnBarbedWire = false;
                mEnableSpawnBomber = false;
                mEnableSpawnFighter = false;
                mEnableSpawnJeep = false;
                mEnableSpawnLandMine = false;
                mEnableSpawnMotorcycle = false;
                mEnableSpawnPowerUp = false;
                mEnableSpawnQuickSand = false;
                mEnableSpawnRocks = false;

                mFighterFirstSpawn = true;
                mBomberFirstSpawn = true;

                mCurrentJeepLimit = 1;
                mCurrentMotorcycleLimit = 1;
                mCurrentFighterLimit = 1;
                mCurrentBomberLimit = 1;
                mCurrentLandMineLimit = 4;
                mCurrentBarbedWireLimit = 1;
                mCurrentQuickSandLimit = 1;
                mCurrentRocksLimit = 4;
                mSpawnIncreaseCounter = 0.0f;
                mObstacleSpawnIncreaseCounter = 0.0f;
                mMinSoldier = 2;

                mPlayer.mDrawSuperSpeed = false;

                mInvulnurableUsed = 0;
                mResurrectionUsed = 0;
                mSpeedUpUsed = 0;
                mSlowMotionUsed = 0;
                mBulletsbeGoneUsed = 0;
                mArmorUpGrabbed = 0;
                mTotalJumps = 0;

                // Entities are only flagged here; each is removed the next time its list's update
                // loop reaches it, some later in this same frame and the vehicles, bombs and
                // obstacles in the helper calls at the end of this block.
                for (int i = 0; i < mBulletList.Count; i++)
                {
                    mBulletList[i].mIsToBeDestroyed = true;
                }

                for (int i = 0; i < mBombList.Count; i++)
                {
                    mBombList[i].mIsToBeDestroyed = true;
                }

                for (int i = 0; i < mSoldierList.Count; i++)
                {
                    mSoldierList[i].mIsToBeDestroyed = true;
                }

                for (int i = 0; i < mJeepList.Count; i++)
                {
                    mJeepList[i].mIsToBeDestroyed = true;
                }

                for (int i = 0; i < mMotorcycleList.Count; i++)
                {
                    mMotorcycleList[i].mIsToBeDestroyed = true;
                }

                for (int i = 0; i < mFighterList.Count; i++)
                {
                    mFighterList[i].mIsToBeDestroyed = true;
                }

                for (int i = 0; i < mBomberList.Count; i++)
                {
                    mBomberList[i].mIsToBeDestroyed = true;
                }

                for (int i = 0; i < mPowerUpList.Count; i++)
                {
                    mPowerUpList[i].mIsToBeDestroyed = true;
                }

                // The player's held power-ups are removed immediately instead of being left
                // flagged. Stepping i back after each removal keeps the loop from skipping the
                // element that slides into index i.
                for (int i = 0; i < mPlayer.mPowerUpList.Count; i++)
                {
                    mPlayer.mPowerUpList[i].mIsToBeDestroyed = true;
                    if (mPlayer.mPowerUpList[i].mIsToBeDestroyed)
                    {
                        mPlayer.mPowerUpList.Remove(mPlayer.mPowerUpList[i]);
                        i--;
                    }
                }

                // Each activated power-up is switched off before it is dropped from the list, so
                // its effect is no longer marked as running.
                for (int i = 0; i < mPlayer.mPowerUpActivatedList.Count; i++)
                {
                    mPlayer.mPowerUpActivatedList[i].mActivated = false;
                    mPlayer.mPowerUpActivatedList[i].mIsToBeDestroyed = true;
                    if (mPlayer.mPowerUpActivatedList[i].mIsToBeDestroyed)
                    {
                        mPlayer.mPowerUpActivatedList.Remove(mPlayer.mPowerUpActivatedList[i]);
                        i--;
                    }
                }

                for (int i = 0; i < mLandMineList.Count; i++)
                {
                    mLandMineList[i].mIsToBeDestroyed = true;
                }

                for (int i = 0; i < mBarbedWireList.Count; i++)
                {
                    mBarbedWireList[i].mIsToBeDestroyed = true;
                }

                for (int i = 0; i < mQuickSandList.Count; i++)
                {
                    mQuickSandList[i].mIsToBeDestroyed = true;
                }

                for (int i = 0; i < mRocksList.Count; i++)
                {
                    mRocksList[i].mIsToBeDestroyed = true;
                }

                for (int i = 0; i < mArmorUpList.Count; i++)
                {
                    mArmorUpList[i].mIsToBeDestroyed = true;
                }

                // Clearing both slot arrays lets new pickups fill slots again from index 0.
                for (int i = 0; i < Player.mMaxNumberOfSkill; i++)
                {
                    mSkillSlotArray[i] = false;
                    mSkillIsResurrection[i] = false;
                }

                // Adds five scenery objects at random positions inside the screen.
                InitializeDecoObjects();

                for (int i = 0; i < mDecoObjectList.Count; i++)
                {
                    mDecoObjectList[i].mIsToBeDestroyed = true;
                }

                for (int i = 0; i < Player.mMaxNumberOfSkill; i++)
                    mSkillSlotArray[i] = false;

                // Runs the update helpers once, inside the reset, so flagged vehicles, bombs,
                // obstacles and scenery leave their lists before this frame's spawning. Each
                // flagged object still receives one last Update call before it is removed.
                UpdateEnemies(gameTime);
                UpdateDecoObjects(gameTime);
                UpdateObstacles(gameTime);

                mNewGame = false;
            }

            // The timer runs only after death is confirmed and before game over. At 60 frames per
            // second, about 60 frames pass before it reaches 1 second.
            if (mPlayer.mConfirmDeath && !Game1.mGameOver)
            {
                mGameOverTimer += Game1.mDeltaTime;
            }

            if (mGameOverTimer >= 1.0f)
            {
                // Once the game-over flag is set, the timer above stops, because its guard
                // requires the flag to be false.
                Game1.mGameOver = true;
                mGameOverTimer = 0.0f;
            }

            // The 500 set here drives this frame's background scroll. CheckCollision runs later in
            // the frame and may replace it before the distance counters read it. Once health
            // reaches 0 the speed-up ends and scrolling stops.
            if (mIsSpeedUp && mPlayer.mState != Player.State.FALL)
            {
                mScrollingSpeed = 500f;
                if (mPlayer.mHealth <= 0)
                {
                    mScrollingSpeed = 0f;
                    mIsSpeedUp = false;
                }
            }
            

            // The step is truncated to whole pixels: at 250 pixels per second and a 1/60-second
            // frame, 4.17 becomes 4, so the background effectively moves 240 pixels per second.
            mBackgroundPos01.Y -= (int)(mScrollingSpeed * Game1.mDeltaTime);
            mBackgroundPos02.Y -= (int)(mScrollingSpeed * Game1.mDeltaTime);

            // A tile that has moved fully above the screen is moved to sit directly under the
            // other. For example, if tile one is at -724 and tile two at -4, tile one moves to
            // 716.
            if (mBackgroundPos01.Y < -720)
            {
                mBackgroundPos01.Y = mBackgroundPos02.Y + 720;
            }

            if (mBackgroundPos02.Y < -720)
            {
                mBackgroundPos02.Y = mBackgroundPos01.Y + 720;
            }            

            // The player is updated before any contact checks, so bombs and CheckCollision test
            // its new position and state.
            mPlayer.Update(gameTime);

            // A bomb in its explosion state applies damage only once: mHasExploded is set after
            // the first frame it is checked here, and every effect below requires it to be false.
            // Fighters and bombers are not tested against the blast.
            for (int i = 0; i < mBombList.Count; i++)
            {
                if (mBombList[i].mState == Bomb.State.EXPLODE)
                {
                    if ((mBombList[i].mBoundingBox.Intersect(mPlayer.mBoundingBoxBottom) || mBombList[i].mBoundingBox.Intersect(mPlayer.mBoundingBoxTop)) && !mBombList[i].mHasExploded)
                    {
                        // The player loses 5 health if either the upper or the lower body box
                        // touches the blast.
                        mPlayer.mHealth -= 5;
                    }

                    for (int j = 0; j < mSoldierList.Count; j++)
                    {
                        if (mBombList[i].mBoundingBox.Intersect(mSoldierList[j].mBoundingBox) && !mBombList[i].mHasExploded)
                        {
                            mSoldierList[j].mState = Soldier.State.DEATH;
                        }
                    }

                    for (int j = 0; j < mJeepList.Count; j++)
                    {
                        if (mBombList[i].mBoundingBox.Intersect(mJeepList[j].mBoundingBox) && !mBombList[i].mHasExploded)
                        {
                            mJeepList[j].mState = Jeep.State.DEATH;
                        }
                    }

                    for (int j = 0; j < mMotorcycleList.Count; j++)
                    {
                        if (mBombList[i].mBoundingBox.Intersect(mMotorcycleList[j].mBoundingBox) && !mBombList[i].mHasExploded)
                        {
                            mMotorcycleList[j].mState = Motorcycle.State.DEATH;
                        }
                    }

                    mBombList[i].mHasExploded = true;

                }
                    
            }

            // Each soldier is updated and then compared with every soldier, itself included. The
            // faction test skips same-side pairs, and removal happens only after the inner loop
            // has finished with index i.
            for (int i = 0; i < mSoldierList.Count; i++)
            {
                mSoldierList[i].Update(gameTime);

                for (int j = 0; j < mSoldierList.Count; j++)
                {
                    // When opposing soldiers overlap and soldier i is neither shooting nor dead,
                    // Next(0, 2) returns 0 or 1 and so picks which of the two begins shooting.
                    // Each pair is visited in both orders, so it can be tested twice in one frame.
                    if (mSoldierList[i].mBoundingBox.Intersect(mSoldierList[j].mBoundingBox) &&
                        mSoldierList[i].mFaction != mSoldierList[j].mFaction &&
                        mSoldierList[i].mState != Soldier.State.SHOOT &&
                        mSoldierList[i].mState != Soldier.State.DEATH )
                    {
                        int randomNumber = Game1.mRandom.Next(0, 2);

                        if (randomNumber == 0)
                        {
                            mSoldierList[i].mState = Soldier.State.SHOOT;
                        }
                        else
                        {
                            mSoldierList[j].mState = Soldier.State.SHOOT;
                        }
                    }
                }

                //remove soldiers from memory that are made to destroy
                if (mSoldierList[i].mIsToBeDestroyed)
                {
                    // Remove finds the same object reference at index i; stepping i back keeps the
                    // next soldier from being skipped.
                    mSoldierList.Remove(mSoldierList[i]);
                    i--;
                }
            }


            mBackgroundSprite.Update(gameTime);
            
            for (int i = 0; i < mBulletList.Count; i++)      //loop through bullets list
            {
                mBulletList[i].Update(gameTime);                //update all bullets

                // Bullets are counted as dodged at the moment they are removed, and only if
                // nothing cleared mWasDodged during their flight.
                if (mBulletList[i].mIsToBeDestroyed)
                {
                    if (mBulletList[i].mWasDodged)
                    {
                        mBulletsDodged++;
                    }

                    mBulletList.Remove(mBulletList[i]);         //remove bullets from memory
                    i--;
                }
            }

            for (int i = 0; i < mPowerUpList.Count; i++)
            {
                mPowerUpList[i].Update(gameTime);
                if (mPowerUpList[i].mIsToBeDestroyed)
                {   
                    mPowerUpList.Remove(mPowerUpList[i]);         //remove power ups from memory
                    i--;
                }
            }

            for (int i = 0; i < mArmorUpList.Count; i++)
            {
                mArmorUpList[i].Update(gameTime);
                if (mArmorUpList[i].mIsToBeDestroyed)
                {                 
                    mArmorUpList.Remove(mArmorUpList[i]);         //remove armor ups from memory
                    i--;
                }
            }

            // Vehicles, bombs, obstacles and scenery are updated and pruned before CheckCollision,
            // so objects that flagged themselves during their own Update are not tested for
            // contact.
            UpdateEnemies(gameTime);
            UpdateObstacles(gameTime);
            UpdateDecoObjects(gameTime);

            CheckCollision();

            // Spawning comes after the collision pass, so new objects are first tested for contact
            // on the next frame.
            SpawnSoldiers();
            SpawnEnemies();
            SpawnObstacles();
            SpawnPowerUp();

            // At the default speed and a 1/60-second frame, each counter grows by 250 * 0.0167 *
            // 0.1, about 0.42 units per frame.
            mRunDistance += mScrollingSpeed * Game1.mDeltaTime * mDistanceMultiplier;

            mRunDistanceJeep += mScrollingSpeed * Game1.mDeltaTime * mDistanceMultiplier;
            mRunDistanceMotorcycle += mScrollingSpeed * Game1.mDeltaTime * mDistanceMultiplier;
            mRunDistanceFighter += mScrollingSpeed * Game1.mDeltaTime * mDistanceMultiplier;
            mRunDistanceBomber += mScrollingSpeed * Game1.mDeltaTime * mDistanceMultiplier;

            mRunDistanceLandMine += mScrollingSpeed * Game1.mDeltaTime * mDistanceMultiplier;
            mRunDistanceBarbedWire += mScrollingSpeed * Game1.mDeltaTime * mDistanceMultiplier;
            mRunDistanceRocks += mScrollingSpeed * Game1.mDeltaTime * mDistanceMultiplier;
            mRunDistanceQuickSand += mScrollingSpeed * Game1.mDeltaTime * mDistanceMultiplier;

            // The score is the same value as the total run distance.
            mScore = mRunDistance;

            // Increase spawn limit over distance
            mSpawnIncreaseCounter += mScrollingSpeed * Game1.mDeltaTime * mDistanceMultiplier;
            mObstacleSpawnIncreaseCounter += mScrollingSpeed * Game1.mDeltaTime * mDistanceMultiplier;

            // If spawn increase counter is over a certain threshold
            if (mObstacleSpawnIncreaseCounter > 500)
            {
                mObstacleSpawnIncreaseCounter = 0; // Reset counter
                if (mCurrentBarbedWireLimit < mMaxBarbedWireCount)
                    mCurrentBarbedWireLimit += 1; // Add barbedwire spawn limit
                if (mCurrentLandMineLimit < mMaxLandMineCount)
                    mCurrentLandMineLimit += 1; // Add landmine spawn limit
                if (mCurrentRocksLimit < mMaxRocksCount)
                    mCurrentRocksLimit += 1; // Add rock spawn limit
                if (mCurrentQuickSandLimit < mMaxQuickSandCount)
                    mCurrentQuickSandLimit += 1; // Add quicksand spawn limit
            }

            // If spawn increase counter is over a certain threshold
            if (mSpawnIncreaseCounter > 850)
            {
                mSpawnIncreaseCounter = 0; // Reset counter
                if (mCurrentJeepLimit < mMaxJeepCount)
                    mCurrentJeepLimit += 1; // Add jeep spawn limit
                if (mCurrentMotorcycleLimit < mMaxMotorcycleCount)
                    mCurrentMotorcycleLimit += 1; // Add motorcycle spawn limit
                if (mCurrentFighterLimit < mMaxFighterCount)
                    mCurrentFighterLimit += 1; // Add fighter spawn limit
                if (mCurrentBomberLimit < mMaxBomberCount)
                    mCurrentBomberLimit += 1; // Add bomber spawn limit
            }
        }

        /// <summary>
        /// Updates and prunes the scenery, then tops the list back up to ten objects. New objects
        /// get a random type from 0 to 4 and the position their own LoadContent gives them; unlike
        /// InitializeDecoObjects, no position is set here.
        /// </summary>
        public void UpdateDecoObjects(GameTime gameTime)
        {
            for (int i = 0; i < mDecoObjectList.Count; i++)
            {
                mDecoObjectList[i].Update(gameTime);
                if (mDecoObjectList[i].mIsToBeDestroyed)
                {
                    mDecoObjectList.Remove(mDecoObjectList[i]);
                    i--;
                }
            }

            if (mDecoObjectList.Count < 10)
            {
                do
                {
                    DecoObject decoObject = new DecoObject();
                    // Next(0, 5) returns 0 to 4, so DecoObject.Type must define at least five
                    // values for this cast to produce a named type.
                    decoObject.mType = (DecoObject.Type)Game1.mRandom.Next(0, 5);
                    decoObject.LoadContent();
                    mDecoObjectList.Add(decoObject);
                }
                while (mDecoObjectList.Count < 10);
            }
        }

        /// <summary>
        /// Uses the same update-then-prune pattern for each vehicle list and for bombs, stepping
        /// the index back after each Remove so no element is skipped.
        /// </summary>
        public void UpdateEnemies(GameTime gameTime) //manages updating of all enemy vehicles and bombs
        {
            //update 4 enemy vehicles
            for (int i = 0; i < mMotorcycleList.Count; i++)
            {
                mMotorcycleList[i].Update(gameTime);

                //remove from memory
                if (mMotorcycleList[i].mIsToBeDestroyed)
                {
                    mMotorcycleList.Remove(mMotorcycleList[i]);
                    i--;
                }
            }

            for (int i = 0; i < mJeepList.Count; i++)
            {
                mJeepList[i].Update(gameTime);

                //remove from memory
                if (mJeepList[i].mIsToBeDestroyed)
                {
                    mJeepList.Remove(mJeepList[i]);
                    i--;
                }
            }

            for (int i = 0; i < mFighterList.Count; i++)
            {
                mFighterList[i].Update(gameTime);

                //remove from memory
                if (mFighterList[i].mIsToBeDestroyed)
                {
                    mFighterList.Remove(mFighterList[i]);
                    i--;
                }
            }

            for (int i = 0; i < mBomberList.Count; i++)
            {
                mBomberList[i].Update(gameTime);

                //remove from memory
                if (mBomberList[i].mIsToBeDestroyed)
                {
                    mBomberList.Remove(mBomberList[i]);
                    i--;
                }
            }

            for (int i = 0; i < mBombList.Count; i++)                    //bombs (for bombers)
            {
                mBombList[i].Update(gameTime);

                //remove from memory
                if (mBombList[i].mIsToBeDestroyed)
                {
                    mBombList.Remove(mBombList[i]);
                    i--;
                }
            }
        }

        /// <summary>
        /// Obstacles follow the same pattern as the vehicles: each is updated, and removed if it
        /// has flagged itself for destruction.
        /// </summary>
        public void UpdateObstacles(GameTime gameTime)
        {
            for (int i = 0; i < mBarbedWireList.Count; i++)
            {
                mBarbedWireList[i].Update(gameTime);

                //remove from memory
                if (mBarbedWireList[i].mIsToBeDestroyed)
                {
                    mBarbedWireList.Remove(mBarbedWireList[i]);
                    i--;
                }
            }

            for (int i = 0; i < mLandMineList.Count; i++)
            {
                mLandMineList[i].Update(gameTime);

                //remove from memory
                if (mLandMineList[i].mIsToBeDestroyed)
                {
                    mLandMineList.Remove(mLandMineList[i]);
                    i--;
                }
            }

            for (int i = 0; i < mQuickSandList.Count; i++)
            {
                mQuickSandList[i].Update(gameTime);

                //remove from memory
                if (mQuickSandList[i].mIsToBeDestroyed)
                {
                    mQuickSandList.Remove(mQuickSandList[i]);
                    i--;
                }
            }

            for (int i = 0; i < mRocksList.Count; i++)
            {
                mRocksList[i].Update(gameTime);

                //remove from memory
                if (mRocksList[i].mIsToBeDestroyed)
                {
                    mRocksList.Remove(mRocksList[i]);
                    i--;
                }
            }
        }

        /// <summary>
        /// Draws the four vehicle lists in order: motorcycles, jeeps, fighters, then bombers.
        /// </summary>
        public void DrawEnemies(GameTime gameTime)//draws all enemy vehicles
        {
            for (int i = 0; i < mMotorcycleList.Count; i++)
            {
                mMotorcycleList[i].Draw(gameTime);
            }

            for (int i = 0; i < mJeepList.Count; i++)
            {
                mJeepList[i].Draw(gameTime);
            }

            for (int i = 0; i < mFighterList.Count; i++)
            {
                mFighterList[i].Draw(gameTime);
            }

            for (int i = 0; i < mBomberList.Count; i++)
            {
                mBomberList[i].Draw(gameTime);
            }
        }

        public void DrawObstacles(GameTime gameTime)
        {
            for (int i = 0; i < mBarbedWireList.Count; i++)
            {
                mBarbedWireList[i].Draw(gameTime);
            }

            for (int i = 0; i < mLandMineList.Count; i++)
            {
                mLandMineList[i].Draw(gameTime);
            }

            for (int i = 0; i < mQuickSandList.Count; i++)
            {
                mQuickSandList[i].Draw(gameTime);
            }

            for (int i = 0; i < mRocksList.Count; i++)
            {
                mRocksList[i].Draw(gameTime);
            }
        }

        /// <summary>
        /// Draws the side panel, a portrait chosen by the player's health state, the held power-up
        /// icons in three fixed slot positions, and the score and health text. A health state other
        /// than the three listed draws no portrait.
        /// </summary>
        public void DrawHUD(GameTime gameTime)
        {
            mPanelSprite.Draw();

            if (mPlayer.mHealthState == Player.HealthState.UNIFORM)
            {
                mAvatarArmorSprite.Draw();
            }
            else if (mPlayer.mHealthState == Player.HealthState.BOXERS)
            {
                mAvatarSprite.Draw();
            }
            else if (mPlayer.mHealthState == Player.HealthState.CENSORED)
            {
                mAvatarNakedSprite.Draw();
            }

            // With one held power-up, its icon goes to the first occupied slot in the order 0, 1,
            // 2.
            if (mPlayer.mPowerUpList.Count == 1)
            {
                for (int j = 0; j < 3; j++)
                {
                    if (mSkillSlotArray[0])
                    {
                        mPlayer.mPowerUpList[0].mIconSprite.Draw(new Vector2(1150, 346.0435f));
                    }
                    else if (mSkillSlotArray[1])
                    {
                        mPlayer.mPowerUpList[0].mIconSprite.Draw(new Vector2(1150, 475.0435f));
                    }
                    else if (mSkillSlotArray[2])
                    {
                        mPlayer.mPowerUpList[0].mIconSprite.Draw(new Vector2(1150, 607.0435f));
                    }
                }
            }
            else if (mPlayer.mPowerUpList.Count == 2)
            {
                if (mSkillSlotArray[0] && mSkillSlotArray[1])
                {
                    mPlayer.mPowerUpList[0].mIconSprite.Draw(new Vector2(1150, 346.0435f));
                    mPlayer.mPowerUpList[1].mIconSprite.Draw(new Vector2(1150, 475.0435f));
                }
                else if (mSkillSlotArray[1] && mSkillSlotArray[2])
                {
                    mPlayer.mPowerUpList[0].mIconSprite.Draw(new Vector2(1150, 475.0435f));
                    mPlayer.mPowerUpList[1].mIconSprite.Draw(new Vector2(1150, 607.0435f));
                }
                else if (mSkillSlotArray[0] && mSkillSlotArray[2])
                {
                    mPlayer.mPowerUpList[0].mIconSprite.Draw(new Vector2(1150, 346.0435f));
                    mPlayer.mPowerUpList[1].mIconSprite.Draw(new Vector2(1150, 607.0435f));
                }
            }
            else if (mPlayer.mPowerUpList.Count == 3)
            {
                for (int j = 0; j < 3; j++)
                {
                    if (mSkillSlotArray[0])
                    {
                        mPlayer.mPowerUpList[0].mIconSprite.Draw(new Vector2(1150, 346.0435f));
                    }
                    if (mSkillSlotArray[1])
                    {
                        mPlayer.mPowerUpList[1].mIconSprite.Draw(new Vector2(1150, 475.0435f));
                    }
                    if (mSkillSlotArray[2])
                    {
                        mPlayer.mPowerUpList[2].mIconSprite.Draw(new Vector2(1150, 607.0435f));
                    }
                }
            }
            
            

            // The score is cast to int, so a distance of 123.9 shows as 123.
            Game1.spriteBatch.DrawString(Game1.mGunplayFont, "Score : " + (int)mScore, new Vector2(50, 25), Color.White);
            Game1.spriteBatch.DrawString(Game1.mFontDefault, "Health : " + mPlayer.mHealth, new Vector2(1090, 215), Color.White);
        }

        /// <summary>
        /// Draws the world back to front in call order: both background tiles, scenery, soldiers,
        /// vehicles, obstacles, the player, then bullets, bombs and pickups. The game-over text
        /// follows.
        /// </summary>
        public void Draw(GameTime gameTime)
        {
            mBackgroundSprite.Draw(mBackgroundPos01);
            mBackgroundSprite.Draw(mBackgroundPos02);

            for (int i = 0; i < mDecoObjectList.Count; i++)
            {
                mDecoObjectList[i].Draw(gameTime);
            }

            for (int i = 0; i < mSoldierList.Count; i++)
            {
                mSoldierList[i].Draw(gameTime);
            }

            DrawEnemies(gameTime);
            DrawObstacles(gameTime);

            mPlayer.Draw(gameTime);

            for (int i = 0; i < mBulletList.Count; i++)
            {
                mBulletList[i].Draw(gameTime);
            }

            for (int i = 0; i < mBombList.Count; i++)
            {
                mBombList[i].Draw(gameTime);
            }

            for (int i = 0; i < mPowerUpList.Count; i++)
            {
                mPowerUpList[i].Draw(gameTime);
            }

            for (int i = 0; i < mArmorUpList.Count; i++)
            {
                mArmorUpList[i].Draw(gameTime);
            }

            // The text appears once death is confirmed and stays while the timer is below 1
            // second; the timer is zeroed when game over is raised and does not run afterwards.
            if (mPlayer.mConfirmDeath && mGameOverTimer < 1.0f)
            {
                Game1.spriteBatch.DrawString(Game1.mGunplayFont, "GAME OVER", new Vector2(450, 360), Color.White);
            }
        }

        /// <summary>
        /// Resolves contacts in a fixed order: bullets, power-ups, armor, mines, quicksand, rocks
        /// and barbed wire. It then sets the scroll speed from the flags computed above, and last
        /// checks jeeps and motorcycles.
        /// </summary>
        public void CheckCollision()
        {
            // Only the upper body box can be hit by a bullet, and only by one still in flight. The
            // bullet is switched to HIT even when no damage is dealt, so it stops and is not
            // counted as dodged.
            for (int i = 0; i < mBulletList.Count; i++)
            {
                if (mPlayer.mBoundingBoxTop.Intersect(mBulletList[i].mBoundingBox) &&
                    mBulletList[i].mState == Bullet.State.FLIGHT)
                {
                    // Clearing mIsVulnurable makes every later damage check in this method skip
                    // the player for the rest of the frame, because each of them requires the
                    // flag.
                    if (!mPlayer.mIsInvincible && mPlayer.mIsVulnurable)
                    {
                        mPlayer.mHealth -= 1;
                        mPlayer.mIsVulnurable = false;
                        SoundManager.PlaySFX("Hit");
                    }

                    mBulletList[i].mWasDodged = false;
                    mBulletList[i].mState = Bullet.State.HIT;
                }

                // Once a bullet is switched to HIT, the in-flight test fails for every later
                // soldier, so one bullet kills at most one soldier per frame. A bullet that
                // already hit the player kills none.
                for (int j = 0; j < mSoldierList.Count; j++)
                {
                    if (mBulletList[i].mBoundingBox.Intersect(mSoldierList[j].mBoundingBox) &&
                        mBulletList[i].mState == Bullet.State.FLIGHT &&
                        mSoldierList[j].mFaction != mBulletList[i].mFaction)
                    {
                        mSoldierList[j].mState = Soldier.State.DEATH;
                        mBulletList[i].mState = Bullet.State.HIT;
                        
                    }
                }
            }

            // A power-up touched by either body box is marked picked up and flagged, so it leaves
            // the level list on the next Update. The object itself then moves into the player's
            // held list.
            for (int i = 0; i < mPowerUpList.Count; i++)
            {
                if ((mPowerUpList[i].mBoundingBox.Intersect(mPlayer.mBoundingBoxBottom) ||
                    mPowerUpList[i].mBoundingBox.Intersect(mPlayer.mBoundingBoxTop)) &&
                    !mPowerUpList[i].mIsPickedUp)
                {
                    mPowerUpList[i].mIsPickedUp = true;
                    mPowerUpList[i].mIsToBeDestroyed = true;
                    SoundManager.PlaySFX("Power_Pickup");

                    // While the inventory has room, the pickup fills the lowest empty slot and is
                    // inserted at that index, which keeps list order aligned with slot order. For
                    // example, slots [set, empty, set] holding [A, C] give j = 1 and the list
                    // becomes [A, B, C].
                    if (mPlayer.mPowerUpList.Count < Player.mMaxNumberOfSkill)
                    {
                        for (int j = 0; j < Player.mMaxNumberOfSkill; j++)
                        {
                            if (!mSkillSlotArray[j])
                            {
                                if (mPowerUpList[i].mType == PowerUp.Type.RESURRECTION)
                                {
                                    mSkillIsResurrection[j] = true;
                                }
                                mSkillSlotArray[j] = true;
                                mPlayer.mPowerUpList.Insert(j,mPowerUpList[i]);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Worked example: flags [true, false, true] and a resurrection pickup give
                        // [false, true, true]. The slot-occupied flags stay unchanged because all
                        // three slots remain filled.
                        if (mPowerUpList[i].mType == PowerUp.Type.RESURRECTION)
                        {
                            if (mSkillIsResurrection[2])
                            {
                                if (mSkillIsResurrection[1])
                                {
                                    mSkillIsResurrection[0] = true;
                                }
                                else if (mSkillIsResurrection[0])
                                {
                                    mSkillIsResurrection[0] = false;
                                }
                                mSkillIsResurrection[1] = true;
                            }
                            else if (mSkillIsResurrection[1])
                            {
                                mSkillIsResurrection[1] = false;
                                mSkillIsResurrection[0] = true;
                            }
                            else if (mSkillIsResurrection[0])
                            {
                                mSkillIsResurrection[0] = false;
                            }
                            mSkillIsResurrection[2] = true;
                        }
                        else
                        {
                            if (mSkillIsResurrection[2])
                            {
                                if (mSkillIsResurrection[1])
                                {
                                    mSkillIsResurrection[1] = false;
                                    mSkillIsResurrection[0] = true;
                                }
                                else if (mSkillIsResurrection[0])
                                {
                                    mSkillIsResurrection[0] = false;
                                }
                                mSkillIsResurrection[2] = false;
                                mSkillIsResurrection[1] = true;
                            }
                            else if (mSkillIsResurrection[1])
                            {
                                mSkillIsResurrection[1] = false;
                                mSkillIsResurrection[0] = true;
                            }
                            else if (mSkillIsResurrection[0])
                            {
                                mSkillIsResurrection[0] = false;
                            }
                        }
                        
                        mPlayer.mPowerUpList.RemoveAt(0);
                        mPlayer.mPowerUpList.Add(mPowerUpList[i]);
                    }
                }
            }

            // Armor heals 5 only while health is below the default and clamps the result to that
            // cap. For example, 18 with a default of 20 becomes 23 and is clamped to 20. It is
            // marked picked up even when the player is already at full health.
            for (int i = 0; i < mArmorUpList.Count; i++)
            {
                if (mPlayer.mBoundingBoxBottom.Intersect(mArmorUpList[i].mBoundingBox) ||
                    mPlayer.mBoundingBoxTop.Intersect(mArmorUpList[i].mBoundingBox))
                {
                    mArmorUpList[i].mIsPickedUp = true;
                    if (mPlayer.mHealth < Player.mHealthDefault)
                    {
                        mPlayer.mHealth += 5;
                        SoundManager.PlaySFX("Health_Pickup");
                        if (mPlayer.mHealth > Player.mHealthDefault)
                        {
                            mPlayer.mHealth = Player.mHealthDefault;
                        }
                    }
                }
            }


            // A mine is set off by the lower body box only when the player is not jumping, not
            // invincible, and the mine is not already exploding. mHasDamagedPlayer limits each
            // mine to one 5-point hit on the player.
            for (int i = 0; i < mLandMineList.Count; i++)
            {
                if (mLandMineList[i].mBoundingBox.Intersect(mPlayer.mBoundingBoxBottom) &&
                    !mPlayer.mIsInvincible &&
                    mPlayer.mState != Player.State.JUMP &&
                    mLandMineList[i].mState != LandMine.State.EXPLOSION)
                {
                    mLandMineList[i].mState = LandMine.State.EXPLOSION;
                    if (!mLandMineList[i].mHasDamagedPlayer && !mPlayer.mIsInvincible && mPlayer.mIsVulnurable)
                    {
                        mLandMineList[i].mHasDamagedPlayer = true;
                        mPlayer.mIsVulnurable = false;
                        mPlayer.mHealth -= 5;
                        SoundManager.PlaySFX("Hit");
                        SoundManager.PlaySFX("Landmine");
                    }
                }

                // Soldiers and motorcycles that touch a mine are flagged for removal, and jeeps
                // are switched to their death state; this happens even if the mine is already
                // exploding. The sound plays and durability drops only while durability is above
                // zero, which caps how many times one mine is heard.
                for (int j = 0; j < mSoldierList.Count; j++)
                {
                    if (mLandMineList[i].mBoundingBox.Intersect(mSoldierList[j].mBoundingBox))
                    {
                        mLandMineList[i].mState = LandMine.State.EXPLOSION;
                        mSoldierList[j].mIsToBeDestroyed = true;
                        if (mLandMineList[i].mDurability > 0)
                        {
                            SoundManager.PlaySFX("Landmine");
                            mLandMineList[i].mDurability--;
                        }
                    }
                }

                for (int j = 0; j < mMotorcycleList.Count; j++)
                {
                    if (mLandMineList[i].mBoundingBox.Intersect(mMotorcycleList[j].mBoundingBox))
                    {
                        mLandMineList[i].mState = LandMine.State.EXPLOSION;
                        mMotorcycleList[j].mIsToBeDestroyed = true;
                        if (mLandMineList[i].mDurability > 0)
                        {
                            SoundManager.PlaySFX("Landmine");
                            mLandMineList[i].mDurability--;
                        }
                    }
                }

                for (int j = 0; j < mJeepList.Count; j++)
                {
                    if (mLandMineList[i].mBoundingBox.Intersect(mJeepList[j].mBoundingBox))
                    {
                        mLandMineList[i].mState = LandMine.State.EXPLOSION;
                        mJeepList[j].mState = Jeep.State.DEATH;
                        if (mLandMineList[i].mDurability > 0)
                        {
                            SoundManager.PlaySFX("Landmine");
                            mLandMineList[i].mDurability--;
                        }
                    }
                }
            }

            // The quicksand flags are cleared before the overlap checks, so they describe only
            // this frame; leaving the sand turns the slowdown off on the next speed decision
            // below.
            mPlayer.mIsOnQuickSand = false;

            for (int i = 0; i < mSoldierList.Count; i++)
            {
                mSoldierList[i].mIsOnQuickSand = false;
            }

            for (int i = 0; i < mQuickSandList.Count; i++)
            {
                // The player counts as in quicksand whenever the lower body box overlaps it
                // without jumping. Each overlapping frame also plays the sound and uses up one
                // point of durability until none is left.
                if (mQuickSandList[i].mBoundingBox.Intersect(mPlayer.mBoundingBoxBottom) &&
                    mPlayer.mState != Player.State.JUMP)
                {
                    mPlayer.mIsOnQuickSand = true;
                    if (mQuickSandList[i].mDurability > 0)
                    {
                        SoundManager.PlaySFX("QuickSand");
                        mQuickSandList[i].mDurability--;
                    }
                }

                for (int j = 0; j < mSoldierList.Count; j++)
                {
                    if (mQuickSandList[i].mBoundingBox.Intersect(mSoldierList[j].mBoundingBox))
                    {
                        mSoldierList[j].mIsOnQuickSand = true;

                    }
                }
            }

            // Touching a rock while on the ground trips the player. Zeroing the rock's durability
            // keeps it from tripping anything else in these checks afterwards, so each rock trips
            // at most one body.
            for (int i = 0; i < mRocksList.Count; i++)
            {
                if (mRocksList[i].mBoundingBox.Intersect(mPlayer.mBoundingBoxBottom) &&
                    mPlayer.mState != Player.State.JUMP &&
                    mRocksList[i].mDurability > 0)
                {
                    mPlayer.mState = Player.State.FALL;
                    mRocksList[i].mDurability = 0;
                    SoundManager.PlaySFX("FallDown");
                }

                for (int j = 0; j < mSoldierList.Count; j++)
                {
                    if (mRocksList[i].mBoundingBox.Intersect(mSoldierList[j].mBoundingBoxBottom) &&
                        mSoldierList[j].mState != Soldier.State.FALL &&
                        mRocksList[i].mDurability > 0)
                    {
                        mSoldierList[j].mState = Soldier.State.FALL;
                        SoundManager.PlaySFX("FallDown");
                        mRocksList[i].mDurability = 0;
                    }
                }
            }

            // The slowdown from barbed wire applies on every overlapping frame, but the 1-point
            // damage applies only while the wire has durability left and the player is vulnerable.
            mPlayer.mIsSlowed = false;
            for (int i = 0; i < mBarbedWireList.Count; i++)
            {
                if (mPlayer.mState != Player.State.JUMP && !mPlayer.mIsInvincible &&
                        mBarbedWireList[i].mBoundingBox.Intersect(mPlayer.mBoundingBoxBottom))
                {
                    if (mBarbedWireList[i].mDurability > 0 && mPlayer.mIsVulnurable)
                    {
                        mPlayer.mHealth -= 1;
                        mPlayer.mIsVulnurable = false;
                        mBarbedWireList[i].mDurability -= 1;
                        SoundManager.PlaySFX("BarbedWire");
                    }
                    mPlayer.mIsSlowed = true;
                }

                // mIsCaughtInBarbedWire makes a soldier stop and play the sound only once, however
                // long it stays on the wire.
                for (int j = 0; j < mSoldierList.Count; j++)
                {
                    if (mBarbedWireList[i].mBoundingBox.Intersect(mSoldierList[j].mBoundingBox))
                    {
                        if (!mSoldierList[j].mIsCaughtInBarbedWire)
                        {
                            mSoldierList[j].mState = Soldier.State.STOPPED;
                            mSoldierList[j].mIsCaughtInBarbedWire = true;
                            SoundManager.PlaySFX("BarbedWire");
                        }
                    }
                }
            }

            // Speed priority, from highest to lowest: death 0, falling 100, quicksand 100, barbed
            // wire 250 * 0.65 = 162.5, then the default 250 unless mHasBeenSlowedDown is set. This
            // runs after the quicksand and wire flags are recomputed, so it reflects this frame's
            // overlaps.
            if (mPlayer.mState == Player.State.DEATH)
            {
                mScrollingSpeed = 0;
            }
            else if (mPlayer.mState == Player.State.FALL)
            {
                mScrollingSpeed = 100;
            }
            else if (mPlayer.mIsOnQuickSand)
            {
                mScrollingSpeed = 100;
            }
            else if (mPlayer.mIsSlowed)
            {
                mScrollingSpeed = mScrollingSpeedDefault * .65f;
            }
            else if (!mHasBeenSlowedDown)
            {
                mScrollingSpeed = mScrollingSpeedDefault;
            }

            // A jeep is tested against the upper and middle box and sets mHasHitPlayer even when
            // no damage is dealt, so within this check each jeep can hurt the player only once. A
            // jeep hit costs 5 health and a motorcycle hit costs 3.
            for (int i = 0; i < mJeepList.Count; i++)
            {
                if (mJeepList[i].mBoundingBox.Intersect(mPlayer.mBoundingBoxTopAndMiddle) &&
                    !mJeepList[i].mHasHitPlayer)
                {
                    mJeepList[i].mHasHitPlayer = true;
                    if (mPlayer.mHealth > 0 && mPlayer.mIsVulnurable)
                    {
                        mPlayer.mHealth -= 5;
                        mPlayer.mIsVulnurable = false;
                        SoundManager.PlaySFX("Hit");
                    }
                }

                // Opposing jeeps that touch both switch to their death state. A jeep compared with
                // itself fails the faction test, and the death-state guards keep a pair from
                // exploding twice.
                for (int j = 0; j < mJeepList.Count; j++)
                {
                    if (mJeepList[i].mBoundingBox.Intersect(mJeepList[j].mBoundingBox) &&
                        mJeepList[i].mFaction != mJeepList[j].mFaction &&
                        mJeepList[i].mState != Jeep.State.DEATH &&
                        mJeepList[j].mState != Jeep.State.DEATH)
                    {
                        mJeepList[i].mState = Jeep.State.DEATH;
                        mJeepList[j].mState = Jeep.State.DEATH;
                        SoundManager.PlaySFX("Explosion");
                    }
                }
            }

            for (int i = 0; i < mMotorcycleList.Count; i++)
            {
                if (mMotorcycleList[i].mBoundingBox.Intersect(mPlayer.mBoundingBoxTopAndMiddle) &&
                    !mMotorcycleList[i].mHasHitPlayer)
                {
                    mMotorcycleList[i].mHasHitPlayer = true;
                    if (mPlayer.mHealth > 0 && mPlayer.mIsVulnurable)
                    {
                        mPlayer.mHealth -= 3;
                        mPlayer.mIsVulnurable = false;
                        SoundManager.PlaySFX("Hit");
                    }
                }

                for (int j = 0; j < mMotorcycleList.Count; j++)
                {
                    if (mMotorcycleList[i].mBoundingBox.Intersect(mMotorcycleList[j].mBoundingBox) &&
                        mMotorcycleList[i].mFaction != mMotorcycleList[j].mFaction &&
                        mMotorcycleList[i].mState != Motorcycle.State.DEATH &&
                        mMotorcycleList[j].mState != Motorcycle.State.DEATH)
                    {
                        mMotorcycleList[i].mState = Motorcycle.State.DEATH;
                        mMotorcycleList[j].mState = Motorcycle.State.DEATH;
                        SoundManager.PlaySFX("Explosion");
                    }
                }

                // A motorcycle that touches an opposing jeep destroys both vehicles.
                for (int j = 0; j < mJeepList.Count; j++)
                {
                    if (mMotorcycleList[i].mBoundingBox.Intersect(mJeepList[j].mBoundingBox) &&
                        mMotorcycleList[i].mFaction != mJeepList[j].mFaction &&
                        mMotorcycleList[i].mState != Motorcycle.State.DEATH &&
                        mJeepList[j].mState != Jeep.State.DEATH)
                    {
                        mMotorcycleList[i].mState = Motorcycle.State.DEATH;
                        mJeepList[j].mState = Jeep.State.DEATH;
                        SoundManager.PlaySFX("Explosion");
                    }
                }
            }
        }

        /// <summary>
        /// The bounds are strict, so a point exactly on an edge, such as x = 0, counts as off
        /// screen.
        /// </summary>
        public static bool CheckInTheScreen(Vector2 position)
        {
            if (position.X > 0 && position.X < Game1.SCREEN_WIDTH && position.Y > 0 && position.Y < Game1.SCREEN_HEIGHT)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps at least mMinSoldier soldiers on the field and slowly raises that minimum with
        /// distance. Each soldier is given faction 0 or 1 from Next() % 2.
        /// </summary>
        public void SpawnSoldiers()
        {
            //Cause the soldiers are too many
            int iTempRunDistance = 0;

            // The truncated distance is tested against multiples of 750. For example, 1500.3
            // becomes 1500, and 1500 % 750 = 0, so the minimum rises by one. Every frame whose
            // truncated value is a multiple raises it, up to mMaxSoldier.
            iTempRunDistance = (int)mRunDistance % 750;

            if (iTempRunDistance == 0)
            {
                if (mMinSoldier < mMaxSoldier)
                {
                    mMinSoldier++;
                }
            }

            mSpawnSoldierDelayTimer += Game1.mDeltaTime;

            // The timed branch adds one soldier once at least half a second has passed and then
            // restarts the timer.
            if (mSpawnSoldierDelayTimer > mSpawnSoldierDelayDuration &&
                mSoldierList.Count < mMinSoldier)
            {
                Soldier soldier = new Soldier();
                soldier.LoadContent((Game1.Faction)(Game1.mRandom.Next() % 2));
                mSoldierList.Add(soldier);
                mSpawnSoldierDelayTimer = 0.0f;
            }

            // This branch adds another soldier on any frame where the count is still below the
            // minimum, whatever the timer says.
            if (mSoldierList.Count < mMinSoldier)
            {
                Soldier soldier = new Soldier();
                soldier.LoadContent((Game1.Faction)(Game1.mRandom.Next() % 2));
                mSoldierList.Add(soldier);
            }
        }

        /// <summary>
        /// Both pickup timers advance every frame. Power-ups are enabled after 500 units of
        /// distance and armor after 400; these flags are cleared only by the new-game reset.
        /// </summary>
        public void SpawnPowerUp()
        {
            mSpawnArmorUpDelayTimer += Game1.mDeltaTime;
            mSpawnPowerUpDelayTimer += Game1.mDeltaTime;

            if (mRunDistance > 500.0f && !mEnableSpawnPowerUp)
            {
                mEnableSpawnPowerUp = true;
            }

            if (mRunDistance > 400.0f && !mEnableSpawnArmorUp)
            {
                mEnableSpawnArmorUp = true;
            }
            
            // The random 0 to 4 extra seconds is drawn fresh each frame, so a timer of 2.5 passes
            // only on frames that draw 0 or 1, and any timer above 5 always passes.
            if ((mSpawnPowerUpDelayTimer > (mSpawnPowerUpDelayDuration + (Game1.mRandom.Next() % 5))) && mPowerUpList.Count < mCurrentPowerUpLimit && mEnableSpawnPowerUp == true)
            {
                // Next(0, 5) returns 0 to 4, so each of the five power-up kinds is equally likely.
                int randomNumber = Game1.mRandom.Next(0, 5);
                // The x position is drawn between the two boundaries (the right one excluded), and
                // every pickup starts at y = 740.
                Vector2 spawnPosition = new Vector2(Game1.mRandom.Next(Game1.BOUNDARY_LEFT, Game1.BOUNDARY_RIGHT), 740);

                if (randomNumber == 0)
                {
                    AdrenalineRush mPowerup = new AdrenalineRush();
                    mPowerup.LoadContent();
                    mPowerup.mPosition = spawnPosition;
                    mPowerup.mType = PowerUp.Type.ADRENALINE_RUSH;
                    mPowerUpList.Add(mPowerup);
                }
                else if (randomNumber == 1)
                {
                    BulletsBegone mPowerup = new BulletsBegone();
                    mPowerup.LoadContent();
                    mPowerup.mPosition = spawnPosition;
                    mPowerup.mType = PowerUp.Type.BULLETS_BEGONE;
                    mPowerUpList.Add(mPowerup);
                }
                else if (randomNumber == 2)
                {
                    Invincibility mPowerup = new Invincibility();
                    mPowerup.LoadContent();
                    mPowerup.mPosition = spawnPosition;
                    mPowerup.mType = PowerUp.Type.INVINCIBILITY;
                    mPowerUpList.Add(mPowerup);
                }
                else if (randomNumber == 3)
                {
                    Resurrection mPowerup = new Resurrection();
                    mPowerup.LoadContent();
                    mPowerup.mPosition = spawnPosition;
                    mPowerup.mType = PowerUp.Type.RESURRECTION;
                    mPowerUpList.Add(mPowerup);
                }
                else if (randomNumber == 4)
                {
                    SuperSpeed mPowerup = new SuperSpeed();
                    mPowerup.LoadContent();
                    mPowerup.mPosition = spawnPosition;
                    mPowerup.mType = PowerUp.Type.SUPERSPEED;
                    mPowerUpList.Add(mPowerup);
                }

                mSpawnPowerUpDelayTimer = 0.0f;
            }

            if ((mSpawnArmorUpDelayTimer > (mSpawnArmorUpDelayDuration + (Game1.mRandom.Next() % 5))) && mArmorUpList.Count < mCurrentArmorUpLimit && mEnableSpawnArmorUp == true)
            {

                Vector2 spawnPosition = new Vector2(Game1.mRandom.Next(Game1.BOUNDARY_LEFT, Game1.BOUNDARY_RIGHT), 740);

                ArmorUp mArmorUp = new ArmorUp();
                mArmorUp.LoadContent();
                mArmorUp.mPosition = spawnPosition;
                mArmorUpList.Add(mArmorUp);

                mSpawnArmorUpDelayTimer = 0.0f;
            }
        }
        
        /// <summary>
        /// Opens each enemy kind's spawn window from the distance since its last wave, then fills
        /// that kind up to its current limit.
        /// </summary>
        public void SpawnEnemies()//handles spawn for all the enemies
        {
            // The first fighter wave needs 2000 units; after that the counter restarts at each
            // wave and the next one needs only 600.
            if (mFighterFirstSpawn)
            {
                if (mRunDistanceFighter > 2000 && !mEnableSpawnFighter)
                {
                    mEnableSpawnFighter = true;
                    mFighterFirstSpawn = false;
                }
            }
            else if (mRunDistanceFighter > 600 && !mEnableSpawnFighter)
            {
                mEnableSpawnFighter = true;
            }
            
            if (mBomberFirstSpawn)
            {
                if (mRunDistanceBomber > 1500 && !mEnableSpawnBomber)
                {
                    mEnableSpawnBomber = true;
                    mBomberFirstSpawn = false;
                }
            }
            else if (mRunDistanceBomber > 900 && !mEnableSpawnBomber)
            {
                mEnableSpawnBomber = true;
            }
            
            // Jeeps reopen after 500 units and motorcycles after 200, each measured from that
            // kind's last spawn.
            if (mRunDistanceJeep > 500 && !mEnableSpawnJeep)
            {
                mEnableSpawnJeep = true;
            }

            if (mRunDistanceMotorcycle > 200 && !mEnableSpawnMotorcycle)
            {
                mEnableSpawnMotorcycle = true;
            }

            // The flag and counter are reset inside the loop body, but the loop still runs to the
            // limit, so one window fills every free slot. For example, with a limit of 3 and one
            // jeep alive, two jeeps are added. If the list is already full the flag stays set, and
            // a jeep spawns as soon as one leaves.
            if (mEnableSpawnJeep)
            {
                for (int i = mJeepList.Count; i < mCurrentJeepLimit; i++)
                {
                    Jeep enemyJeep = new Jeep();
                    enemyJeep.LoadContent((Game1.Faction)(Game1.mRandom.Next() % 2));
                    mJeepList.Add(enemyJeep);
                    mRunDistanceJeep = 0.0f;
                    mEnableSpawnJeep = false;
                    SoundManager.PlaySFX("Jeep");
                }
            }

            // Motorcycles spawn without a sound, unlike jeeps, fighters and bombers.
            if (mEnableSpawnMotorcycle)
            {
                for (int i = mMotorcycleList.Count; i < mCurrentMotorcycleLimit; i++)
                {
                    Motorcycle enemyMotorcycle = new Motorcycle();
                    enemyMotorcycle.LoadContent((Game1.Faction)(Game1.mRandom.Next() % 2));
                    mRunDistanceMotorcycle = 0.0f;
                    mEnableSpawnMotorcycle = false;
                    mMotorcycleList.Add(enemyMotorcycle);
                }
            }

            if (mEnableSpawnFighter)
            {
                for (int i = mFighterList.Count; i < mCurrentFighterLimit; i++)
                {
                    Fighter mFighter = new Fighter();
                    mFighter.LoadContent();
                    mFighterList.Add(mFighter);
                    mRunDistanceFighter = 0.0f;
                    mEnableSpawnFighter = false;
                    SoundManager.PlaySFX("Fighter");
                }
            }

            if (mEnableSpawnBomber)
            {
                for (int i = mBomberList.Count; i < mCurrentBomberLimit; i++)
                {
                    Bomber mBomber = new Bomber();
                    mBomber.LoadContent();
                    mBomberList.Add(mBomber);
                    mRunDistanceBomber = 0.0f;
                    mEnableSpawnBomber = false;
                    SoundManager.PlaySFX("Bomber");
                }

            }            
        }

        /// <summary>
        /// Opens each obstacle kind's window after its distance threshold (wire 650, quicksand 400,
        /// rocks 1200, mines 700). Unlike enemy spawning, a window always adds the full current
        /// limit, however many obstacles already exist, then resets that kind's counter.
        /// </summary>
        public void SpawnObstacles()
        {
            if (mRunDistanceBarbedWire > 650 && !mEnableSpawnBarbedWire)
            {
                mEnableSpawnBarbedWire = true;
            }

            if (mRunDistanceQuickSand > 400 && !mEnableSpawnQuickSand)
            {
                mEnableSpawnQuickSand = true;
            }

            if (mRunDistanceRocks > 1200 && !mEnableSpawnRocks)
            {
                mEnableSpawnRocks = true;
            }

            if (mRunDistanceLandMine > 700 && !mEnableSpawnLandMine)
            {
                mEnableSpawnLandMine = true;
            }
            
            if (mEnableSpawnBarbedWire)
            {
                for (int i = 0; i < mCurrentBarbedWireLimit; i++)
                {
                    bool mOverLappingFound = false;
                    Vector2 spawnPosition;
                    BoundingBox boundingBox;
                    // Candidate positions are drawn with x from 80 to 1019 and y from 770 to 1019
                    // and redrawn until no existing obstacle's box overlaps. Obstacles added
                    // earlier in the same loop are already in their lists, so they are avoided
                    // too. The loop has no retry limit.
                    do
                    {
                        spawnPosition = new Vector2(Game1.mRandom.Next(80, 1020), Game1.mRandom.Next(770, 1020));
                        boundingBox = new BoundingBox(spawnPosition, BarbedWire.WIDTH, BarbedWire.HEIGHT);
                        mOverLappingFound = CheckSpawnCollisionWithObstacles(boundingBox);
                    }
                    while (mOverLappingFound);
                    BarbedWire mBarbedWire = new BarbedWire();
                    mBarbedWire.LoadContent();
                    mBarbedWire.mPosition = spawnPosition;
                    // After placement the box is shifted by (0, 30 - half the sprite height) from
                    // the position. The overlap test above used an unshifted box at the raw
                    // position.
                    mBarbedWire.mBoundingBox.Teleport(mBarbedWire.mPosition + new Vector2(0, 30 - mBarbedWire.mBarbedWireSprite.Height / 2));
                    mBarbedWireList.Add(mBarbedWire);
                }
                mEnableSpawnBarbedWire = false;
                mRunDistanceBarbedWire = 0;
            }

            if (mEnableSpawnLandMine)
            {
                for (int i = 0; i < mCurrentLandMineLimit; i++)
                {
                    bool mOverLappingFound = false;
                    Vector2 spawnPosition;
                    BoundingBox boundingBox;
                    do
                    {
                        spawnPosition = new Vector2(Game1.mRandom.Next(80, 1020), Game1.mRandom.Next(770, 1020));
                        boundingBox = new BoundingBox(spawnPosition, LandMine.WIDTH, LandMine.HEIGHT);
                        mOverLappingFound = CheckSpawnCollisionWithObstacles(boundingBox);
                    }
                    while (mOverLappingFound);
                    LandMine mLandMine = new LandMine();
                    mLandMine.LoadContent();
                    mLandMine.mPosition = spawnPosition;
                    mLandMine.mBoundingBox.Teleport(mLandMine.mPosition + new Vector2(0, 30 - mLandMine.mLandMineSprite.Height / 2));
                    mLandMineList.Add(mLandMine);
                }

                mEnableSpawnLandMine = false;
                mRunDistanceLandMine = 0;
            }

            if (mEnableSpawnQuickSand)
            {
                for (int i = 0; i < mCurrentQuickSandLimit; i++)
                {
                    bool mOverLappingFound = false;
                    Vector2 spawnPosition;
                    BoundingBox boundingBox;
                    do
                    {
                        spawnPosition = new Vector2(Game1.mRandom.Next(80, 1020), Game1.mRandom.Next(770, 1020));
                        boundingBox = new BoundingBox(spawnPosition, QuickSand.WIDTH, QuickSand.HEIGHT);
                        mOverLappingFound = CheckSpawnCollisionWithObstacles(boundingBox);
                    }
                    while (mOverLappingFound);
                    QuickSand mQuickSand = new QuickSand();
                    mQuickSand.LoadContent();
                    mQuickSand.mPosition = spawnPosition;
                    mQuickSand.mBoundingBox.Teleport(mQuickSand.mPosition + new Vector2(0, 30 - mQuickSand.mQuickSand.Height/2));
                    mQuickSandList.Add(mQuickSand);
                }
                mEnableSpawnQuickSand = false;
                mRunDistanceQuickSand = 0;
            }

            if (mEnableSpawnRocks)
            {
                for (int i = 0; i < mCurrentRocksLimit; i++)
                {
                    bool mOverLappingFound = false;
                    Vector2 spawnPosition;
                    BoundingBox boundingBox;
                    do
                    {
                        spawnPosition = new Vector2(Game1.mRandom.Next(80, 1020), Game1.mRandom.Next(770, 1020));
                        boundingBox = new BoundingBox(spawnPosition, QuickSand.WIDTH, QuickSand.HEIGHT);
                        mOverLappingFound = CheckSpawnCollisionWithObstacles(boundingBox);
                    }
                    while (mOverLappingFound);
                    Rocks mRocks = new Rocks();
                    mRocks.LoadContent();
                    mRocks.mPosition = spawnPosition;
                    mRocks.mBoundingBox.Teleport(mRocks.mPosition + new Vector2(0, 30 - mRocks.mRocks.Height / 2));
                    mRocksList.Add(mRocks);
                }
                mEnableSpawnRocks = false;
                mRunDistanceRocks = 0;
            }
        }
        
        /// <summary>
        /// Adds five scenery objects, each with a random type from 0 to 4 and a random position
        /// inside the screen.
        /// </summary>
        private void InitializeDecoObjects()
        {
            DecoObject mDecoObject;

            mDecoObject= new DecoObject();
            mDecoObject.mType = (DecoObject.Type)Game1.mRandom.Next(0, 5);
            mDecoObject.LoadContent();
            mDecoObject.mPosition = new Vector2(Game1.mRandom.Next(0, Game1.SCREEN_WIDTH), Game1.mRandom.Next(0, Game1.SCREEN_HEIGHT));
            mDecoObjectList.Add(mDecoObject);

            mDecoObject = new DecoObject();
            mDecoObject.mType = (DecoObject.Type)Game1.mRandom.Next(0, 5);
            mDecoObject.LoadContent();
            mDecoObject.mPosition = new Vector2(Game1.mRandom.Next(0, Game1.SCREEN_WIDTH), Game1.mRandom.Next(0, Game1.SCREEN_HEIGHT));
            mDecoObjectList.Add(mDecoObject);

            mDecoObject = new DecoObject();
            mDecoObject.mType = (DecoObject.Type)Game1.mRandom.Next(0, 5);
            mDecoObject.LoadContent();
            mDecoObject.mPosition = new Vector2(Game1.mRandom.Next(0, Game1.SCREEN_WIDTH), Game1.mRandom.Next(0, Game1.SCREEN_HEIGHT));
            mDecoObjectList.Add(mDecoObject);

            mDecoObject = new DecoObject();
            mDecoObject.mType = (DecoObject.Type)Game1.mRandom.Next(0, 5);
            mDecoObject.LoadContent();
            mDecoObject.mPosition = new Vector2(Game1.mRandom.Next(0, Game1.SCREEN_WIDTH), Game1.mRandom.Next(0, Game1.SCREEN_HEIGHT));
            mDecoObjectList.Add(mDecoObject);

            mDecoObject = new DecoObject();
            mDecoObject.mType = (DecoObject.Type)Game1.mRandom.Next(0, 5);
            mDecoObject.LoadContent();
            mDecoObject.mPosition = new Vector2(Game1.mRandom.Next(0, Game1.SCREEN_WIDTH), Game1.mRandom.Next(0, Game1.SCREEN_HEIGHT));
            mDecoObjectList.Add(mDecoObject);
        }

        /// <summary>
        /// Returns true only when the point lies strictly inside the box, so a point on an edge
        /// counts as outside.
        /// </summary>
        private bool OverlapCheck(BoundingBox mObject1, Vector2 mObject2)
        {
            if (mObject1.MinX < mObject2.X && mObject1.MaxX > mObject2.X
                && mObject1.MinY < mObject2.Y && mObject1.MaxY > mObject2.Y)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true at the first mine, wire, quicksand or rock box that overlaps the candidate
        /// box, and false when none overlaps or all four lists are empty.
        /// </summary>
        private bool CheckSpawnCollisionWithObstacles(BoundingBox boundingBox)
        {
            for (int i = 0; i < mLandMineList.Count; i++)
            {
                if (boundingBox.Intersect(mLandMineList[i].mBoundingBox))
                {
                    return true;
                }
            }

            for (int i = 0; i < mBarbedWireList.Count; i++)
            {
                if (boundingBox.Intersect(mBarbedWireList[i].mBoundingBox))
                {
                    return true;
                }
            }

            for (int i = 0; i < mQuickSandList.Count; i++)
            {
                if (boundingBox.Intersect(mQuickSandList[i].mBoundingBox))
                {
                    return true;
                }
            }

            for (int i = 0; i < mRocksList.Count; i++)
            {
                if (boundingBox.Intersect(mRocksList[i].mBoundingBox))
                {
                    return true;
                }
            }
            
            return false;
        }
    }
}

/*
 * Plays a texture laid out as a grid of equal cells, frameCount columns by rowCount rows, as an
 * animation. Load sets the cell size and frame timing, Update moves a column and row cursor one
 * cell per elapsed frame time, and the Draw overloads render the current cell through the shared
 * Game1.spriteBatch. A Load overload must run before Update, Draw or the size properties are used,
 * and drawing needs the batch to be between Begin and End. BuildTextureData copies each cell's
 * pixels into a list that TextureData reads with the same cursor.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;	// both XNA framework and XNA Framework for the Xbox 360 need these two - Links references to the Framework namespaces.
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;	// except this one is only for Xbox 360 to support music and videos being integrated. 
#endregion

namespace Crossfire
{
    public class Sprite
    {

        /* Constructors */
        public Sprite()
        { 
            /* Reset all Transforms */
            mOrigin   = new Vector2(0, 0);
            mPosition = new Vector2(0, 0);
            mRotation = 0.0f;
            mScale    = new Vector2(1.0f, 1.0f);
            mDepth    = 0.0f;

            mColor = Color.White;
            mSpriteEffects = SpriteEffects.None;
        }

        public Sprite(SpriteBatch spriteBatch, ContentManager contentManager, 
                      Vector2 position, float rotation, Vector2 scale, float depth)
        {
            /* Load Transforms */
            mPosition = position;
            mOrigin   = new Vector2(0, 0);
            mRotation = rotation;
            mScale    = scale;
            mDepth    = depth;
            mOpacity  = 1.0f;

            mColor = Color.White;
            mSpriteEffects = SpriteEffects.None;
        }
        /* Attribut Declaration */
	    int   mFrameCount;
        int   mRowCount;
        int   mTotalFrame;

	    Texture2D mTexture;
        List<Color[]> mTextureData = new List<Color[]>();
	    float mTimePerFrame;
	    /// <summary>
	    /// Counts the cells stepped through in the current play, from 0 up to mTotalFrame; reaching
	    /// mTotalFrame ends or restarts the animation in Update.
	    /// </summary>
	    int   mCurrentTotalFrame;

        int   mCurrentFrame;
	    int	  mCurrentRow;
	    int   mFrameWidth;
	    int   mFrameHeight;
	    /// <summary>
	    /// Seconds gathered toward the next step; a normal step subtracts one frame time, so
	    /// leftover time carries over.
	    /// </summary>
	    float mTotalElapsed;

	    bool mIsPaused;
        bool mIsFinishedPlaying;

	    SpriteEffects mSpriteEffects;

	    float   mRotation;
	    float   mOpacity;
	    float   mDepth;
	    Vector2 mScale;
        Color   mColor;
        
	    public Vector2 mPosition;
	    public Vector2 mOrigin;

        Color[] mFullTextureData;

        bool mIsLooping;
        /* End of Attribut Declaration */

	    /* Constructors */
	    public void Load(string asset, int frameCount, int framesPerSec)
	    {
		    mFrameCount = frameCount;
            mRowCount = 1;
            mTotalFrame = frameCount;
		    mTexture = LoadAsset(asset);
		    mOpacity = 1.0f;
            mColor = Color.White;

		    // Float division, so 10 frames per second gives 0.1 s; 0 gives positive infinity, and
		    // Update then never steps.
		    mTimePerFrame = (float)1 / framesPerSec;
		    mCurrentFrame = 0;
            mCurrentRow = 0;
		    mCurrentTotalFrame = 0;
		    mTotalElapsed = 0;
		    mIsPaused = false;

		    // Integer division: a 512-pixel sheet of 4 columns gives 128; a frameCount of 0 throws
		    // DivideByZeroException.
		    mFrameWidth = mTexture.Width / frameCount; // Calculate subrect width.
		    mFrameHeight = mTexture.Height;

		    // Centres the origin on one cell, so Draw puts the cell's middle at the given
		    // position.
		    mOrigin = new Vector2(mFrameWidth / 2f, mFrameHeight / 2f);

            mIsLooping = true;
        }
        public void Load(string asset, int frameCount, int framesPerSec, bool isLooping)
        {
            mFrameCount = frameCount;
            mRowCount = 1;
            mTotalFrame = frameCount;
            mOpacity = 1.0f;
            mColor = Color.White;

            mTexture = LoadAsset(asset);

            mTimePerFrame = (float)1 / framesPerSec;
            mCurrentFrame = 0;
            mCurrentRow = 0;
            mCurrentTotalFrame = 0;
            mTotalElapsed = 0;
            mIsPaused = false;

            mFrameWidth = mTexture.Width / mFrameCount; // Calculate subrect width.
            mFrameHeight = mTexture.Height;

            mOrigin = new Vector2(mFrameWidth / 2f, mFrameHeight / 2f);
            mIsLooping = isLooping;
        }
        /// <summary>
        /// Grid overload: totalFrame cells are read row by row from frameCount columns and rowCount
        /// rows; the other two overloads are its one-row case, with totalFrame equal to frameCount.
        /// </summary>
        public void Load(string asset, int totalFrame, int frameCount, int rowCount, int framesPerSec, bool isLooping)
        {
            mFrameCount = frameCount;
            mRowCount = rowCount;
            mTotalFrame = totalFrame;
            mOpacity = 1.0f;
            mTexture = LoadAsset(asset);
            mColor = Color.White;

            mTimePerFrame = (float)1 / framesPerSec;
            mCurrentFrame = 0;
            mCurrentRow = 0;
            mCurrentTotalFrame = 0;
            mTotalElapsed = 0;
            mIsPaused = false;

            mFrameWidth = mTexture.Width / frameCount; // Calculate subrect width.
            mFrameHeight = mTexture.Height / rowCount;

            mOrigin = new Vector2(mFrameWidth / 2f, mFrameHeight / 2f);
            mIsLooping = isLooping;
        }
        /* END OF CONSTRUCTORS*/

   	    /* METHODS */ 
        /* Sprite Methods */
        private Texture2D LoadAsset(string asset)
	    {
		    return Game1.contentManager.Load<Texture2D>(asset);
	    }

	    public void Update(GameTime gameTime)
	    {
		    // Takes its own frame time from gameTime; Milliseconds is a whole number, so 16.7 ms
		    // counts as 0.016 s.
		    float deltaTime = (float)gameTime.ElapsedGameTime.Milliseconds / 1000.0f;

		    // A single-cell sprite never animates, and at most one cell is stepped per call,
		    // however much time has passed.
		    if( mIsPaused == false && mTotalFrame > 1)
		    {
			    mTotalElapsed += deltaTime;

			    if( mTotalElapsed > mTimePerFrame )
			    {

                    if (mIsLooping)
                    {
                        // Trace with 4 columns, 2 rows and 6 cells: the steps show (1,0), (2,0)
                        // and (3,0); then the column wraps to 0 and the row moves on, giving (0,1)
                        // and then (1,1). The sixth step makes the counter 6, so the cursor
                        // returns to (0,0) and mIsFinishedPlaying is set.
                        if ( ++mCurrentTotalFrame < mTotalFrame)
                        {
                            mIsFinishedPlaying = false;

                            mCurrentFrame++;
                            mCurrentFrame %= mFrameCount;

                            mTotalElapsed -= mTimePerFrame;

                            if (mCurrentFrame == 0 && mCurrentRow < mRowCount - 1)
                            {
                                mCurrentRow++;
                            }
                            else if (mCurrentFrame == 0 && mCurrentRow == mRowCount - 1)
                            {
                                // The row goes back to 0 here only when every row is full, that
                                // is, when mTotalFrame equals columns times rows.
                                mCurrentRow = 0;
                            }
                        }
                        else
                        {
                            mCurrentFrame = 0;
                            mCurrentRow   = 0;
                            mCurrentTotalFrame = 0;
                            mIsFinishedPlaying = true;
                        }
                    }
                    else
                    {
                        if (++mCurrentTotalFrame < mTotalFrame)
                        {
                            mCurrentFrame++;
                            mCurrentFrame %= mFrameCount;

                            mTotalElapsed -= mTimePerFrame;

                            if (mCurrentFrame == 0 && mCurrentRow < mRowCount - 1)
                            {
                                mCurrentRow++;
                            }
                            else if (mCurrentFrame == 0 && mCurrentRow == mRowCount - 1)
                            {
                                mCurrentRow = 0;
                            }

                        }
                        else
                        {
                            // Holds the last cell: with 4 columns, 2 rows and 6 cells, the column
                            // is 6 - 4 - 1 = 1 on row 1. The counter stays at mTotalFrame, so
                            // later calls land here again and the sprite stays on that cell until
                            // Reset.
                            mCurrentFrame = mTotalFrame - (mFrameCount * (mRowCount - 1)) - 1;
                            mCurrentRow = mRowCount - 1;
                            mCurrentTotalFrame = mTotalFrame;
                            mIsFinishedPlaying = true;
                        }
                    }
			    }
		    }
	    }

	    public void Draw()
	    {
		    Draw(mCurrentFrame, mCurrentRow, mPosition, mRotation);
	    }
	    
	    public void Draw(Vector2 position)
	    {
		    Draw(mCurrentFrame, mCurrentRow, position, mRotation);
	    }

        public void Draw(Vector2 position, float rotation)
        {
		    Draw(mCurrentFrame, mCurrentRow, position, rotation);
	    }

	    void Draw(int frame, int row, Vector2 position, float rotation)
	    {
		    // Cell rectangle in the sheet: column 2, row 1 of 128-by-64 cells starts at (256, 64).
		    Rectangle sourcerect = new Rectangle( mFrameWidth * frame, row * mFrameHeight, mFrameWidth, mFrameHeight );

		    // Position is floored to whole pixels: 10.7 becomes 10 and -0.3 becomes -1.
		    Game1.spriteBatch.Draw(mTexture, new Vector2((int)Math.Floor(position.X), (int)Math.Floor(position.Y)), 
					    sourcerect, mColor, rotation,  mOrigin, mScale, mSpriteEffects, mDepth);
	    }

        /// <summary>
        /// Outlines the box with four one-pixel lines, stretching a 1-by-1 white texture made on
        /// each call over the top, bottom, right and left edges; the overload below tints the lines
        /// with the given colour.
        /// </summary>
        public static void DrawBoundingBox(BoundingBox boundingBox)
        {
            Texture2D texture;
            texture = new Texture2D(Game1.graphics.GraphicsDevice, 1, 1);
            texture.SetData(new[] { Color.White });

            Game1.spriteBatch.Draw(texture, new Rectangle((int)boundingBox.Min.X, (int)boundingBox.Min.Y, (int)boundingBox.Width, 1), Color.White);
            Game1.spriteBatch.Draw(texture, new Rectangle((int)boundingBox.Min.X, (int)boundingBox.Max.Y, (int)boundingBox.Width, 1), Color.White);
            Game1.spriteBatch.Draw(texture, new Rectangle((int)boundingBox.Max.X, (int)boundingBox.Min.Y, 1, (int)boundingBox.Height), Color.White);
            Game1.spriteBatch.Draw(texture, new Rectangle((int)boundingBox.Min.X, (int)boundingBox.Min.Y, 1, (int)boundingBox.Height), Color.White);
        }

        public static void DrawBoundingBox(BoundingBox boundingBox, Color color)
        {
            Texture2D texture;
            texture = new Texture2D(Game1.graphics.GraphicsDevice, 1, 1);
            texture.SetData(new[] { Color.White });

            Game1.spriteBatch.Draw(texture, new Rectangle((int)boundingBox.Min.X, (int)boundingBox.Min.Y, (int)boundingBox.Width, 1), color);
            Game1.spriteBatch.Draw(texture, new Rectangle((int)boundingBox.Min.X, (int)boundingBox.Max.Y, (int)boundingBox.Width, 1), color);
            Game1.spriteBatch.Draw(texture, new Rectangle((int)boundingBox.Max.X, (int)boundingBox.Min.Y, 1, (int)boundingBox.Height), color);
            Game1.spriteBatch.Draw(texture, new Rectangle((int)boundingBox.Min.X, (int)boundingBox.Min.Y, 1, (int)boundingBox.Height), color);
        }
        /* End of Sprite Methods */

       	/* Getters & Setters */
        public bool IsPaused
        {
            get { return mIsPaused; }
        }

        public SpriteEffects SpriteEffects
        {
            get { return mSpriteEffects; }
            set { mSpriteEffects = value; }
        }

        public int Width
        {
            get { return mFrameWidth; }
        }
        public int Height
        {
            get { return mFrameHeight; }
        }

        public float Rotation
        {
            get { return mRotation; }
            set { mRotation = value; }
        }

        public Vector2 Scale
        {
            get { return mScale; }
            set { mScale = value; }
        }

        public float Depth
        {
            get { return mDepth; }
            set { mDepth = value; }
        }

        public Color Color
        {
            get { return mColor; }
            set { mColor = value; }
        }

        public float Opacity
        {
            get { return mOpacity; }
            set 
            { 
                mOpacity = value;
                // Keeps the red, green and blue of the current colour and replaces alpha with the
                // new opacity; a later Load sets the colour back to white.
                mColor = new Color(mColor.ToVector3().X, mColor.ToVector3().Y, 
                                   mColor.ToVector3().Z, mOpacity);
            }
        }

        public Vector2 Position
        {
            get { return mPosition; }
            set { mPosition = value; }
        }

        public float PositionX
        {
            get { return mPosition.X; }
            set { mPosition.X = value; }
        }
        
        public float PositionY
        {
            get { return mPosition.Y; }
            set { mPosition.Y = value; }
        }

        public Vector2 Origin
        {
            get { return mOrigin; }
            set { mOrigin = value; }
        }

        public bool IsFinishedPlaying
        {
            get { return mIsFinishedPlaying; }
        }

        /// <summary>
        /// Stored as seconds per frame: setting 20 stores 0.05, and reading returns 1 divided by
        /// that.
        /// </summary>
        public float FPS
        {
            get { return 1.0f / mTimePerFrame; }
            set { mTimePerFrame = 1.0f / value; }
        }

        public Color[] TextureData
        {
            // Indexed by row and column, so this returns the cell currently shown; empty until
            // BuildTextureData has run.
            get { return mTextureData[mCurrentRow * mFrameCount + mCurrentFrame]; }
        }

        public int CurrentFrame
        {
            get { return mCurrentFrame; }
            // Sets the column only; the row and the step counter are left as they are.
            set { mCurrentFrame = value; }
        }

        public int CurrentTotalFrame
        {
            get { return mCurrentTotalFrame; }
            set { mCurrentTotalFrame = value; }
        }

        public int TotalFrame
        {
            get { return mTotalFrame; }
        }
        /* End of Getters & Setters */
    
        /* Sprite Methods */
        public void DisableCenteredOrigin()
        {
            // With a zero origin, Draw places the cell's top-left corner at the position, and
            // GetBoundingBox takes its first branch.
            mOrigin = new Vector2(0, 0);
        }

        public void SetBottomCenteredOrigin()
        {
            // A 128-by-64 cell gets origin (64, 64), so the position marks the middle of its
            // bottom edge.
            mOrigin = new Vector2(mFrameWidth / 2f, mFrameHeight);
        }

	    /// <summary>
	    /// Rewinds to the first cell and clears the finished flag but keeps the paused state; Stop
	    /// pauses and then rewinds, so Play is needed to run it again.
	    /// </summary>
	    public void Reset()
	    {
		    mCurrentFrame = 0;
		    mCurrentTotalFrame = 0;
            mCurrentRow = 0;
            mTotalElapsed = 0;
            mIsFinishedPlaying = false;
	    }

        public void Stop()
        {
            Pause();
            Reset();
        }

        public void Play()
        {
            mIsPaused = false;
        }

        public void Pause()
        {
            mIsPaused = true;
        }

        public void BuildTextureData()
        {
            // The whole sheet's pixels go into mFullTextureData first; then the cells are copied
            // row by row, so the cell at column x and row y sits at index y * frameCount + x, the
            // order TextureData reads.
            mFullTextureData = new Color[mTexture.Width * mTexture.Height];
            mTexture.GetData<Color>(mFullTextureData);

            for (int y = 0; y < mRowCount; y++)
            {
                for (int x = 0; x < mFrameCount; x++)
                {
                    Color[] data = new Color[mFrameWidth * mFrameHeight];
                    // With 32-by-32 cells, column 2 of row 1 is read from the rectangle (64, 32,
                    // 32, 32).
                    mTexture.GetData<Color>(0, new Rectangle(x * mFrameWidth, y * mFrameHeight,
                        mFrameWidth, mFrameHeight), data, 0, mFrameWidth * mFrameHeight);
                    mTextureData.Add(data);
                }
            }
        }

        public void Swap(string asset, int totalFrame, int frameCount, int rowCount, int framesPerSec, bool isLooping)
        {
            Load(asset, totalFrame, frameCount, rowCount, framesPerSec, isLooping);
            // Load does not touch the finished flag, so it is cleared here; Load also unpauses, so
            // Swap resumes a paused sprite.
            mIsFinishedPlaying = false;
        }

        public Rectangle GetBoundingBox()
        {
            // Uses the unscaled cell size, shifted back by a non-zero origin: position (100, 50),
            // origin (16, 16) and 32-by-32 cells give (84, 34, 32, 32).
            if (mOrigin == Vector2.Zero)
            {
                return new Rectangle((int)Position.X, (int)Position.Y, mFrameWidth, mFrameHeight);
            }
            else
            {
                return new Rectangle((int)Position.X - (int)mOrigin.X, (int)Position.Y - (int)mOrigin.Y, mFrameWidth, mFrameHeight);
            }
        }

        /// <summary>
        /// Draws the given source rectangle of the texture at mPosition instead of the current
        /// cell, with the sprite's own rotation, origin, scale, colour and depth.
        /// </summary>
        public void Draw(Rectangle rect)
        {
            Draw(mCurrentFrame, mCurrentRow, mPosition, mRotation, rect);
        }

        void Draw(int frame, int row, Vector2 position, float rotation, Rectangle sourcerect)
        {
            Game1.spriteBatch.Draw(mTexture, new Vector2((int)Math.Floor(position.X), (int)Math.Floor(position.Y)),
                        sourcerect, mColor, rotation, mOrigin, mScale, mSpriteEffects, mDepth);
        }
        /* END OF SPRITE METHODS */
    }
}

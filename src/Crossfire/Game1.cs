#region Using Statements
using System;

using Microsoft.Xna.Framework;	// both XNA framework and XNA Framework for the Xbox 360 need these two - Links references to the Framework namespaces.
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;	// except this one is only for Xbox 360 to support music and videos being integrated. 
#endregion

namespace Crossfire
{
	/// <summary>
	/// This is the main type for your game
	/// </summary>
	public class Game1 : Microsoft.Xna.Framework.Game
	{
        /* Contants Declaration */
        public const int SCREEN_WIDTH = 1100;
        /// <summary>
        /// Extra width to the right of the playfield reserved for the GUI panel; the back buffer is
        /// SCREEN_WIDTH plus this.
        /// </summary>
        public const int SCREEN_WIDTH_GUI = 180;
        public const int SCREEN_HEIGHT = 720;

        /// <summary>
        /// Playfield margins in pixels: 60 from the left, right and top, 100 from the bottom, so
        /// with 1100x720 the box runs 60..1040 by 60..620.
        /// </summary>
        public const int BOUNDARY_LEFT = 0 + 60;
        public const int BOUNDARY_RIGHT = SCREEN_WIDTH - 60;
        public const int BOUNDARY_TOP = 0 + 60;
        public const int BOUNDARY_BOTTOM = SCREEN_HEIGHT - 100;

        public enum Faction
        {
            ALLIES = 0,
            AXIS
        }

        /// <summary>
        /// One shared generator so every caller draws from the same sequence.
        /// </summary>
        public static Random mRandom = new Random();
        /// <summary>
        /// Set by Level when a run ends; while true, Update moves play on to the stat board. The
        /// high score is stored once, when the name is entered.
        /// </summary>
        public static bool mGameOver = false;
        /// <summary>
        /// True while play is paused by Escape or Start; it decides whether the next press pauses
        /// or resumes.
        /// </summary>
        public static bool mHasPressedOnce = false;

		/* Attribut Declaration */
		public static GraphicsDeviceManager graphics;
		// A SpriteBatch, which is our main rendering container for all 2D images/sprites/text/etc.
		public static SpriteBatch spriteBatch;
		// Container for all our pictures, sounds, etc.
		public static ContentManager contentManager;

		// To track our gameLoop.
		public static float mDeltaTime;

        // To track our key state.
        public static KeyboardState mPreviousKeyboardState;
        /// <summary>
        /// Previous and current states are kept so a press counts only on the frame the key or
        /// button goes down.
        /// </summary>
        public static KeyboardState mCurrentKeyboardState;
        public static GamePadState mPreviousGamePadState;
        public static GamePadState mCurrentGamePadState;

        public static SpriteFont mFontDefault;
        public static SpriteFont mGunplayFont;
        public static SpriteFont mTipFont;

        /// <summary>
        /// Both are created in LoadContent, so Update and Draw must not run before it.
        /// </summary>
        Level mLevel;
        GUIScreen mGUIScreen;

		public Game1()
		{
			graphics = new GraphicsDeviceManager( this );

            // The window is 1280x720: the 1100-pixel playfield plus the 180-pixel GUI strip.
            graphics.PreferredBackBufferWidth = SCREEN_WIDTH + SCREEN_WIDTH_GUI;
			graphics.PreferredBackBufferHeight = SCREEN_HEIGHT;
			
			Content.RootDirectory = "Content";

			IsMouseVisible = false;
		}

		/// <summary>
		/// Allows the game to perform any initialization it needs to before starting to run.
		/// This is where it can query for any required services and load any non-graphic
		/// related content.  Calling base.Initialize will enumerate through any components
		/// and initialize them as well.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
		}

		/// <summary>
		/// LoadContent will be called once per game and is the place to load
		/// all of your content.
		/// </summary>
		protected override void LoadContent()
		{
			// Create a new SpriteBatch, which can be used to draw textures.
			contentManager = Content;
			// Created before Level and GUIScreen load, since their content and drawing go through
			// these statics.
			spriteBatch = new SpriteBatch( GraphicsDevice );
			
			//LOAD OTHER CONTENT.
            mFontDefault = Content.Load<SpriteFont>("GUI\\DefaultFont");
            mGunplayFont = Content.Load<SpriteFont>("GUI\\GunplayFont");
            mTipFont = Content.Load<SpriteFont>("GUI\\TipFont");

            // contentManager must be assigned first: Sprite.Load reads Game1.contentManager.
            mLevel = new Level();
            mLevel.LoadContent();

            mGUIScreen = new GUIScreen();
            mGUIScreen.LoadContent();

            SoundManager.LoadContent(contentManager);
		}

		/// <summary>
		/// UnloadContent will be called once per game and is the place to unload
		/// all content.
		/// </summary>
		protected override void UnloadContent()
		{
			// none
		}

		/// <summary>
		/// Allows the game to run logic such as updating the world,
		/// checking for collisions, gathering input, and playing audio.
		/// </summary>
		/// <param name="gameTime">Provides a snapshot of timing values.</param>
		protected override void Update(GameTime gameTime)
		{
            #region Input Controller Handling
            // SET PREVIOUS INPUT STATE TO BE CURRENT INPUT STATE.
            mPreviousKeyboardState = mCurrentKeyboardState;
            // Copy current to previous before reading the new state, or the edge test below never
            // sees a change.
            mCurrentKeyboardState = Keyboard.GetState();

            // SET PREVIOUS INPUT STATE TO BE CURRENT INPUT STATE.
            mPreviousGamePadState = mCurrentGamePadState;
            mCurrentGamePadState = GamePad.GetState(PlayerIndex.One);

            // First press while playing pauses; a press is an Escape or Start going down this
            // frame and not the last.
            if ((
                (mCurrentKeyboardState.IsKeyDown(Keys.Escape) && !mPreviousKeyboardState.IsKeyDown(Keys.Escape)) ||
                (mCurrentGamePadState.Buttons.Start == ButtonState.Pressed && mPreviousGamePadState.Buttons.Start != ButtonState.Pressed)) &&
                !mHasPressedOnce)
            {
                // Outside INGAME a first press does nothing and mHasPressedOnce stays false.
                if (mGUIScreen.mGUIState == GUIScreen.GUIState.INGAME)
                {
                    mHasPressedOnce = true; 
                    mGUIScreen.mGUIState = GUIScreen.GUIState.PAUSE;
                }
            }
            else if (((mCurrentKeyboardState.IsKeyDown(Keys.Escape) && !mPreviousKeyboardState.IsKeyDown(Keys.Escape)) ||
                (mCurrentGamePadState.Buttons.Start == ButtonState.Pressed && mPreviousGamePadState.Buttons.Start != ButtonState.Pressed)) &&
                mHasPressedOnce)
            {
                // Second press resumes from any screen and forces INGAME even if the GUI moved to
                // another state.
                mHasPressedOnce = false;
                mGUIScreen.mGUIState = GUIScreen.GUIState.INGAME;
            }
            #endregion


			// timing control
			mDeltaTime = (float)gameTime.ElapsedGameTime.Milliseconds / 1000.0f;


            // UPDATE GAME LOGIC
            if (mGUIScreen.mGUIState == GUIScreen.GUIState.EXIT)
            {
                // EXIT is checked before any update so nothing runs in the frame the game quits.
                Exit();
            }
            else if (mGUIScreen.mGUIState != GUIScreen.GUIState.INGAME)
            {
                    // UPDATE GUI SCREEN.
                mGUIScreen.Update(gameTime);
            }
            else
            {
                // UPDATE GUI SCREEN.
                mGUIScreen.Update(gameTime);

                // UPDATE LEVEL.
                mLevel.Update(gameTime);
            }

            // Keeps the player at 550,360, the playfield centre, while the main menu is showing.
            if (mGUIScreen.mGUIState == GUIScreen.GUIState.MAIN_MENU)
            {
                Level.mPlayer.mPosition = new Vector2(550.0f, 360.0f);
            }

            if (mGameOver)
            {
                // Only moves to the score board from INGAME, so a pause or menu state is kept.
                if (mGUIScreen.mGUIState == GUIScreen.GUIState.INGAME)
                {
                    mGUIScreen.mGUIState = GUIScreen.GUIState.STATBOARD;
                }
            }

			base.Update( gameTime );
		}

		/// <summary>
		/// This is called when the game should draw itself.
		/// </summary>
		/// <param name="gameTime">Provides a snapshot of timing values.</param>
		protected override void Draw( GameTime gameTime )
		{
			GraphicsDevice.Clear( Color.Black);
            
            // Menu and score screens draw only the GUI; the level is skipped.
            if (mGUIScreen.mGUIState != GUIScreen.GUIState.INGAME && mGUIScreen.mGUIState != GUIScreen.GUIState.PAUSE)
            {
                spriteBatch.Begin();
                    mGUIScreen.Draw(gameTime);
                spriteBatch.End();
            }
            else if (mGUIScreen.mGUIState != GUIScreen.GUIState.PAUSE)
            {
                // BackToFront sorts by each sprite's depth, so objects with higher depth values
                // are drawn first and end up behind.
                spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);
                    // DRAW MAP.
                    mLevel.Draw(gameTime);
                spriteBatch.End();

                // HUD goes in its own batch after the map so it always draws over it.
                spriteBatch.Begin();
                    // DRAW HUD.
                    mLevel.DrawHUD(gameTime);
                spriteBatch.End();
            }
            else if(mGUIScreen.mGUIState == GUIScreen.GUIState.PAUSE)
            {
                // Paused frame uses the default deferred batch, so draw order, not depth, decides
                // layering and the GUI lands on top.
                spriteBatch.Begin();
                    mLevel.Draw(gameTime);
                    // DRAW HUD.
                    mLevel.DrawHUD(gameTime);

                    mGUIScreen.Draw(gameTime);
                spriteBatch.End();
            }

            base.Draw( gameTime );

		}
	}
}

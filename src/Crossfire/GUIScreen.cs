/*
 * Runs the game's menu flow as one state machine. It covers the splash fade, the main menu, the
 * shared options and pause screen, credits, the high score board, the end-of-run stat board with
 * name entry, and the intro comic strip that leads into play. Update reads keyboard and gamepad
 * presses by comparing Game1's current and previous states, changes mGUIState and its sub-states,
 * and drives SoundManager. Draw then renders whichever screen mGUIState names. Several flags are
 * static and shared with other code, notably mFadeInOut, mHasPressedPlayButton, mNextComicPage and
 * the tip flag. LoadContent must run once before the first Update or Draw, because it creates
 * every sprite and the shared fade.
 */
using System.Linq;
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
    /// Screen changes all live in Update's if/else chain on mGUIState, so a new screen needs a
    /// GUIState value, an Update branch and a Draw branch. The chain runs once per frame, so a
    /// state set in one branch is not handled by its own branch until the next frame. The
    /// exceptions are the music check and the focus-sound check at the end of Update, which already
    /// see the new state.
    /// </summary>
    class GUIScreen
    {
        #region
        /// <summary>
        /// Update and Draw branch on this once per frame.
        /// </summary>
        public enum GUIState
        {
            SPLASH_SCREEN,
            MAIN_MENU,
            INSTRUCTION,
            OPTION_MENU,
            HIGHSCORE,
            CREDITS,
            INGAME,
            PAUSE,
            COMIC_STRIP,
            RESULT_SCREEN,
            FADE,
            STATBOARD,
            ENTER_NAME,
            EXIT
        }
        /// <summary>
        /// The HIGHSCORE branch of Update picks this every frame from mMainMenuState. Draw renders
        /// both values the same way; only Update's exit path differs between them.
        /// </summary>
        public enum HighscoreState
        {
            VIEW_HIGHSCORE,
            ENTER_HIGHSCORE
        }
        /// <summary>
        /// Starts on the splash screen. No branch in this class assigns SPLASH_SCREEN again, so the
        /// splash runs once per instance.
        /// </summary>
        public GUIState mGUIState = GUIState.SPLASH_SCREEN;


        #region Option Menu

        /// <summary>
        /// Up and Down step this enum with -- and ++, and the wrap in Update relies on START being
        /// first and EXIT last. TOTAL is one past EXIT, so Down from EXIT briefly holds TOTAL
        /// before the wrap turns it into START.
        /// </summary>
        public enum MainMenuState
        {
            START,
            HIGHSCORE,
            OPTION_MENU,
            CREDITS,
            EXIT,
            TOTAL
        }
        /// <summary>
        /// Also read outside the main menu. The CREDITS value gates leaving the credits screen, and
        /// HIGHSCORE versus START decides whether the high score board opens in view mode or enter
        /// mode.
        /// </summary>
        public MainMenuState mMainMenuState = MainMenuState.START;

        public HighscoreState mHighscoreState = HighscoreState.VIEW_HIGHSCORE;

        /// <summary>
        /// Shared by the options screen and the pause screen. Navigation skips QUIT_GAME on the
        /// options screen, so that row is reachable only while paused. TOTAL is one past QUIT_GAME
        /// and wraps back to BGM_VOLUME.
        /// </summary>
        public enum OptionMenuState
        {
            BGM_VOLUME,
            SFX_VOLUME,
            BACK,
            QUIT_GAME,
            TOTAL
        }
        /// <summary>
        /// Reset to BGM_VOLUME whenever Back or Quit is confirmed, so each visit opens with the
        /// music row selected.
        /// </summary>
        public OptionMenuState mOptionMenuState = OptionMenuState.BGM_VOLUME;

        #endregion
        #endregion

        // Background positions
        private Vector2 mSqueakyToyPos = new Vector2(500, 210);
        private Vector2 mBlackBackgroundPos = new Vector2(0, 0);
        private Vector2 mOptionMenuPos = new Vector2(670, 340);
        /// <summary>
        /// An X of 670 is the zero-volume slot for both indicators. LoadContent adds one
        /// mVolumeIndicatorXMovement per volume level, so a loaded volume of 0.5 gives level 5 and
        /// X = 670 + 5 × 34 = 840. The Left and Right handlers then move the indicator one step per
        /// press, so these two fields are live state rather than constants.
        /// </summary>
        private Vector2 mBGMVolumeIndicatorPos = new Vector2(670, 217);
        private Vector2 mSFXVolumeIndicatorPos = new Vector2(670, 273);
        private Vector2 mBackButtonPos = new Vector2(630, 570);
        private Vector2 mQuitButtonPos = new Vector2(880, 570);
        private Vector2 mOptionHighlightPos = new Vector2(300, 400);
        private Vector2 mBackgroundPos = new Vector2(0, 0);
        private Vector2 mPlayButtonSpritePos = new Vector2(460, 360);
        private Vector2 mHiscoreButtonSpritePos = new Vector2(460, 428);
        private Vector2 mOptionButtonSpritePos = new Vector2(460, 496);
        private Vector2 mCreditsButtonSpritePos = new Vector2(460, 564);
        private Vector2 mExitButtonSpritePos = new Vector2(460, 632);

        /// <summary>
        /// Same coordinates as the unselected buttons above, so the "on" sprite takes the place of
        /// the "off" sprite in the same spot.
        /// </summary>
        private Vector2 mPlayButtonSelectedSpritePos = new Vector2(460, 360);
        private Vector2 mHiscoreButtonSelectedSpritePos = new Vector2(460, 428);
        private Vector2 mOptionButtonSelectedSpritePos = new Vector2(460, 496);
        private Vector2 mCreditsButtonSelectedSpritePos = new Vector2(460, 564);
        private Vector2 mExitButtonSelectedSpritePos = new Vector2(460, 632);

        private Vector2 mHighscoreBoardPos = new Vector2(400, 10);
        private Vector2 mHighScoreBackButtonPos = new Vector2(900, 660);

        private Vector2 mStatsBoardPos = new Vector2(200, 60);
        private Vector2 mStatsBackButtonPos = new Vector2(1000, 660);

        private Vector2 mEnterNameBoardPos = new Vector2(640, 260);

        private Vector2 mCreditsPos = new Vector2(650, 360);
        private Vector2 mCreditsBackButtonPos = new Vector2(1040, 660);

        Vector2 mTipBoardPos = new Vector2(1025, 90);

        /// <summary>
        /// Adds up Game1.mDeltaTime while a comic page is shown and is cleared when the page times
        /// out. Once it passes mComicTimerLimit, the page hands over to a fade.
        /// </summary>
        float mComicTimerDelay = 0;
        float mComicTimerLimit = 7.5f;
        /// <summary>
        /// Pixel distance the volume indicator moves for one 0.1 volume step, so ten steps span 340
        /// pixels from the base X.
        /// </summary>
        int mVolumeIndicatorXMovement = 34;

        /// <summary>
        /// Index of the comic page on screen, 0 to 3 for the four pages; reaching 4 ends the comic
        /// and starts play. Only the FADE branch advances it, once a fade-in has finished and
        /// mNextComicPage is set.
        /// </summary>
        public int mComicPage = 0;

        // Sprites to be displayed ingame
        private Sprite mSqueakyToySprite;
        private Sprite mBlackBackgroundSprite;
        private Sprite mOptionMenuSprite;
        private Sprite mOptionMenuXboxSprite;
        private Sprite mComicPage1, mComicPage2, mComicPage3, mComicPage4;
        private Sprite mBGMVolumeIndicatorSprite;
        private Sprite mSFXVolumeIndicatorSprite;
        private Sprite mBackButtonSprite;
        private Sprite mResumeButtonSprite;
        private Sprite mQuitButtonSprite;
        private Sprite mOptionHighlightSprite;
        private Sprite mSelectedBackButtonSprite;
        private Sprite mSelectedResumeButtonSprite;
        private Sprite mSelectedQuitButtonSprite;
        private Sprite mSelectedVolumeBarSprite;

        private Sprite mBackgroundSprite;
        private Sprite mPlayButtonSprite;
        private Sprite mHiScoreButtonSprite;
        private Sprite mCreditsButtonSprite;
        private Sprite mOptionButtonSprite;
        private Sprite mExitButtonSprite;
        private Sprite mPlayButtonSelectedSprite;
        private Sprite mHiScoreButtonSelectedSprite;
        private Sprite mCreditsButtonSelectedSprite;
        private Sprite mOptionButtonSelectedSprite;
        private Sprite mExitButtonSelectedSprite;

        private Sprite mHighscoreBoardSprite;
        private Sprite mHighScoreBackButtonSprite;

        private Sprite mStatsBoardSprite;

        private Sprite mEnterNameBoardSprite;
        /// <summary>
        /// Created when the stat board is confirmed, which is the only way into ENTER_NAME in this
        /// class. The ENTER_NAME branches of Update and Draw depend on that step having happened
        /// first.
        /// </summary>
        private KeyboardInput mKeyboardInput;

        private Sprite mCreditsSprite;
        private Sprite mCreditsBackButtonSprite;

        Sprite mTipBoardSprite;

        // Music and SFX volumes
        private int mBGMVolume;
        /// <summary>
        /// Whole-number volume levels from 0 to 10 that mirror SoundManager's 0.0 to 1.0 volumes.
        /// They are drawn as the numbers beside the bars, and the Left and Right handlers keep them
        /// in step and pin them at 0 and 10.
        /// </summary>
        private int mSFXVolume;

        // Check if input was from keyboard or gamepad
        private int mPlatform;

        /// <summary>
        /// Shared static fade, driven by the splash, FADE and COMIC_STRIP branches. Each use resets
        /// it with SetToDefault and then sets mFadeIn or mFadeOut to choose the direction before
        /// updating it.
        /// </summary>
        public static FadeInOut mFadeInOut;

        /// <summary>
        /// Loads each sprite by content path and places the volume indicators from SoundManager's
        /// current volumes. The indicator positions are added to rather than assigned, so this
        /// expects a single call; a second call would shift them again. The fade is created last
        /// and primed to fade out, which the splash branch of Update uses first.
        /// </summary>
        public void LoadContent()
        {
            mBackgroundSprite = new Sprite();
            mBackgroundSprite.Load("GUI\\Buttons\\bg_mainmenu", 1, 1);
            // Full-screen art and the main menu buttons call DisableCenteredOrigin, while the
            // option panel, volume indicators and small buttons keep the Sprite default. Their
            // position fields are laid out for whichever origin each sprite uses.
            mBackgroundSprite.DisableCenteredOrigin();

            mSqueakyToySprite = new Sprite();
            mSqueakyToySprite.Load("GUI\\squeaky", 1, 1);
            mSqueakyToySprite.DisableCenteredOrigin();

            mBlackBackgroundSprite = new Sprite();
            mBlackBackgroundSprite.Load("GUI\\black screen", 1, 1);
            mBlackBackgroundSprite.DisableCenteredOrigin();

            mPlayButtonSelectedSprite = new Sprite();
            mPlayButtonSelectedSprite.Load("GUI\\Buttons\\btn_play on", 1, 1);
            mPlayButtonSelectedSprite.DisableCenteredOrigin();

            mPlayButtonSprite = new Sprite();
            mPlayButtonSprite.Load("GUI\\Buttons\\btn_play off", 1, 1);
            mPlayButtonSprite.DisableCenteredOrigin();

            mHiScoreButtonSelectedSprite = new Sprite();
            mHiScoreButtonSelectedSprite.Load("GUI\\Buttons\\btn_hiscore on", 1, 1);
            mHiScoreButtonSelectedSprite.DisableCenteredOrigin();

            mHiScoreButtonSprite = new Sprite();
            mHiScoreButtonSprite.Load("GUI\\Buttons\\btn_hiscore off", 1, 1);
            mHiScoreButtonSprite.DisableCenteredOrigin();

            mCreditsButtonSelectedSprite = new Sprite();
            mCreditsButtonSelectedSprite.Load("GUI\\Buttons\\btn_credits on", 1, 1);
            mCreditsButtonSelectedSprite.DisableCenteredOrigin();

            mCreditsButtonSprite = new Sprite();
            mCreditsButtonSprite.Load("GUI\\Buttons\\btn_credits off", 1, 1);
            mCreditsButtonSprite.DisableCenteredOrigin();

            mOptionButtonSelectedSprite = new Sprite();
            mOptionButtonSelectedSprite.Load("GUI\\Buttons\\btn_options on", 1, 1);
            mOptionButtonSelectedSprite.DisableCenteredOrigin();
            
            mOptionButtonSprite = new Sprite();
            mOptionButtonSprite.Load("GUI\\Buttons\\btn_options off", 1, 1);
            mOptionButtonSprite.DisableCenteredOrigin();

            mExitButtonSelectedSprite = new Sprite();
            mExitButtonSelectedSprite.Load("GUI\\Buttons\\btn_quit on", 1, 1);
            mExitButtonSelectedSprite.DisableCenteredOrigin();

            mExitButtonSprite = new Sprite();
            mExitButtonSprite.Load("GUI\\Buttons\\btn_quit off", 1, 1);
            mExitButtonSprite.DisableCenteredOrigin();

            mOptionMenuSprite = new Sprite();
            mOptionMenuSprite.Load("GUI\\gui_options", 1, 1);

            mOptionMenuXboxSprite = new Sprite();
            mOptionMenuXboxSprite.Load("GUI\\gui_options_xbox", 1, 1);

            mOptionHighlightSprite = new Sprite();
            mOptionHighlightSprite.Load("GUI\\option_highlight", 1, 1);

            mBGMVolumeIndicatorSprite = new Sprite();
            mBGMVolumeIndicatorSprite.Load("GUI\\Buttons\\sound_btn", 1, 1);

            mSFXVolumeIndicatorSprite = new Sprite();
            mSFXVolumeIndicatorSprite.Load("GUI\\Buttons\\sound_btn", 1, 1);

            mCreditsSprite = new Sprite();
            mCreditsSprite.Load("GUI\\gui_credits", 1, 1);

            mCreditsBackButtonSprite = new Sprite();
            mCreditsBackButtonSprite.Load("GUI\\Buttons\\btn_back", 1, 1);

            mBackButtonSprite = new Sprite();
            mBackButtonSprite.Load("GUI\\Buttons\\back1", 1, 1);
            // Plain and selected button sprites use different scales, 0.5 by 0.4 against 0.55 by
            // 0.45. A selected button is drawn over its plain one at the same position, so it
            // appears slightly larger.
            mBackButtonSprite.Scale = new Vector2(0.5f, 0.4f);

            mSelectedBackButtonSprite = new Sprite();
            mSelectedBackButtonSprite.Load("GUI\\Buttons\\back", 1, 1);
            mSelectedBackButtonSprite.Scale = new Vector2(0.55f, 0.45f);

            mResumeButtonSprite = new Sprite();
            mResumeButtonSprite.Load("GUI\\Buttons\\resume1", 1, 1);
            mResumeButtonSprite.Scale = new Vector2(0.5f, 0.4f);

            mSelectedResumeButtonSprite = new Sprite();
            mSelectedResumeButtonSprite.Load("GUI\\Buttons\\resume", 1, 1);
            mSelectedResumeButtonSprite.Scale = new Vector2(0.55f, 0.45f);

            mQuitButtonSprite = new Sprite();
            mQuitButtonSprite.Load("GUI\\Buttons\\quit1", 1, 1);
            mQuitButtonSprite.Scale = new Vector2(0.5f, 0.4f);

            mSelectedQuitButtonSprite = new Sprite();
            mSelectedQuitButtonSprite.Load("GUI\\Buttons\\quit", 1, 1);
            mSelectedQuitButtonSprite.Scale = new Vector2(0.55f, 0.45f);

            // The cast truncates toward zero: volumeBGM × 10 gives 5 for 0.5, and a value just
            // under a whole step drops to the lower level. The level times 34 pixels then sets the
            // indicator's offset from its base X.
            mBGMVolume = (int)(SoundManager.volumeBGM * 10.0f);
            mBGMVolumeIndicatorPos.X += mBGMVolume * mVolumeIndicatorXMovement;

            mSFXVolume = (int)(SoundManager.volumeSFX * 10.0f);
            mSFXVolumeIndicatorPos.X += mSFXVolume * mVolumeIndicatorXMovement;

            mHighscoreBoardSprite = new Sprite();
            mHighscoreBoardSprite.Load("GUI\\gui_score", 1, 1);
            mHighscoreBoardSprite.DisableCenteredOrigin();

            mHighScoreBackButtonSprite = new Sprite();
            mHighScoreBackButtonSprite.Load("GUI\\Buttons\\btn_back", 1, 1);

            mEnterNameBoardSprite = new Sprite();
            mEnterNameBoardSprite.Load("GUI\\initials", 1, 1);
            mEnterNameBoardSprite.DisableCenteredOrigin();

            mStatsBoardSprite = new Sprite();
            mStatsBoardSprite.Load("GUI\\gui_scoreboard", 1, 1);
            mStatsBoardSprite.DisableCenteredOrigin();

            mTipBoardSprite = new Sprite();
            mTipBoardSprite.Load("GUI\\tipframe", 1, 1);

            mComicPage1 = new Sprite();
            mComicPage1.Load("GUI\\comic_01", 1, 1);
            mComicPage1.DisableCenteredOrigin();

            mComicPage2 = new Sprite();
            mComicPage2.Load("GUI\\comic_02", 1, 1);
            mComicPage2.DisableCenteredOrigin();

            mComicPage3 = new Sprite();
            mComicPage3.Load("GUI\\comic_03", 1, 1);
            mComicPage3.DisableCenteredOrigin();

            mComicPage4 = new Sprite();
            mComicPage4.Load("GUI\\comic_04", 1, 1);
            mComicPage4.DisableCenteredOrigin();

            mFadeInOut = new FadeInOut();
            mFadeInOut.LoadContent();
            // The splash screen opens with this fade-out, and Update's splash branch tests
            // mFadeOut before anything else.
            mFadeInOut.mFadeOut = true;            
        }

        /// <summary>
        /// Handles exactly one screen branch per frame by testing mGUIState, then runs two checks
        /// that apply after any change of screen: starting the looping game music and playing the
        /// focus sound. Every input test compares this frame's state with the previous one, so a
        /// held key, button or stick acts once per press. A stick counts as pressed once it goes
        /// past ±0.3 on the axis being tested.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (mGUIState == GUIState.SPLASH_SCREEN)
            {
                // Fade in fade out
                if (mFadeInOut.mFadeOut && mFadeInOut.mFadeTimer <= mFadeInOut.mFadeDuration)
                {
                    // The splash runs in phases tracked by mHasSetFadeOpacity. While the first
                    // fade-out runs, the flag is set and the opacity forced to 400 once.
                    // Afterwards mSplashScreenDelay counts up; the set flag then fires the squeak
                    // sound and starts a fade-in exactly once by flipping to false, and the
                    // fade-in is updated until its timer passes the duration, when the main menu
                    // opens.
                    if (!mHasSetFadeOpacity)
                    {
                        mFadeInOut.mFadeOpacity = 400;
                        mHasSetFadeOpacity = true;
                    }

                    mFadeInOut.Update(gameTime);
                }
                else
                {
                    // Counts only once the fade-out has ended, so mSplashScreenLimit measures the
                    // pause between the fade-out and the fade-in, in Game1.mDeltaTime units.
                    mSplashScreenDelay += Game1.mDeltaTime;

                    if (mSplashScreenDelay > mSplashScreenLimit)
                    {
                        if (mHasSetFadeOpacity)
                        {
                            SoundManager.PlaySFX("SqueakyToy");
                            mFadeInOut.SetToDefault();
                            mHasSetFadeOpacity = false;
                            mFadeInOut.mFadeIn = true;
                        }

                        if (!mHasSetFadeOpacity)
                        {
                            if (mFadeInOut.mFadeIn && mFadeInOut.mFadeTimer <= mFadeInOut.mFadeDuration)
                            {
                                mFadeInOut.Update(gameTime);
                            }
                            else
                            {
                                mGUIState = GUIState.MAIN_MENU;
                            }
                        }
                    }
                }
            }
            else if (mGUIState == GUIState.MAIN_MENU)
            {
                // Requested on every main menu frame rather than once on entry, so the theme is
                // asked for again after returning from any submenu.
                SoundManager.PlayBGM("MainTheme");
                #region Keyboard and xbox check
                // Records which device last moved the menu cursor: 0 for the arrow keys, 1 for the
                // stick or D-pad. It starts at 0 and changes only here, so the options and pause
                // screens show the legend for whichever device was last used on the main menu.
                if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.Up) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.Up)
                    || Game1.mCurrentKeyboardState.IsKeyDown(Keys.Down) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.Down))
                    mPlatform = 0;
                else if (Game1.mCurrentGamePadState.ThumbSticks.Left.Y > 0.3f && !(Game1.mPreviousGamePadState.ThumbSticks.Left.Y > 0.3f)
                    || Game1.mCurrentGamePadState.ThumbSticks.Left.Y < -0.3f && !(Game1.mPreviousGamePadState.ThumbSticks.Left.Y < -0.3f)
                    || Game1.mCurrentGamePadState.DPad.Up == ButtonState.Pressed && Game1.mPreviousGamePadState.DPad.Up != ButtonState.Pressed && !mHasPressedPlayButton
                    || Game1.mCurrentGamePadState.DPad.Down == ButtonState.Pressed && Game1.mPreviousGamePadState.DPad.Down != ButtonState.Pressed && !mHasPressedPlayButton)
                    mPlatform = 1;
                #endregion
                #region Keyboard and xbox controller navigation
                #region Up
                // Once mHasPressedPlayButton is set, the D-pad no longer moves the cursor, but the
                // arrow keys and stick still do. The flag stays set until Quit from the pause
                // screen clears it.
                if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.Up) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.Up)
                    || Game1.mCurrentGamePadState.ThumbSticks.Left.Y > 0.3f && !(Game1.mPreviousGamePadState.ThumbSticks.Left.Y > 0.3f)
                    || Game1.mCurrentGamePadState.DPad.Up == ButtonState.Pressed && Game1.mPreviousGamePadState.DPad.Up != ButtonState.Pressed && !mHasPressedPlayButton)
                {
                    // A step can leave the enum range, below START or at TOTAL. The wrap at the
                    // end of this branch maps it back, after the Enter check below has already
                    // run.
                    mMainMenuState--;
                }
                #endregion

                #region Down
                if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.Down) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.Down)
                    || Game1.mCurrentGamePadState.ThumbSticks.Left.Y < -0.3f && !(Game1.mPreviousGamePadState.ThumbSticks.Left.Y < -0.3f)
                    || Game1.mCurrentGamePadState.DPad.Down == ButtonState.Pressed && Game1.mPreviousGamePadState.DPad.Down != ButtonState.Pressed && !mHasPressedPlayButton)
                {
                    mMainMenuState++;
                }
                #endregion
                
                if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.Enter) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.Enter)
                    || Game1.mCurrentGamePadState.Buttons.A == ButtonState.Pressed && Game1.mPreviousGamePadState.Buttons.A != ButtonState.Pressed)
                {
                    #region Game Start Button
                    // Plays the accept sound only on the first press, because
                    // mHasPressedPlayButton latches. It then heads into the comic: the fade is
                    // reset and set to fade in, the state becomes FADE, Level.mNewGame is flagged,
                    // and the main theme is swapped for the intro music.
                    if (mMainMenuState == MainMenuState.START)
                    {
                        if (!mHasPressedPlayButton)
                        {
                            SoundManager.PlaySFX("menu_accept");
                            mHasPressedPlayButton = true;
                        }

                        mGUIState = GUIState.FADE;
                        mFadeInOut.SetToDefault();
                        Level.mNewGame = true;
                        SoundManager.StopBGM("MainTheme");
                        mFadeInOut.mFadeIn = true;
                        SoundManager.PlayBGM("InGameStartBGM");
                    }
                    #endregion
                    #region Options Button
                    else if (mMainMenuState == MainMenuState.OPTION_MENU)
                    {
                        SoundManager.PlaySFX("menu_accept");
                        mGUIState = GUIState.OPTION_MENU;                        
                    }
                    #endregion
                    #region Highscore
                    else if (mMainMenuState == MainMenuState.HIGHSCORE)
                    {
                        SoundManager.PlaySFX("menu_accept");
                        mGUIState = GUIState.HIGHSCORE;
                    }
                    #endregion
                    #region Credits
                    else if (mMainMenuState == MainMenuState.CREDITS)
                    {
                        SoundManager.PlaySFX("menu_accept");
                        mGUIState = GUIState.CREDITS;
                    }
                    #endregion
                    #region Quit Button
                    else if (mMainMenuState == MainMenuState.EXIT)
                    {
                        SoundManager.PlaySFX("menu_accept");
                        mGUIState = GUIState.EXIT;
                    }
                    #endregion
                }

                #region Clamps
                // Wraps the cursor. Up from START lands on EXIT, and Down from EXIT goes through
                // TOTAL to START. Because this runs after the Enter check, a frame that both steps
                // past an end and presses Enter matches no button and selects nothing.
                if (mMainMenuState < MainMenuState.START)
                    mMainMenuState = MainMenuState.EXIT;

                if (mMainMenuState > MainMenuState.EXIT)
                    mMainMenuState = MainMenuState.START;

                #endregion
                #endregion
            }
            else if (mGUIState == GUIState.OPTION_MENU || mGUIState == GUIState.PAUSE)
            {
                #region Up
                // Up from BGM_VOLUME drops below the enum and is rewritten per screen: to BACK on
                // the options screen, or to QUIT_GAME while paused. A landing on QUIT_GAME on the
                // options screen is stepped back once more, so that row stays hidden there.
                if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.Up) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.Up)
                    || Game1.mCurrentGamePadState.ThumbSticks.Left.Y > 0.3f && !(Game1.mPreviousGamePadState.ThumbSticks.Left.Y > 0.3f)
                    || Game1.mCurrentGamePadState.DPad.Up == ButtonState.Pressed && Game1.mPreviousGamePadState.DPad.Up != ButtonState.Pressed)
                {
                    mOptionMenuState--;

                    if (mOptionMenuState == OptionMenuState.BGM_VOLUME - 1)
                    {
                        if (mGUIState == GUIState.OPTION_MENU)
                            mOptionMenuState = OptionMenuState.BACK;
                        else if (mGUIState == GUIState.PAUSE)
                            mOptionMenuState = OptionMenuState.QUIT_GAME;
                           
                    }

                    if (mGUIState == GUIState.OPTION_MENU && mOptionMenuState == OptionMenuState.QUIT_GAME)
                        mOptionMenuState--;
                }
                #endregion
                #region Down
                if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.Down) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.Down)
                    || Game1.mCurrentGamePadState.ThumbSticks.Left.Y < -0.3f && !(Game1.mPreviousGamePadState.ThumbSticks.Left.Y < -0.3f)
                    || Game1.mCurrentGamePadState.DPad.Down == ButtonState.Pressed && Game1.mPreviousGamePadState.DPad.Down != ButtonState.Pressed)
                {
                    // Down on the options screen skips QUIT_GAME: from BACK the value goes to
                    // QUIT_GAME, then to TOTAL, and the wrap below turns it into BGM_VOLUME. While
                    // paused, Down from QUIT_GAME reaches TOTAL and wraps the same way.
                    mOptionMenuState++;

                    if (mGUIState == GUIState.OPTION_MENU && mOptionMenuState == OptionMenuState.QUIT_GAME)
                        mOptionMenuState++;
                }
                #endregion

                #region Selection Four (Volume)
                if (mOptionMenuState == OptionMenuState.BGM_VOLUME)
                {
                    // The highlight position is set here rather than in Draw, so Draw shows the
                    // bar on whichever volume row Update last selected.
                    mOptionHighlightPos = new Vector2(595, 215);

                    // Left lowers the music by 0.1 and moves the indicator one step left. At zero
                    // the value first goes negative, which moves the indicator right in advance so
                    // the final move left cancels out. Example from 0.0: volume -0.1, X += 34,
                    // volume and level pinned to 0, then X -= 34, leaving X unchanged.
                    if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.Left) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.Left)
                        || Game1.mCurrentGamePadState.ThumbSticks.Left.X < -0.3f && !(Game1.mPreviousGamePadState.ThumbSticks.Left.X < -0.3f)
                        || Game1.mCurrentGamePadState.DPad.Left == ButtonState.Pressed && Game1.mPreviousGamePadState.DPad.Left != ButtonState.Pressed)
                    {
                        SoundManager.volumeBGM -= 0.1f;
                        mBGMVolume--;

                        if (SoundManager.volumeBGM < 0.0f)
                            mBGMVolumeIndicatorPos.X += mVolumeIndicatorXMovement;

                        // These exact float comparisons replace two specific values reached by 0.1
                        // steps with 0.7 and 0.1. Without them, those values would fall under the
                        // checks that follow.
                        if (SoundManager.volumeBGM == 0.6999999f)
                            SoundManager.volumeBGM = 0.0f + 0.7f;

                        if (SoundManager.volumeBGM == 0.09999999f)
                            SoundManager.volumeBGM = 0.1f;

                        // Anything under 0.1 after a step counts as silent, so the float and the 0
                        // to 10 level both drop to 0 and the level never goes negative.
                        if (SoundManager.volumeBGM < 0.1f)
                        {
                            SoundManager.volumeBGM = 0.0f;
                            mBGMVolume = 0;
                        }

                        // The track that is paused and played again depends on the screen: the
                        // main theme on the options screen and the in-game loop while paused.
                        if (mGUIState == GUIState.OPTION_MENU)
                        {
                            SoundManager.PauseBGM("MainTheme");
                            SoundManager.PlayBGM("MainTheme");
                        }
                        else if (mGUIState == GUIState.PAUSE)
                        {
                            SoundManager.PauseBGM("InGameLoopBGM");
                            SoundManager.PlayBGM("InGameLoopBGM");
                        }

                        mBGMVolumeIndicatorPos.X -= mVolumeIndicatorXMovement;
                    }

                    if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.Right) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.Right)
                        || Game1.mCurrentGamePadState.ThumbSticks.Left.X > 0.3f && !(Game1.mPreviousGamePadState.ThumbSticks.Left.X > 0.3f)
                        || Game1.mCurrentGamePadState.DPad.Right == ButtonState.Pressed && Game1.mPreviousGamePadState.DPad.Right != ButtonState.Pressed)
                    {
                        // Right mirrors Left. Above 1.0 the value is pinned to 1.0 and the level
                        // to 10, and the indicator is first moved back one step so the step after
                        // it cancels out. Example from 1.0: volume 1.1 is clamped to 1.0, then X
                        // -= 34 and X += 34, and the level stays 10.
                        SoundManager.volumeBGM += 0.1f;
                        mBGMVolume++;
                        // An exact comparison puts one specific value just above 0.8 back to 0.8.
                        if (SoundManager.volumeBGM == 0.8000001f)
                            SoundManager.volumeBGM = 0.8f;
                        if (SoundManager.volumeBGM > 1.0f)
                        {
                            SoundManager.volumeBGM = 1.0f;

                            mBGMVolumeIndicatorPos.X -= mVolumeIndicatorXMovement;

                            mBGMVolume = 10;
                        }
                        if (mGUIState == GUIState.OPTION_MENU)
                        {
                            SoundManager.PauseBGM("MainTheme");
                            SoundManager.PlayBGM("MainTheme");
                        }
                        else if (mGUIState == GUIState.PAUSE)
                        {
                            SoundManager.PauseBGM("InGameLoopBGM");
                            SoundManager.PlayBGM("InGameLoopBGM");
                        }
                        mBGMVolumeIndicatorPos.X += mVolumeIndicatorXMovement;
                    }
                }
                #endregion
                #region Selection Five (Volume)
                else if (mOptionMenuState == OptionMenuState.SFX_VOLUME)
                {
                    mOptionHighlightPos = new Vector2(595, 270);

                    // Same stepping, snapping and pinning as the music row. Here each step is
                    // confirmed by playing the focus sound instead of pausing and restarting a
                    // music track.
                    if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.Left) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.Left)
                        || Game1.mCurrentGamePadState.ThumbSticks.Left.X < -0.3f && !(Game1.mPreviousGamePadState.ThumbSticks.Left.X < -0.3f)
                        || Game1.mCurrentGamePadState.DPad.Left == ButtonState.Pressed && Game1.mPreviousGamePadState.DPad.Left != ButtonState.Pressed)
                    {
                        SoundManager.volumeSFX -= 0.1f;
                        mSFXVolume--;

                        if (SoundManager.volumeSFX < 0.0f)
                            mSFXVolumeIndicatorPos.X += mVolumeIndicatorXMovement;

                        if (SoundManager.volumeSFX == 0.6999999f)
                            SoundManager.volumeSFX = 0.0f + 0.7f;

                        if (SoundManager.volumeSFX == 0.09999999f)
                            SoundManager.volumeSFX = 0.1f;

                        if (SoundManager.volumeSFX < 0.1f)
                        {
                            SoundManager.volumeSFX = 0.0f;
                            mSFXVolume = 0;
                        }
                        SoundManager.PlaySFX("menu_focus");
                        mSFXVolumeIndicatorPos.X -= mVolumeIndicatorXMovement;
                    }

                    if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.Right) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.Right)
                        || Game1.mCurrentGamePadState.ThumbSticks.Left.X > 0.3f && !(Game1.mPreviousGamePadState.ThumbSticks.Left.X > 0.3f)
                        || Game1.mCurrentGamePadState.DPad.Right == ButtonState.Pressed && Game1.mPreviousGamePadState.DPad.Right != ButtonState.Pressed)
                    {
                        SoundManager.volumeSFX += 0.1f;
                        mSFXVolume++;

                        if (SoundManager.volumeSFX == 0.8000001f)
                            SoundManager.volumeSFX = 0.8f;
                        if (SoundManager.volumeSFX > 1.0f)
                        {
                            SoundManager.volumeSFX = 1.0f;
                            mSFXVolumeIndicatorPos.X -= mVolumeIndicatorXMovement;
                            mSFXVolume = 10;
                        }

                        SoundManager.PlaySFX("menu_focus");
                        mSFXVolumeIndicatorPos.X += mVolumeIndicatorXMovement;
                    }
                }
                #endregion
                #region Selection Six (Back)
                else if (mOptionMenuState == OptionMenuState.BACK)
                {
                    // Enter on Back returns to the screen this menu was opened from: the main menu
                    // from options, or the game from pause. It also clears Game1.mHasPressedOnce.
                    if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.Enter) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.Enter)
                        || Game1.mCurrentGamePadState.Buttons.A == ButtonState.Pressed && Game1.mPreviousGamePadState.Buttons.A != ButtonState.Pressed)
                    {
                        if (mGUIState == GUIState.OPTION_MENU)
                            mGUIState = GUIState.MAIN_MENU;
                        else if (mGUIState == GUIState.PAUSE)
                            mGUIState = GUIState.INGAME;

                        mOptionMenuState = OptionMenuState.BGM_VOLUME;
                        Game1.mHasPressedOnce = false;
                        SoundManager.PlaySFX("menu_back");
                    }
                    
                }
                #endregion
                #region Selection Seven (Quit)
                else if (mOptionMenuState == OptionMenuState.QUIT_GAME)
                {
                    // Quit from pause returns to the main menu and resets this class's run flags.
                    // The tip is rolled again on the next draw, Play sounds again and the D-pad
                    // moves the cursor again, the menu background comes back because
                    // mNextComicPage is false, and the fade is reset. mComicPage and the main menu
                    // cursor are left as they were.
                    if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.Enter) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.Enter)
                        || Game1.mCurrentGamePadState.Buttons.A == ButtonState.Pressed && Game1.mPreviousGamePadState.Buttons.A != ButtonState.Pressed)
                    {
                        SoundManager.PlaySFX("menu_accept");
                        mOptionMenuState = OptionMenuState.BGM_VOLUME;
                        Game1.mHasPressedOnce = false;
                        mGUIState = GUIState.MAIN_MENU;
                        mHasRandomizedTipsOnce = false;
                        mHasPressedPlayButton = false;
                        mNextComicPage = false;
                        mFadeInOut.SetToDefault();
                    }
                }
                #endregion
                #region Clamps
                // In practice these wraps catch only the Down overflow to TOTAL, because an Up
                // step below BGM_VOLUME has already been rewritten above.
                if (mOptionMenuState < OptionMenuState.BGM_VOLUME)
                {
                    mOptionMenuState = OptionMenuState.QUIT_GAME;
                }
                if (mOptionMenuState > OptionMenuState.QUIT_GAME)
                {
                    mOptionMenuState = OptionMenuState.BGM_VOLUME;
                }

                #endregion
            }
            else if (mGUIState == GUIState.CREDITS)
            {
                // Enter or A returns to the main menu. mMainMenuState is left on CREDITS, so the
                // cursor comes back on the Credits button.
                if (mMainMenuState == MainMenuState.CREDITS)
                {
                    if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.Enter) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.Enter)
                        || Game1.mCurrentGamePadState.Buttons.A == ButtonState.Pressed && Game1.mPreviousGamePadState.Buttons.A != ButtonState.Pressed)
                    {
                        mGUIState = GUIState.MAIN_MENU;
                        SoundManager.PlaySFX("menu_back");
                    }
                }
            }
            else if (mGUIState == GUIState.HIGHSCORE)
            {
                // mMainMenuState shows how the screen was reached: HIGHSCORE from the main menu,
                // START after a run through the stat board and name entry. The save file is loaded
                // again on every frame while the screen is shown.
                if (mMainMenuState == MainMenuState.HIGHSCORE)
                {
                    mHighscoreState = HighscoreState.VIEW_HIGHSCORE;
                    SaveFileManager.LoadFile();
                    if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.Enter) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.Enter)
                        || Game1.mCurrentGamePadState.Buttons.A == ButtonState.Pressed && Game1.mPreviousGamePadState.Buttons.A != ButtonState.Pressed)
                    {
                        mGUIState = GUIState.MAIN_MENU;
                        SoundManager.PlaySFX("menu_back");
                    }
                }
                else if (mMainMenuState == MainMenuState.START)
                {
                    // Reached after a run. Leaving from here also clears Game1.mGameOver, which
                    // the view mode from the main menu does not touch.
                    mHighscoreState = HighscoreState.ENTER_HIGHSCORE;
                    SaveFileManager.LoadFile();
                    if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.Enter) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.Enter)
                        || Game1.mCurrentGamePadState.Buttons.A == ButtonState.Pressed && Game1.mPreviousGamePadState.Buttons.A != ButtonState.Pressed)
                    {
                        Game1.mGameOver = false;
                        mGUIState = GUIState.MAIN_MENU;
                        SoundManager.PlaySFX("menu_back");
                    } 
                }
                
            }
            else if (mGUIState == GUIState.STATBOARD)
            {
                if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.Enter) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.Enter)
                    || Game1.mCurrentGamePadState.Buttons.A == ButtonState.Pressed && Game1.mPreviousGamePadState.Buttons.A != ButtonState.Pressed)
                {
                    // The stat board always leads to name entry, then the high score board. After a
                    // run mMainMenuState is still START here, so that board opens in enter mode.
                    mGUIState = GUIState.ENTER_NAME;
                    // A new KeyboardInput is made for each name entry, so ENTER_NAME never types
                    // into the instance left over from an earlier run.
                    mKeyboardInput = new KeyboardInput();
                    SoundManager.PlaySFX("menu_back");
                } 
            }
            else if (mGUIState == GUIState.ENTER_NAME)
            {
                mKeyboardInput.Update(gameTime);

                // Enter stores the run's score once, under the name typed so far.
                if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.Enter) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.Enter)
                    || Game1.mCurrentGamePadState.Buttons.A == ButtonState.Pressed && Game1.mPreviousGamePadState.Buttons.A != ButtonState.Pressed)
                {
                    // The file is loaded just before SaveHighScore, then the board opens.
                    // mMainMenuState is still START at this point, so the board shows in
                    // ENTER_HIGHSCORE mode.
                    SaveFileManager.LoadFile();
                    SaveFileManager.SaveHighScore(mKeyboardInput.Text);
                    mGUIState = GUIState.HIGHSCORE;
                    SoundManager.PlaySFX("menu_accept");
                }
            }
            else if (mGUIState == GUIState.COMIC_STRIP)
            {
                // Each page is shown while the fade-out set up by FADE plays over it.
                // mNextComicPage is set on the first comic frame, so from then on finished fades
                // advance the page, and Draw shows comic art instead of the menu background during
                // fades.
                mFadeInOut.Update(gameTime);

                mNextComicPage = true;
                mComicTimerDelay += Game1.mDeltaTime;

                // After mComicTimerLimit, 7.5, the page hands back to FADE for a fade-in, and FADE
                // increments mComicPage when that fade-in finishes. Pages 0 to 3 each time out
                // once, and the fourth such fade brings the index to 4.
                if (mComicTimerDelay > mComicTimerLimit)
                {
                    mFadeInOut.SetToDefault();
                    mFadeInOut.mFadeIn = true;
                    mGUIState = GUIState.FADE;
                    mComicTimerDelay = 0;
                }

                if (mComicPage < 0)
                    mComicPage = 0;

                // Index 4 means all four pages were shown: play starts and the index is reset for
                // the next game. This path leaves InGameStartBGM running, and the loop music at
                // the end of Update waits until it reports stopped.
                if (mComicPage >= 4)
                {
                    mGUIState = GUIState.INGAME;
                    mComicPage = 0;
                }

                // Enter, or Start on the gamepad, skips the rest of the comic and stops the intro
                // music, so the loop music check below can start the loop track.
                if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.Enter) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.Enter)
                    || Game1.mCurrentGamePadState.Buttons.Start == ButtonState.Pressed && Game1.mPreviousGamePadState.Buttons.Start != ButtonState.Pressed)
                {
                    mGUIState = GUIState.INGAME;
                    mComicPage = 0;
                    SoundManager.StopBGM("InGameStartBGM");
                }
            }
            else if (mGUIState == GUIState.FADE)
            {
                // FADE ends only when a fade-in has finished. It then primes a fade-out from
                // opacity 255 and shows the comic. The first FADE after Play does not advance the
                // page because mNextComicPage is still false, so page 0 comes first; the second
                // FADE raises the index from 0 to 1.
                mFadeInOut.Update(gameTime);

                if (mFadeInOut.mFadeIn && mFadeInOut.mFadeTimer >= mFadeInOut.mFadeDuration)
                {
                    mFadeInOut.SetToDefault();
                    mFadeInOut.mFadeOut = true;
                    mFadeInOut.mFadeOpacity = 255;
                    mGUIState = GUIState.COMIC_STRIP;

                    if (mNextComicPage)
                        mComicPage++;
                }
            }

            // Runs after the state branch, so it also covers the frame in which the comic was just
            // left. The looping track starts only once the intro track reports stopped, and this
            // is checked every frame in play or pause.
            if (mGUIState == GUIState.INGAME || mGUIState == GUIState.PAUSE)
            {
                if (SoundManager.CheckIfBGMStopped("InGameStartBGM"))
                {
                    SoundManager.PlayBGM("InGameLoopBGM");
                }
            }

            // Plays the focus sound for any Up or Down press, except on the high score board and
            // the credits screen. Once Play has been pressed it stays silent outside PAUSE, so
            // movement in play does not trigger it, until Quit clears the flag. The state tested
            // is the one left after this frame's change of screen.
            if ((Game1.mCurrentKeyboardState.IsKeyDown(Keys.Up) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.Up)
                    || Game1.mCurrentKeyboardState.IsKeyDown(Keys.Down) && !Game1.mPreviousKeyboardState.IsKeyDown(Keys.Down)
                    || Game1.mCurrentGamePadState.ThumbSticks.Left.Y > 0.3f && !(Game1.mPreviousGamePadState.ThumbSticks.Left.Y > 0.3f)
                    || Game1.mCurrentGamePadState.ThumbSticks.Left.Y < -0.3f && !(Game1.mPreviousGamePadState.ThumbSticks.Left.Y < -0.3f)
                    || Game1.mCurrentGamePadState.DPad.Up == ButtonState.Pressed && Game1.mPreviousGamePadState.DPad.Up != ButtonState.Pressed
                    || Game1.mCurrentGamePadState.DPad.Down == ButtonState.Pressed && Game1.mPreviousGamePadState.DPad.Down != ButtonState.Pressed)
                    && (!mHasPressedPlayButton || mGUIState == GUIState.PAUSE) && mGUIState != GUIState.HIGHSCORE && mGUIState != GUIState.CREDITS)
            {
                SoundManager.PlaySFX("menu_focus");
            }

        }

        /// <summary>
        /// Renders the screen named by mGUIState from positions and sub-states that Update set. It
        /// changes no navigation state, apart from the tip choice made in DrawTips. The menu
        /// background and tip are drawn first, so each screen's sprites and text land on top of
        /// them.
        /// </summary>
        public void Draw(GameTime gameTime)
        {
            #region Menu Background

            // The background and tip are skipped in play, pause and the splash, and also from the
            // first comic frame on. mNextComicPage stays true until Quit from pause resets it in
            // this class. During the first FADE after Play, the menu still shows through the fade.
            if (mGUIState != GUIState.INGAME && mGUIState != GUIState.PAUSE && !mNextComicPage && mGUIState != GUIState.SPLASH_SCREEN)
            {
                mBackgroundSprite.Draw();
                DrawTips();
            }
            #endregion

            if (mGUIState == GUIState.SPLASH_SCREEN)
            {
                mBlackBackgroundSprite.Draw(mBlackBackgroundPos);
                mSqueakyToySprite.Draw(mSqueakyToyPos);
                mFadeInOut.Draw(gameTime);
            }
            else if (mGUIState == GUIState.MAIN_MENU)
            {
                // The button for the current main menu state is drawn with its "on" sprite and the
                // others with "off". TOTAL never reaches Draw, because Update wraps it in the same
                // pass.
                if (mMainMenuState == MainMenuState.START)
                {
                    mPlayButtonSelectedSprite.Draw(mPlayButtonSelectedSpritePos);
                    mHiScoreButtonSprite.Draw(mHiscoreButtonSpritePos);
                    mOptionButtonSprite.Draw(mOptionButtonSpritePos);
                    mCreditsButtonSprite.Draw(mCreditsButtonSpritePos);
                    mExitButtonSprite.Draw(mExitButtonSpritePos);
                }
                else if (mMainMenuState == MainMenuState.HIGHSCORE)
                {
                    mPlayButtonSprite.Draw(mPlayButtonSpritePos);
                    mHiScoreButtonSelectedSprite.Draw(mHiscoreButtonSelectedSpritePos);
                    mOptionButtonSprite.Draw(mOptionButtonSpritePos);
                    mCreditsButtonSprite.Draw(mCreditsButtonSpritePos);
                    mExitButtonSprite.Draw(mExitButtonSpritePos);
                }
                else if (mMainMenuState == MainMenuState.OPTION_MENU)
                {
                    mPlayButtonSprite.Draw(mPlayButtonSpritePos);
                    mHiScoreButtonSprite.Draw(mHiscoreButtonSpritePos);
                    mOptionButtonSelectedSprite.Draw(mOptionButtonSelectedSpritePos);
                    mCreditsButtonSprite.Draw(mCreditsButtonSpritePos);
                    mExitButtonSprite.Draw(mExitButtonSpritePos);
                }
                else if (mMainMenuState == MainMenuState.CREDITS)
                {
                    mPlayButtonSprite.Draw(mPlayButtonSpritePos);
                    mHiScoreButtonSprite.Draw(mHiscoreButtonSpritePos);
                    mOptionButtonSprite.Draw(mOptionButtonSpritePos);
                    mCreditsButtonSelectedSprite.Draw(mCreditsButtonSelectedSpritePos);
                    mExitButtonSprite.Draw(mExitButtonSpritePos);
                }
                else if (mMainMenuState == MainMenuState.EXIT)
                {
                    mPlayButtonSprite.Draw(mPlayButtonSpritePos);
                    mHiScoreButtonSprite.Draw(mHiscoreButtonSpritePos);
                    mOptionButtonSprite.Draw(mOptionButtonSpritePos);
                    mCreditsButtonSprite.Draw(mCreditsButtonSpritePos);
                    mExitButtonSelectedSprite.Draw(mExitButtonSelectedSpritePos);   
                }
            }
            else if (mGUIState == GUIState.OPTION_MENU || mGUIState == GUIState.PAUSE)
            {
                // mPlatform picks the legend panel: 0 for the keyboard version, 1 for the gamepad
                // version, set by the last cursor move on the main menu.
                if (mPlatform == 0)                
                    mOptionMenuSprite.Draw(mOptionMenuPos);                
                else if (mPlatform == 1)                
                    mOptionMenuXboxSprite.Draw(mOptionMenuPos);                                    
                
                #region OptionMenu sprites plus volume shifting
               // Only the two volume rows use the highlight bar. Back, Resume and Quit show their
               // selection by swapping to larger selected sprites below.
               if (mOptionMenuState == OptionMenuState.BGM_VOLUME)
               {
                   mOptionHighlightSprite.Draw(mOptionHighlightPos);                   
               }
               else if (mOptionMenuState == OptionMenuState.SFX_VOLUME)
               {
                   mOptionHighlightSprite.Draw(mOptionHighlightPos);                
               }

               // The options screen has a single Back button, drawn in the right-hand slot at
               // mQuitButtonPos. The pause screen shows Resume at mBackButtonPos on the left and
               // Quit on the right.
               if (mGUIState == GUIState.OPTION_MENU)
               {
                   mBackButtonSprite.Draw(mQuitButtonPos);
               }
               else if (mGUIState == GUIState.PAUSE)
               {
                   mResumeButtonSprite.Draw(mBackButtonPos);
                   mQuitButtonSprite.Draw(mQuitButtonPos);

                   // While paused, the selected Quit sprite is drawn over the plain one at the
                   // same position.
                   if (mOptionMenuState == OptionMenuState.QUIT_GAME)
                   {
                       mSelectedQuitButtonSprite.Draw(mQuitButtonPos);
                   }
               }

               mBGMVolumeIndicatorSprite.Draw(mBGMVolumeIndicatorPos);
               mSFXVolumeIndicatorSprite.Draw(mSFXVolumeIndicatorPos);

               // The 0 to 10 levels are drawn as plain numbers to the right of each bar.
               Game1.spriteBatch.DrawString(Game1.mFontDefault, "" + mBGMVolume, new Vector2(1000, 202), Color.White);
               Game1.spriteBatch.DrawString(Game1.mFontDefault, "" + mSFXVolume, new Vector2(1000, 260), Color.White);

               // BACK means Back on the options screen and Resume on the pause screen, matching
               // the slot each was drawn in above.
               if (mOptionMenuState == OptionMenuState.BACK)
               {
                   if (mGUIState == GUIState.OPTION_MENU)
                       mSelectedBackButtonSprite.Draw(mQuitButtonPos);
                   else if (mGUIState == GUIState.PAUSE)
                   {
                       mSelectedResumeButtonSprite.Draw(mBackButtonPos);
                   }
               }
               #endregion
            }
            else if (mGUIState == GUIState.CREDITS)
            {
                mCreditsSprite.Draw(mCreditsPos);
                if (mGUIState == GUIState.CREDITS)
                {
                    mCreditsBackButtonSprite.Draw(mCreditsBackButtonPos);
                }
                else if (mGUIState == GUIState.PAUSE)
                {
                    mResumeButtonSprite.Draw(mBackButtonPos);
                    mQuitButtonSprite.Draw(mQuitButtonPos);

                    if (mOptionMenuState == OptionMenuState.QUIT_GAME)
                    {
                        mSelectedQuitButtonSprite.Draw(mQuitButtonPos);
                    }
                }

            }
            else if (mGUIState == GUIState.HIGHSCORE)
            {
                // Both modes draw the same board and back button. SaveFileManager.ViewHighScore is
                // called from Draw on every frame, and Update reloads the file on each frame this
                // screen is shown.
                if (mHighscoreState == HighscoreState.VIEW_HIGHSCORE)
                {
                    mHighscoreBoardSprite.Draw(mHighscoreBoardPos);
                    mHighScoreBackButtonSprite.Draw(mHighScoreBackButtonPos);
                    
                    SaveFileManager.ViewHighScore();                    
                }
                else if (mHighscoreState == HighscoreState.ENTER_HIGHSCORE)
                {
                    mHighscoreBoardSprite.Draw(mHighscoreBoardPos);
                    mHighScoreBackButtonSprite.Draw(mHighScoreBackButtonPos);

                    SaveFileManager.ViewHighScore();
                }
            }
            else if (mGUIState == GUIState.STATBOARD)
            {
                mStatsBoardSprite.Draw(mStatsBoardPos);
                mHighScoreBackButtonSprite.Draw(mStatsBackButtonPos);

                // Run statistics come straight from Level's static counters. The distance is cast
                // to int, which drops the fraction, and each value has a space in front of it.
                Game1.spriteBatch.DrawString(Game1.mGunplayFont, " " + (int)Level.mRunDistance, new Vector2(640, 180), Color.White);
                Game1.spriteBatch.DrawString(Game1.mGunplayFont, " " + Level.mBulletsDodged, new Vector2(780, 282), Color.White);
                Game1.spriteBatch.DrawString(Game1.mGunplayFont, " " + Level.mTotalJumps, new Vector2(780, 314), Color.White);
                Game1.spriteBatch.DrawString(Game1.mGunplayFont, " " + Level.mInvulnurableUsed, new Vector2(780, 346), Color.White);
                Game1.spriteBatch.DrawString(Game1.mGunplayFont, " " + Level.mSlowMotionUsed, new Vector2(780, 378), Color.White);
                Game1.spriteBatch.DrawString(Game1.mGunplayFont, " " + Level.mBulletsbeGoneUsed, new Vector2(780, 410), Color.White);
                Game1.spriteBatch.DrawString(Game1.mGunplayFont, " " + Level.mSpeedUpUsed, new Vector2(780, 442), Color.White);
                Game1.spriteBatch.DrawString(Game1.mGunplayFont, " " + Level.mArmorUpGrabbed, new Vector2(780, 474), Color.White);
                Game1.spriteBatch.DrawString(Game1.mGunplayFont, " " + Level.mResurrectionUsed, new Vector2(780, 506), Color.White);
                              
            }
            else if (mGUIState == GUIState.ENTER_NAME)
            {
                mEnterNameBoardSprite.Draw(mEnterNameBoardPos);
                // The typed text is drawn in black, offset 20 pixels right and 40 pixels down from
                // the board's position.
                Game1.spriteBatch.DrawString(Game1.mGunplayFont, mKeyboardInput.Text, mEnterNameBoardPos + new Vector2(20, 40), Color.Black);
            }
            else if (mGUIState == GUIState.COMIC_STRIP)
            {
                // Draws the comic strip proper
                if (mComicPage == 0)
                {
                    mComicPage1.Draw(Vector2.Zero);
                }

                if (mComicPage == 1)
                {
                    mComicPage2.Draw(Vector2.Zero);
                }

                if (mComicPage == 2)
                {
                    mComicPage3.Draw(Vector2.Zero);
                }

                if (mComicPage == 3)
                {
                    mComicPage4.Draw(Vector2.Zero);
                }

                // The fade is drawn after the page, so it is layered over the page.
                mFadeInOut.Draw(gameTime);
            }
            else if (mGUIState == GUIState.FADE)
            {
                // Comic art appears under the fade only after the first comic frame. On the first
                // fade from the main menu, the menu background drawn at the top of Draw is what
                // fades instead.
                if (mNextComicPage)
                {
                    if (mComicPage == 0)
                    {
                        mComicPage1.Draw(Vector2.Zero);
                    }

                    if (mComicPage == 1)
                    {
                        mComicPage2.Draw(Vector2.Zero);
                    }

                    if (mComicPage == 2)
                    {
                        mComicPage3.Draw(Vector2.Zero);
                    }

                    if (mComicPage == 3)
                    {
                        mComicPage4.Draw(Vector2.Zero);
                    }
                }


                mFadeInOut.Draw(gameTime);
            }
        }

        /// <summary>
        /// Static, so other code can read or clear it. It is set on the first Play press and, in
        /// this class, cleared only by Quit from pause. While it is set, the main menu ignores
        /// D-pad Up and Down, and the focus sound is muted outside pause.
        /// </summary>
        static public bool mHasPressedPlayButton = false;
        /// <summary>
        /// Must equal the number of tip branches in DrawTips. Next's upper bound is exclusive, so
        /// the indices drawn run from 0 to 20.
        /// </summary>
        public const int mNumberOfTips = 21;
        static public string[] mDisplayTipsArray = new string[mNumberOfTips];
        /// <summary>
        /// False means the next DrawTips call picks a new tip. Quit from pause sets it false, so
        /// each return to the menu through Quit can show a different tip.
        /// </summary>
        static public bool mHasRandomizedTipsOnce = false;

        public int mCurrentTipsNumber;
        public int randomNumber;

        /// <summary>
        /// Rolls a tip index once and then draws the same board and text on every frame until the
        /// flag is cleared. The text starts at a fixed point, so a longer tip wraps only where its
        /// string contains line breaks.
        /// </summary>
        public void DrawTips()
        {
            if (!mHasRandomizedTipsOnce)
            {
                mHasRandomizedTipsOnce = true;
                // Random.Next(0, 21) returns 0 to 20 inclusive, one value for each tip branch
                // below.
                randomNumber = Game1.mRandom.Next(0, mNumberOfTips);
            }

            mCurrentTipsNumber = randomNumber;

            mTipBoardSprite.Draw(mTipBoardPos);

            if (mCurrentTipsNumber == 0)
                Game1.spriteBatch.DrawString(Game1.mTipFont, "Avoid bullets to the head.", new Vector2(880, 80), Color.White);
            else if (mCurrentTipsNumber == 1)
                Game1.spriteBatch.DrawString(Game1.mTipFont, "Watch out for Bombers. They \ndrop bombs.", new Vector2(880, 80), Color.White);
            else if (mCurrentTipsNumber == 2)
                Game1.spriteBatch.DrawString(Game1.mTipFont, "Fighter planes only shoot in \na straight line.", new Vector2(880, 80), Color.White);
            else if (mCurrentTipsNumber == 3)
                Game1.spriteBatch.DrawString(Game1.mTipFont, "Fighter planes will fly in first \nfollowed by it's bullets.", new Vector2(880, 80), Color.White);
            else if (mCurrentTipsNumber == 4)
                Game1.spriteBatch.DrawString(Game1.mTipFont, "Soldiers can use a variety of guns.", new Vector2(880, 80), Color.White);
            else if (mCurrentTipsNumber == 5)
                Game1.spriteBatch.DrawString(Game1.mTipFont, "Motorcyles move in a zig-zag \npattern.", new Vector2(880, 80), Color.White);
            else if (mCurrentTipsNumber == 6)
                Game1.spriteBatch.DrawString(Game1.mTipFont, "Beware of Jeeps. They might run \nyou over and deal massive damage.", new Vector2(880, 80), Color.White);
            else if (mCurrentTipsNumber == 7)
                Game1.spriteBatch.DrawString(Game1.mTipFont, "Quicksand slows you down.", new Vector2(880, 80), Color.White);
            else if (mCurrentTipsNumber == 8)
                Game1.spriteBatch.DrawString(Game1.mTipFont, "Barbed wire cuts and slows \nyou down.", new Vector2(880, 80), Color.White);
            else if (mCurrentTipsNumber == 9)
                Game1.spriteBatch.DrawString(Game1.mTipFont, "Watch out for landmines. They \ndeal massive damage.", new Vector2(880, 80), Color.White);
            else if (mCurrentTipsNumber == 10)
                Game1.spriteBatch.DrawString(Game1.mTipFont, "Rocks make you vulnerable for \na short amount of time.", new Vector2(880, 80), Color.White);
            else if (mCurrentTipsNumber == 11)
                Game1.spriteBatch.DrawString(Game1.mTipFont, "Use adrenaline rush to slow \ndown time.", new Vector2(880, 80), Color.White);
            else if (mCurrentTipsNumber == 12)
                Game1.spriteBatch.DrawString(Game1.mTipFont, "Bullets Begone are useful when \nthe screen is full of bullets.", new Vector2(880, 80), Color.White);
            else if (mCurrentTipsNumber == 13)
                Game1.spriteBatch.DrawString(Game1.mTipFont, "Invincibility can get you out of \ntight situation.", new Vector2(880, 80), Color.White);
            else if (mCurrentTipsNumber == 14)
                Game1.spriteBatch.DrawString(Game1.mTipFont, "Resurrection is a passive skill. \nYou can't use it.", new Vector2(880, 80), Color.White);
            else if (mCurrentTipsNumber == 15)
                Game1.spriteBatch.DrawString(Game1.mTipFont, "If things are getting hectic, \nuse SuperSpeed.", new Vector2(880, 80), Color.White);
            else if (mCurrentTipsNumber == 16)
                Game1.spriteBatch.DrawString(Game1.mTipFont, "Be sure to collect healthpacks \non the way.", new Vector2(880, 80), Color.White);
            else if (mCurrentTipsNumber == 17)
                Game1.spriteBatch.DrawString(Game1.mTipFont, "Our sole artist almost died \nduring the production of this game.", new Vector2(880, 80), Color.White);
            else if (mCurrentTipsNumber == 18)
                Game1.spriteBatch.DrawString(Game1.mTipFont, "You can't use SuperSpeed when \nyou hit a rock.", new Vector2(880, 80), Color.White);
            else if (mCurrentTipsNumber == 19)
                Game1.spriteBatch.DrawString(Game1.mTipFont, "If you get a power up when your \nskill slots are full, it will push \nthe entire slot up.", new Vector2(880, 80), Color.White);
            else if (mCurrentTipsNumber == 20)
                Game1.spriteBatch.DrawString(Game1.mTipFont, "Attempting to use the same skill \nat the same time will not add to \nthe effect, merely overwriting it.", new Vector2(880, 80), Color.White);
        }

        /// <summary>
        /// Static and shared: the comic strip sets it and Quit from pause clears it. It decides
        /// whether a finished fade advances mComicPage, and it hides the menu background in Draw.
        /// </summary>
        static public bool mNextComicPage = false;
        
        /// <summary>
        /// Marks the splash phase for Update as well as the fade: it is true from the first
        /// fade-out frame until the squeak fires, then false for the fade-in.
        /// </summary>
        private bool mHasSetFadeOpacity = false;
        /// <summary>
        /// Adds up Game1.mDeltaTime after the splash fade-out. When it passes mSplashScreenLimit of
        /// 1.0, the fade-in begins. Nothing resets it, and the splash runs only once.
        /// </summary>
        private float mSplashScreenDelay = 0;
        private float mSplashScreenLimit = 1.0f;
    }
}

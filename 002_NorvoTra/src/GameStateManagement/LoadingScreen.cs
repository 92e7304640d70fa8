/*
 * Bridges two sets of screens. The static Load tells every current screen to exit, then adds a
 * loading screen that waits for them. Draw marks the old screens as gone once this screen is
 * active and the only one left, which means a frame without them has been drawn. The next Update
 * adds the queued screens, removes itself and, if requested, adds a LaunchScreen. A loading
 * picture is drawn only for loads flagged as slow.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using NorvoTra.Game;
#endregion

namespace GameStateManagement
{
    /// <summary>
    /// The loading screen coordinates transitions between the menu system and the
    /// game itself. Normally one screen will transition off at the same time as
    /// the next screen is transitioning on, but for larger transitions that can
    /// take a longer time to load their data, we want the menu system to be entirely
    /// gone before we start loading the game. This is done as follows:
    /// 
    /// - Tell all the existing screens to transition off.
    /// - Activate a loading screen, which will transition on at the same time.
    /// - The loading screen watches the state of the previous screens.
    /// - When it sees they have finished transitioning off, it activates the real
    ///   next screen, which may take a long time to load its data. The loading
    ///   screen will be the only thing displayed while this load is taking place.
    /// </summary>
    internal class LoadingScreen : GameScreen
    {
        #region Fields

        bool loadingIsSlow;
        bool otherScreensAreGone;

        /// <summary>
        /// May contain nulls, which are skipped when the screens are added.
        /// </summary>
        GameScreen[] screensToLoad;

        /// <summary>
        /// The screen's own ContentManager, created on the first LoadContent and reused if
        /// LoadContent runs again.
        /// </summary>
        ContentManager content;

        /// <summary>
        /// Static, so it is shared by all loading screens. Each Load call overwrites it, and Update
        /// reads whatever the latest call set.
        /// </summary>
        private static bool showControls;

        Texture2D loadingTexture;
        #endregion

        #region Initialization
        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            loadingTexture = content.Load<Texture2D>("Menu/Loading");
        }

        /// <summary>
        /// The constructor is private: loading screens should
        /// be activated via the static Load method instead.
        /// </summary>
        private LoadingScreen(ScreenManager screenManager, bool loadingIsSlow,
                              GameScreen[] screensToLoad)
        {
            this.loadingIsSlow = loadingIsSlow;
            this.screensToLoad = screensToLoad;

            // Only TransitionOnTime is set; the two-second fade in runs alongside the old screens
            // transitioning off.
            TransitionOnTime = TimeSpan.FromSeconds(2.0);
        }


        /// <summary>
        /// Activates the loading screen.
        /// </summary>
        public static void Load(ScreenManager screenManager, bool loadingIsSlow,
                                bool showGameControls, params GameScreen[] screensToLoad)
        {
            // Tell all the current screens to transition off.
            foreach (GameScreen screen in screenManager.GetScreens())
                screen.ExitScreen();

            // Create and activate the loading screen.
            LoadingScreen loadingScreen = new LoadingScreen(screenManager,
                                                            loadingIsSlow,
                                                            screensToLoad);

            // AddScreen loads content and puts the loading screen on top. showControls is assigned
            // afterwards, which works because it is only read in a later Update.
            screenManager.AddScreen(loadingScreen);

            showControls = showGameControls;
        }


        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the loading screen.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                    bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Hides the reticule on every update while loading.
            Reticule.Instance.IsVisible = false;
            // If all the previous screens have finished transitioning
            // off, it is time to actually perform the load.
            if (otherScreensAreGone)
            {
                foreach (GameScreen screen in screensToLoad)
                {
                    if (screen != null)
                    {
                        // Added in array order, so the last non-null screen ends up topmost and
                        // gets input first.
                        ScreenManager.AddScreen(screen);
                    }
                }
                // Removing itself inside its own Update works because ScreenManager has already
                // popped it from the waiting list.
                ScreenManager.RemoveScreen(this);
                if (showControls)
                {
                    // Added after the loaded screens, so the LaunchScreen sits on top of them.
                    ScreenManager.AddScreen(new LaunchScreen());
                }
      
            }
        }

        /// <summary>
        /// Draws the loading screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // If we are the only active screen, that means all the previous screens
            // must have finished transitioning off. We check for this in the Draw
            // method, rather than in Update, because it isn't enough just for the
            // screens to be gone: in order for the transition to look good we must
            // have actually drawn a frame without them before we perform the load.

            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            if ((ScreenState == ScreenState.Active) &&
                (ScreenManager.GetScreens().Length == 1))
            {
                // This requires state Active, so the loading screen's own two-second transition on
                // must finish before loading starts, even if the old screens left earlier.
                otherScreensAreGone = true;
            }

            // The gameplay screen takes a while to load, so we display a loading
            // image while that is going on, but the menus load very quickly, and
            // it would look silly if we flashed this up for just a fraction of a
            // second while returning from the game to the menus. This parameter
            // tells us how long the loading is going to take, so we know whether
            // to bother drawing the image.
            if (loadingIsSlow)
            {
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

                // Center the image on the screen.
                Vector2 position = new Vector2(ResolutionManager.Instance.ScreenWidth / 2,
                                                   ResolutionManager.Instance.ScreenHeight / 2);

                spriteBatch.Begin();
                // The origin at half the texture size centres the picture on the screen centre;
                // for example, a 1280x720 screen puts that centre at (640, 360).
                spriteBatch.Draw(loadingTexture, position, null, Color.White, 0, 
                    new Vector2(loadingTexture.Width / 2, loadingTexture.Height /2), 1f, SpriteEffects.None, 0f);
                spriteBatch.End();
            }
        }

        protected void DrawText(SpriteFont fontType, string text, Vector2 position, Color color, float rotation, Vector2 origin,
float scale, SpriteBatch spriteBatch)
        {
            // The shadow pass draws the same text 2 px right and down in black, faded with
            // TransitionAlpha. It is drawn before the coloured text so it stays behind it.
            spriteBatch.DrawString(fontType, text, new Vector2(position.X + 2f, position.Y + 2f), new Color(0, 0, 0, (int)TransitionAlpha),
                rotation,
                origin,
                scale, SpriteEffects.None, 0f);
            spriteBatch.DrawString(fontType, text, position, color,
                rotation,
                origin,
                scale, SpriteEffects.None, 0f);
        }
        #endregion
    }
}

/*
 * Owns the stack of game screens and runs them each frame as an XNA drawable component. Screens
 * live in one list from bottom to top. Update walks a copy of that list from the top down, gives
 * input to the first screen that is transitioning on or active, and tells screens under a
 * non-popup that they are covered. Draw walks the list bottom-up so later screens paint over
 * earlier ones. It also owns the shared SpriteBatch, fonts and blank texture, updates the input,
 * reticule and audio singletons, and adds a notice when the profile manager reports a storage
 * disconnect.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.Game;
using NorvoTra.System;
#endregion

namespace GameStateManagement
{
    /// <summary>
    /// The screen manager is a component which manages one or more GameScreen
    /// instances. It maintains the stack of screens, calls their Update and Draw
    /// methods at the appropriate times, and automatically routes input to the
    /// topmost active screen.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        #region Fields

        /// <summary>
        /// This is the master list with index 0 at the bottom; the last element is the topmost
        /// screen.
        /// </summary>
        List<GameScreen> screens = new List<GameScreen>();
        /// <summary>
        /// A scratch list reused each Update to hold the screens still waiting for their update
        /// this frame.
        /// </summary>
        List<GameScreen> screensToUpdate = new List<GameScreen>();

        InputState input = new InputState();

        SpriteBatch spriteBatch;
        SpriteFont font;
        SpriteFont bigFont;
        Texture2D blankTexture;

        /// <summary>
        /// Set in Initialize. Until then, AddScreen and RemoveScreen skip loading and unloading
        /// content, and LoadContent later loads every screen already in the list.
        /// </summary>
        bool isInitialized;

        bool traceEnabled;

        ContentManager contentManager;
        #endregion

        #region Properties
        /// <summary>
        /// The game's content manager, shared by all the screens.
        /// </summary>
        public ContentManager ContentManager
        {
            get { return contentManager; }
        }

        /// <summary>
        /// A default SpriteBatch shared by all the screens. This saves
        /// each screen having to bother creating their own local instance.
        /// </summary>
        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }


        /// <summary>
        /// A default font shared by all the screens. This saves
        /// each screen having to bother loading their own local copy.
        /// </summary>
        public SpriteFont Font
        {
            get { return font; }
        }

        /// <summary>
        /// A default font shared by all the screens. This saves
        /// each screen having to bother loading their own local copy.
        /// </summary>
        public SpriteFont BigFont
        {
            get { return bigFont; }
        }

        /// <summary>
        /// If true, the manager prints out a list of all the screens
        /// each time it is updated. This can be useful for making sure
        /// everything is being added and removed at the right times.
        /// </summary>
        public bool TraceEnabled
        {
            get { return traceEnabled; }
            set { traceEnabled = value; }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Constructs a new screen manager component.
        /// </summary>
        public ScreenManager(Game game)
            : base(game)
        {
            game.IsFixedTimeStep = true;
            // A fixed step of 10 ms makes the game aim for 100 updates per second.
            game.TargetElapsedTime = new TimeSpan(0,0,0,0,10);

            game.IsMouseVisible = false;

        }


        /// <summary>
        /// Initializes the screen manager component.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            isInitialized = true;
        }


        /// <summary>
        /// Load your graphics content.
        /// </summary>
        protected override void LoadContent()
        {
            // Load content belonging to the screen manager.
            contentManager = Game.Content;

            // The screens share this one SpriteBatch and content loaded from Game.Content. Screens
            // added before this runs are loaded by the loop below instead of in AddScreen.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = contentManager.Load<SpriteFont>("Menu/menuFont");
            bigFont = contentManager.Load<SpriteFont>("Menu/bigFont");
            blankTexture = contentManager.Load<Texture2D>("Menu/blank");

            Reticule.Instance.Initialize(contentManager);

            // Tell each of the screens to load their content.
            foreach (GameScreen screen in screens)
            {
                screen.LoadContent();
            }
        }


        /// <summary>
        /// Unload your graphics content.
        /// </summary>
        protected override void UnloadContent()
        {
            // Tell each of the screens to unload their content.
            foreach (GameScreen screen in screens)
            {
                screen.UnloadContent();
            }
        }


        #endregion

        #region Update and Draw

        /// <summary>
        /// Allows each screen to run logic.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Read the keyboard and gamepad.
                input.Update();
                // Input is read once per frame before any screen updates, so every screen sees the
                // same snapshot.
                GameInputManager.Instance.Update(gameTime);

            // Make a copy of the master screen list, to avoid confusion if
            // the process of updating one screen adds or removes others.
            screensToUpdate.Clear();

            foreach (GameScreen screen in screens)
            {
                screensToUpdate.Add(screen);
            }

            // When the game window is not active, starting with true means no screen receives
            // input this frame, although all screens still update.
            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            // Loop as long as there are screens waiting to be updated.
            while (screensToUpdate.Count > 0)
            {
                // Pop the topmost screen off the waiting list.
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];

                // Popping the screen before its update matters. If a screen calls RemoveScreen on
                // itself during Update (as LoadingScreen does), that call would otherwise take it
                // out of this list, and RemoveAt would then drop a different screen.
                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                // Update the screen.
                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                // Hidden and transitioning-off screens neither take input nor cover the screens
                // below them.
                if (screen.ScreenState == ScreenState.TransitionOn ||
                    screen.ScreenState == ScreenState.Active)
                {
                    // If this is the first active screen we came across,
                    // give it a chance to handle input.
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(input);

                        // Marking focus as taken means only this topmost qualifying screen handles
                        // input this frame.
                        otherScreenHasFocus = true;
                    }

                    // If this is an active non-popup, inform any subsequent
                    // screens that they are covered by it.
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }

            // Print debug trace?
            if (traceEnabled)
                TraceScreens();

            // Checked after all screens have updated, so the notice is placed on top of the stack
            // and gets its first update next frame.
            if (PlayerProfileManager.Instance.DidStorageDisconnect)
            {
                ConfirmationScreenOK newSc = new ConfirmationScreenOK("Storage Device Disconnected. Game Progress will not be saved on Storage Device");
                AddScreen(newSc);
            }

            Reticule.Instance.Update(gameTime);
            AudioManager.Instance.Update(gameTime);
        }


        /// <summary>
        /// Prints a list of all the screens, for debugging.
        /// </summary>
        void TraceScreens()
        {
            List<string> screenNames = new List<string>();

            foreach (GameScreen screen in screens)
                screenNames.Add(screen.GetType().Name);

            Trace.WriteLine(string.Join(", ", screenNames.ToArray()));
        }


        /// <summary>
        /// Tells each screen to draw itself.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in screens)
            {
                // Hidden screens are skipped; screens in every other state, including transitions,
                // are drawn from bottom to top.
                if (screen.ScreenState == ScreenState.Hidden)
                    continue;

                screen.Draw(gameTime);
            }

            // All screens are drawn, now it is the mouses turn.
            Reticule.Instance.Draw(spriteBatch);
        }

        #endregion

        #region Public Methods


        /// <summary>
        /// Adds a new screen to the screen manager.
        /// </summary>
        public void AddScreen(GameScreen screen)
        {
            // The screen gets its manager before LoadContent so it can reach the shared content
            // and graphics while loading. IsExiting is cleared so a screen that exited earlier can
            // be added again.
            screen.ScreenManager = this;
            screen.IsExiting = false;

            // If we have a graphics device, tell the screen to load content.
            if (isInitialized)
            {
                screen.LoadContent();
            }

            // Appended at the end, so the new screen becomes the topmost and is the first to get
            // input on the next update.
            screens.Add(screen);
        }


        /// <summary>
        /// Removes a screen from the screen manager. You should normally
        /// use GameScreen.ExitScreen instead of calling this directly, so
        /// the screen can gradually transition off rather than just being
        /// instantly removed.
        /// </summary>
        public void RemoveScreen(GameScreen screen)
        {
            // If we have a graphics device, tell the screen to unload content.
            if (isInitialized)
            {
                // Unloads and removes at once, with no transition off.
                screen.UnloadContent();
            }

            screens.Remove(screen);
            // Also removing it from the waiting list keeps a screen removed mid-Update from being
            // updated later in the same frame.
            screensToUpdate.Remove(screen);
        }



        /// <summary>
        /// Expose an array holding all the screens. We return a copy rather
        /// than the real master list, because screens should only ever be added
        /// or removed using the AddScreen and RemoveScreen methods.
        /// </summary>
        public GameScreen[] GetScreens()
        {
            // Callers get a snapshot, so screens added or removed afterwards do not appear in it.
            // That makes it safe to iterate while screens exit.
            return screens.ToArray();
        }



        /// <summary>
        /// Helper draws a translucent black fullscreen sprite, used for fading
        /// screens in and out, and for darkening the background behind popups.
        /// </summary>
        public void FadeBackBufferToBlack(int alpha)
        {
            Viewport viewport = GraphicsDevice.Viewport;

            spriteBatch.Begin();

            // Stretches the blank texture over the whole viewport tinted black. Alpha 0 leaves the
            // frame unchanged, and 255 blacks it out fully.
            spriteBatch.Draw(blankTexture,
                             new Rectangle(0, 0, viewport.Width, viewport.Height),
                             new Color(0, 0, 0, alpha));

            spriteBatch.End();
        }


        #endregion
    }
}

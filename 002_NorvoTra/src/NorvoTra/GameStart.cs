using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using NorvoTra.Game;
using NorvoTra.System;
using GameStateManagement;

namespace NorvoTra {
    /// <summary>
    /// Main class for our NorvoTra powered game.  Here, we'll be
    /// initializing our managers, creating the game world, and running
    /// the game.
    /// </summary>
    public class GameStart : Microsoft.Xna.Framework.Game {
        #region Variables
        /// <summary> /// Graphics Manager object
        /// </summary> /// 
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;
        #endregion
        #region Methods
        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize() {
			//Load the default language
			LocalizationManager.Instance.Load("Language/English", this.Content);
            AudioManager.Instance.Initialize(this.Content);

            // initialize the resolution manager
			ResolutionManager.Instance.Initialize(graphics, ScreenMode.tv720p);

            // create the screen manager
            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            GameInputManager.Instance.Initialize();

            screenManager.AddScreen(new BackgroundScreen("Menu/background", true));
            screenManager.AddScreen(new SplashScreen());

            GamePlayer.Instance.Game = this;
            base.Initialize();
        }

        /// <summary>
        /// Constructor for our game
        /// </summary>
        public GameStart() {
            Content.RootDirectory = "Content";

            // setup graphics manager
            graphics = new GraphicsDeviceManager(this);
            graphics.IsFullScreen = true;

        }

        #endregion
    }
}

/*
 * Shows a popup menu when the player is defeated. The constructor plays the defeat sound and loss
 * music and places two hand-positioned entries, restart and quit. LoadContent wires up and loads a
 * private background screen and the button art. Restart saves the results and reloads gameplay
 * according to the game type string. Quit asks for confirmation first, then saves the results and
 * loads the main menu.
 */
using Microsoft.Xna.Framework;
using NorvoTra.Game;
using NorvoTra.System;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace GameStateManagement
{
    class GameOverScreen : MenuScreen
    {
        /// <summary>
        /// Entry captions are looked up from the localization table when the screen object is
        /// created.
        /// </summary>
        private MenuEntry restartGameMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuRestartLevel"]);
        private MenuEntry quitGameMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuQuitGame"]);
        private Texture2D lose;

        /// <summary>
        /// This background screen is drawn by this popup itself rather than being added with
        /// AddScreen, so its setup is done by hand in LoadContent.
        /// </summary>
        private BackgroundScreen bg = new BackgroundScreen("Menu/background2", false);

        private string gameType;

        public override void LoadContent()
        {
            base.LoadContent();
            // Content and ScreenManager must be assigned before bg.LoadContent, since bg never
            // receives them through the screen manager.
            bg.Content = content;
            bg.ScreenManager = this.ScreenManager;
            bg.LoadContent();
            restartGameMenuEntry.LoadButtonBG(content, "menu/button1");
            quitGameMenuEntry.LoadButtonBG(content, "menu/button1");
            lose = content.Load<Texture2D>("menu/lose");
        }

        public GameOverScreen(string gameType)
            : base("", false)
        {
            this.gameType = gameType;
            AudioManager.Instance.Play("Sound/GD_You_Have_Been_Defeated");
            IsPopup = true;

            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;
            restartGameMenuEntry.Selected += RestartGameMenuEntrySelected;

            restartGameMenuEntry.ManualPosition = true;
            quitGameMenuEntry.ManualPosition = true;

            // The restart button is centred horizontally by its own width and sits 100 pixels
            // above the vertical centre; quit goes 75 pixels lower. For example, a 1280x720 screen
            // with a 200-wide button puts restart at (540, 260) and quit at (540, 335).
            Vector2 pos = new Vector2(ResolutionManager.Instance.ScreenWidth / 2 - (restartGameMenuEntry.Dimensions.X / 2), ResolutionManager.Instance.ScreenHeight / 2 - 100);
            restartGameMenuEntry.Position = pos;
            pos.Y += 75;
            quitGameMenuEntry.Position = pos;

            MenuEntries.Add(restartGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);

            AudioManager.Instance.PlayWMA("Sound/Music/menu_loss", true);
        }

        /// <summary>
        /// The empty override makes the cancel input do nothing here, so the player must pick an
        /// entry.
        /// </summary>
        protected override void OnCancel()
        {

        }

        private void RestartGameMenuEntrySelected(object sender, EventArgs e)
        {
            GameScoreManager.Instance.SaveResults();
            // Results are saved first in every case; a game type other than "normal" or "survival"
            // saves and then loads nothing.
            if (gameType == "normal")
            {
                LoadingScreen.Load(ScreenManager, true, false, new GameplayScreenLevel(PlayerProfileManager.Instance.CurrentMap));
            }
            else if (gameType == "survival")
            {
                LoadingScreen.Load(ScreenManager, true, false, new GameplayScreenSurvival("maps/survival"));
            }
        }

        private void QuitGameMenuEntrySelected(object sender, EventArgs e)
        {
            // Only the Yes event is handled, so declining simply leaves this popup in place.
            ConfirmationScreen confirmation = new ConfirmationScreen("Are you sure you want to quit this game?");
            confirmation.Yes += new EventHandler<EventArgs>(ConfirmQuitMessageBoxAccepted);
            this.ScreenManager.AddScreen(confirmation);
        }

        private void ConfirmQuitMessageBoxAccepted(object sender, EventArgs e)
        {
            // The reticule is hidden before going back to the menu, then the score is saved.
            Reticule.Instance.IsVisible = false;
            GameScoreManager.Instance.SaveResults();
            LoadingScreen.Load(ScreenManager, true, false, new BackgroundScreen("Menu/background", true), new MainMenuScreen());
        }

        /// <summary>
        /// Draws the game over screen over a darkened background, then the menu and the defeat banner.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // The fade uses 4/5 of the transition alpha, for example 255 * 4 / 5 = 204 when the
            // screen is fully on.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 4 / 5);
            bg.Draw(gameTime, TransitionAlpha);
            base.Draw(gameTime);

            spriteBatch.Begin();
            // The banner is drawn after base.Draw so it sits above the menu, centred horizontally
            // and 50 pixels from the top.
            spriteBatch.Draw(lose, new Vector2((ResolutionManager.Instance.ScreenWidth / 2) - (lose.Width / 2), 50), Color.White);
            spriteBatch.End();
        }
    }
}

using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

using NorvoTra.Game;


namespace GameStateManagement
{
    class UpSellScreen : MenuScreen
    {
        MenuEntry buyMenuEntry = new MenuEntry("Buy Game");
        MenuEntry quitGameMenuEntry = new MenuEntry("Exit");
        Texture2D upSellTexture;
        bool done;
        public event EventHandler<EventArgs> Finished;

        public UpSellScreen() : base("", false)
        {
            IsPopup = true;


            buyMenuEntry.Selected += BuyGame;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;
           
            buyMenuEntry.ManualPosition = true;
            quitGameMenuEntry.ManualPosition = true;

            buyMenuEntry.Position = new Vector2(900, 520);
            quitGameMenuEntry.Position = new Vector2(900, 600);
            
            if (PlayerProfileManager.Instance.CanPlayerBuyGame())
            {
                MenuEntries.Add(buyMenuEntry);
            }


            MenuEntries.Add(quitGameMenuEntry);
        }
        /// <summary>
        /// Load the playing screen graphics. Called by screen handler when screen loads.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            buyMenuEntry.LoadButtonBG(content,"menu/button3");
            quitGameMenuEntry.LoadButtonBG(content, "menu/button1");
            upSellTexture = content.Load<Texture2D>("menu/background4");
        }


        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (!Guide.IsTrialMode && !done)
            {
                if (Finished != null)
                {
                    Finished(this, EventArgs.Empty);
                }

                done = true;
                ExitScreen();
            }
        }

        protected override void OnCancel()
        {
        }
        void Exit(object sender, EventArgs e)
        {
        }

        #region Menu Entry Events
        void BuyGame(object sender, EventArgs e)
        {
            Guide.ShowMarketplace(PlayerProfileManager.Instance.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the Quit Game menu entry is selected.
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.Game.Exit();
            PlayerProfileManager.Instance.Save();
        }

        #endregion

        /// <summary>
        /// Draws the pause menu screen. This darkens down the gameplay screen
        /// that is underneath us, and then chains to the base MenuScreen.Draw.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);


            // Draw the menu structure on top of that.
            base.Draw(gameTime);

            spriteBatch.Begin();
            spriteBatch.Draw(upSellTexture, new Vector2(0, 0), Color.White);
            spriteBatch.End();
        }
    }
}

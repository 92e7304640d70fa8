/*
 * Shows a popup after a level that enters the current score into the level's high-score table,
 * plays the win music and draws the top five rows with the player's row replaced by a text input.
 * The constructor calls SaveHighScore under the profile's gamer name to learn the placement, then
 * loads the table. The OK button and an accepted text entry both go through OnCancel, which saves
 * again with the typed name and queues the level-complete screen. Draw lays out the centred title,
 * the numbered rows and the menu entries in one horizontal row.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NorvoTra.Game;
using NorvoTra.System;

namespace GameStateManagement
{
    public class HighScoreScreenInGame : MenuScreen
    {
        MenuEntry backMenuEntry = new MenuEntry("OK");
        MenuInput textInputEntry = new MenuInput();
        /// <summary>
        /// Drawn behind this popup from Draw with the current transition alpha; LoadContent gives
        /// it this screen's content manager and screen manager before loading it.
        /// </summary>
        BackgroundScreen bg = new BackgroundScreen("Menu/background2", false);
        string message;
        Texture2D bgTexture;

        List<HighScore> highScoreList;

        int place;
        string levelDetails;
        bool unlockedLevel;

        public override void UnloadContent()
        {
            base.UnloadContent();
        }

        public override void LoadContent()
        {
            base.LoadContent();

            bg.Content = content;
            bg.ScreenManager = ScreenManager;
            bg.LoadContent();

            backMenuEntry.LoadButtonBG(content, "menu/button1");


            bgTexture = content.Load<Texture2D>("Menu/textBox");
        }

        public HighScoreScreenInGame(string message,string levelDetails,bool unlockedLevel) : base("", false)
        {
            this.message = message;
            this.levelDetails = levelDetails;
            this.unlockedLevel = unlockedLevel;

            IsPopup = true;

            // Draw reads the returned place as a 1-based row number: place 3 puts the text input
            // on the third row, and any place outside 1 to 5 shows no input row.
            place = PlayerProfileManager.Instance.SaveHighScore(levelDetails, PlayerProfileManager.Instance.GamerName, GameScoreManager.Instance.Score, false);

            AudioManager.Instance.PlayWMA("Sound/Music/menu_win", true);

            // Draw indexes rows 0 to 4 of this list for every row but the player's, so the table
            // needs at least five entries.
            highScoreList = PlayerProfileManager.Instance.GetHighScoreTable(levelDetails);
            
            textInputEntry.Active = true;

            backMenuEntry.Selected += BackButton;
            MenuEntries.Add(backMenuEntry);
        }

        protected override void OnCancel()
        {
            // Saves again with the typed text as the name and true as the last argument, unlike
            // the constructor's call.
            PlayerProfileManager.Instance.SaveHighScore(levelDetails, textInputEntry.Text, GameScoreManager.Instance.Score, true);


            // Queues the level-complete screen with the same level and unlock flag before
            // base.OnCancel runs.
            ScreenManager.AddScreen(new GameLevelCompleteScreen(levelDetails, unlockedLevel));

            base.OnCancel();
        }

        void BackButton(object sender, EventArgs e)
        {
            OnCancel();
        }


        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            textInputEntry.Update(gameTime);

            // Accepting the text input takes the same path as the OK button.
            if (textInputEntry.Accepted() == true)
            {
                OnCancel();
            }
        }

        


       
        public override void Draw(GameTime gameTime)
        {
            spriteBatch = ScreenManager.SpriteBatch;
            font = ScreenManager.Font;
            bigFont = ScreenManager.BigFont;
            
            // Centre the menu entries.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            Vector2 menuPosition = viewportSize / 2;

            Vector2 highScorePosition = new Vector2(viewport.Width/2-100, 100);
            Vector2 highScoreInitalsPosition = highScorePosition;

            Vector2 position = new Vector2(ResolutionManager.Instance.ScreenWidth / 2, 50f);

            Vector2 bigFontPosition = Vector2.Zero;

            Color MenuTextColor = new Color(255, 255, 255, (int)TransitionAlpha);

            // Centres the title by taking half the message width from half the screen width, so on
            // a 1280-wide screen a 400-wide message starts at X 440.
            bigFontPosition.X = bigFont.MeasureString(message).X / 2;
            position.X = position.X - bigFontPosition.X;


            // Slides the title up while transitionOffset is above zero; at an offset of 1 the
            // title sits at Y -50.
            position.Y = position.Y - transitionOffset * 100;
            menuPosition.Y = 500;

            Color textColor = new Color(255, 255, 255, (int)TransitionAlpha);

            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            bg.Draw(gameTime, TransitionAlpha);
            
            spriteBatch.Begin();

            spriteBatch.Draw(bgTexture, new Vector2(350, 90), Color.White);
            
            DrawText(bigFont, message, position, MenuTextColor);

            // The rank numbers sit 30 pixels left of the name column, which starts 100 left of
            // centre.
            highScorePosition.X = highScorePosition.X - 30;
            for (int i = 0; i < 5; i++)
            {
                if (place - 1 == i)
                {
                    textColor = new Color(10, 255, 10, (int)TransitionAlpha);
                    textInputEntry.Draw(spriteBatch, bigFont, highScoreInitalsPosition, textColor);


                }
                else
                {
                    textColor = new Color(255, 255, 255, (int)TransitionAlpha);
                    string temp = highScoreList[i].Name + " " + highScoreList[i].Score;
                    DrawText(bigFont, temp, highScoreInitalsPosition, textColor);
                  
                }

                DrawText(bigFont, (i + 1).ToString() + ".", highScorePosition, textColor);
                // Rows are 50 pixels apart starting at Y 100, so the fifth row is drawn at Y 300.
                highScorePosition.Y = highScorePosition.Y + 50;
                highScoreInitalsPosition.Y = highScoreInitalsPosition.Y + 50;


            }

            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, menuPosition, isSelected, gameTime);
                // Menu entries run left to right from the screen centre at Y 500, 200 pixels
                // apart.
                menuPosition.X = menuPosition.X + 200;
            }


            spriteBatch.End();
        }
    }

}

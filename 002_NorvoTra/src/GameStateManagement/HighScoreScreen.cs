/*
 * Shows the high-score table for one level: a title message, the top five names with their scores
 * on a text-box background, and a single OK button that closes the screen. The constructor fetches
 * the table from the player profile using the level key. LoadContent loads the button, the
 * background screen and the text-box art. Draw lays everything out itself in one sprite batch
 * without calling the base Draw.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameStateManagement;

using NorvoTra.System;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using System.Xml.Serialization;

namespace GameStateManagement
{
    public class HighScoreScreen : MenuScreen
    {
        string message;

        Texture2D bgTexture;

        List<NorvoTra.Game.HighScore> highScoreList;

        string levelDetails;

        MenuEntry backMenuEntry = new MenuEntry("OK");

        /// <summary>
        /// This background screen is owned by this screen. LoadContent gives it this screen's
        /// content manager and screen manager before loading it.
        /// </summary>
        BackgroundScreen bg = new BackgroundScreen("Menu/background2", false);

        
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

        public HighScoreScreen(string message, string levelDetails)
            : base("", false)
        {
            this.message = message;

            this.levelDetails = levelDetails;

            // The levelDetails string is the key handed to the profile manager to choose which
            // table is shown.
            highScoreList = NorvoTra.Game.PlayerProfileManager.Instance.GetHighScoreTable(levelDetails);



            backMenuEntry.Selected += BackButton;

            MenuEntries.Add(backMenuEntry);
        }

        private void BackButton(object sender, EventArgs e)
        {
            // OK simply runs the normal cancel path.
            OnCancel();
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch = ScreenManager.SpriteBatch;
            font = ScreenManager.Font;
            bigFont = ScreenManager.BigFont;

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            Vector2 position = viewportSize / 2;

            Vector2 pos2 = new Vector2(viewport.Width / 2 - 100, 100);
            Vector2 pos3 = pos2;

            Vector2 titlePosition = new Vector2(ResolutionManager.Instance.ScreenWidth / 2, 50);

            Vector2 titleOrigin = Vector2.Zero;
            Color titleColor = new Color(255, 255, 255, (int)TransitionAlpha);

            // The title is centered by moving its left edge back by half its measured width. For
            // example, a 400-pixel-wide message on a 1280-wide screen starts at x = 640 - 200 =
            // 440.
            titleOrigin.X = (bigFont.MeasureString(message).X / 2);

            titlePosition.X -= titleOrigin.X;

            titlePosition.Y -= transitionOffset * 100;

            position.Y = 500;

            Color color = new Color(255, 255, 255, (int)TransitionAlpha);

            spriteBatch.Begin();

            spriteBatch.Draw(bgTexture, new Vector2(350, 90), Color.White);

            DrawText(bigFont, message, titlePosition, titleColor, 0, Vector2.Zero, 1);

            // Draw the high scores.

            pos2.X -= 30;

            color = new Color(255, 255, 255, (int)TransitionAlpha);


            string score;

            // Exactly five rows are drawn, so the table is expected to hold at least five entries.
            // The rank number sits 30 pixels left of the name column, and each row is 50 pixels
            // lower than the one before.
            for (int i = 0; i < 5; i++)
            {
                score = highScoreList[i].Name + " " + highScoreList[i].Score;

                DrawText(bigFont, score, pos3, color, 0, Vector2.Zero, 1);
                DrawText(bigFont, (i + 1) + ".", pos2, color, 0, Vector2.Zero, 1);
                pos2.Y += 50;
                pos3.Y += 50;
            }

            // The menu entries are drawn in a row at y = 500, starting from the horizontal center
            // of the viewport and spaced 200 pixels apart.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, position, isSelected, gameTime);

                position.X += 200;
            }

            spriteBatch.End();
        }
    }
}

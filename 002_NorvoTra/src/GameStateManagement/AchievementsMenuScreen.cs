/*
 * Statistics screen that lists the current player profile's career totals above a single button
 * that returns to the main menu. The constructor places that button by hand, centered
 * horizontally. Draw lets the base menu draw first, then writes seven stat lines in a batch of its
 * own, reading the profile again on every frame.
 */
using System;
using Microsoft.Xna.Framework;
using NorvoTra.System;
using NorvoTra.Game;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    class AchievementsMenuScreen : MenuScreen
    {
        MenuEntry backMenuEntry;

        public override void LoadContent()
        {
            base.LoadContent();
            backMenuEntry.LoadButtonBG(content, "menu/button1");
        }

        public AchievementsMenuScreen()
            : base("Statistics", true)
        {

            backMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuMainMenu"]);
            backMenuEntry.ManualPosition = true;
            // Centers the button horizontally at y 500. For example, a 1280-wide screen and a
            // 200-wide button give x = 640 - 100 = 540.
            backMenuEntry.Position = new Vector2(ResolutionManager.Instance.ScreenWidth/2 - backMenuEntry.Dimensions.X/2,500);

            backMenuEntry.Selected += Exit;

            MenuEntries.Add(backMenuEntry);

        }

        public void Exit(object sender, EventArgs e)
        {
            
            OnCancel();
        }

        /// <summary>
        /// The base draw comes first so the stats are drawn over the menu. The separate Begin/End
        /// pair shows that the base draw is not expected to leave the sprite batch open.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            // Rows start at (300, 100), 50 apart, so the seven lines run from y 100 to y 400,
            // above the button at y 500.
            Vector2 position = new Vector2(300, 100);
            
            spriteBatch.Begin();

            DrawText(bigFont, "Gum Drops Collected: "+PlayerProfileManager.Instance.CurrentPlayerProfile.GumDropCount, position, Color.White, 0f, Vector2.Zero, 1);
            position.Y += 50;
            DrawText(bigFont, "Damage Taken: " + PlayerProfileManager.Instance.CurrentPlayerProfile.DamageTaken, position, Color.White, 0f, Vector2.Zero, 1);
            position.Y += 50;
            DrawText(bigFont, "Enemies Killed: " + PlayerProfileManager.Instance.CurrentPlayerProfile.EnemiesKilled, position, Color.White, 0f, Vector2.Zero, 1);
            position.Y += 50;
            DrawText(bigFont, "Total Time Played: " + PlayerProfileManager.Instance.CurrentPlayerProfile.TotalTimePlayed + " seconds", position, Color.White, 0f, Vector2.Zero, 1);
            position.Y += 50;
            DrawText(bigFont, "Wins: " + PlayerProfileManager.Instance.CurrentPlayerProfile.WinCount, position, Color.White, 0f, Vector2.Zero, 1);
            position.Y += 50;
            DrawText(bigFont, "Losses: " + PlayerProfileManager.Instance.CurrentPlayerProfile.LossCount, position, Color.White, 0f, Vector2.Zero, 1);
            position.Y += 50;
            DrawText(bigFont, "Smashes Dealt: " + PlayerProfileManager.Instance.CurrentPlayerProfile.SmashCount, position, Color.White, 0f, Vector2.Zero, 1);
            position.Y += 50;

            spriteBatch.End();
            
        }
    }
}

/*
 * Shows the briefing menu for one level, before the player commits to it. The constructor builds
 * five menu entries and wires each to a handler. LoadContent loads their button art, the level's
 * map details (looked up by the level name) and a text box texture. Draw stacks the entries and
 * shows the map name, win condition, level text and the help text of the selected entry. Accepting
 * sets the enemy multipliers from the chosen difficulty and moves to the survival gameplay screen
 * through the loading screen. The difficulty entry cycles values and writes each choice back to
 * the current profile.
 */
#region Using Statements

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using NorvoTra.Game;
using NorvoTra.System;
using GameLoader;
using System.Collections.Generic;

#endregion

namespace GameStateManagement
{
    /// <summary>
    /// Screen that shows more details about level to play
    /// </summary>
    class SurvivalMenuScreen : MenuScreen
    {
        MenuEntry acceptMenuEntry;
        MenuEntry backMenuEntry;
        MenuEntry controlsMenuEntry;
        MenuEntry scoreMenuEntry;
        MenuEntry difficultyMenuEntry;
        /// <summary>
        /// Level asset name, used in several places: to load mapDetails, to set the profile's map
        /// index, as the high score key and to build the gameplay screen.
        /// </summary>
        string level;

        MapDetailLoader mapDetails;

        /// <summary>
        /// Set when the mission is accepted, so that Update stops forcing the reticule back on
        /// after it has been hidden.
        /// </summary>
        bool playerAcceptedMission;
        Texture2D textBox;

        /// <summary>
        /// Replaced in the constructor by the difficulty stored in the current player profile.
        /// </summary>
        Difficulty difficulty = Difficulty.Normal;

        #region Initialization

        public override void LoadContent()
        {
            base.LoadContent();
            // The entries were created in the constructor, so they already exist when their button
            // backgrounds are loaded here.
            acceptMenuEntry.LoadButtonBG(content, @"menu/button1");
            backMenuEntry.LoadButtonBG(content, @"menu/button1");
            controlsMenuEntry.LoadButtonBG(content, @"menu/button1");
            scoreMenuEntry.LoadButtonBG(content, @"menu/button1");
            difficultyMenuEntry.LoadButtonBG(content, @"menu/button1");

            // Draw and openScoreScreen both read mapDetails, so this load has to happen before the
            // screen is drawn or the score entry is chosen.
            mapDetails = content.Load<MapDetailLoader>(level);

            textBox = content.Load<Texture2D>(@"menu/textbox");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public SurvivalMenuScreen(string level)
            : base("Briefing", true)
        {
            this.level = level;

            if (GameInputManager.Instance.InputType == InputType.Keyboard)
            {
                Reticule.Instance.IsVisible = true;
            }

            // Create our menu entries.
            acceptMenuEntry = new MenuEntry("Accept", "Accept the Mission");
            backMenuEntry = new MenuEntry("Decline", "Decline the Mission");
            controlsMenuEntry = new MenuEntry("Controls", "View Game Controls");
            scoreMenuEntry = new MenuEntry("Scores", "View High Scores");

            // Starts from the profile's saved difficulty, so the entry's label shows the saved
            // choice; this needs a loaded CurrentPlayerProfile.
            difficulty = PlayerProfileManager.Instance.CurrentPlayerProfile.Difficulty;
            difficultyMenuEntry = new MenuEntry(difficulty.ToString(), "Change Level Difficulty");

            // Hook up menu event handlers.
            acceptMenuEntry.Selected += acceptMenuEntrySelected;
            backMenuEntry.Selected += goBackToMainMenu;
            controlsMenuEntry.Selected += openControls;
            scoreMenuEntry.Selected += openScoreScreen;
            difficultyMenuEntry.Selected += changeDifficulty;

            // Add entries to the menu.
            MenuEntries.Add(acceptMenuEntry);
            // The Add calls give the order Accept, difficulty, Controls, Scores, Decline. This is
            // both the top-to-bottom draw order and the index that selectedEntry refers to.
            MenuEntries.Add(difficultyMenuEntry);
            MenuEntries.Add(controlsMenuEntry);
            MenuEntries.Add(scoreMenuEntry);
            MenuEntries.Add(backMenuEntry);
        }

        #endregion

        #region Methods

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // With keyboard input the reticule is shown again on every update until the mission is
            // accepted.
            if (GameInputManager.Instance.InputType == InputType.Keyboard && !playerAcceptedMission)
            {
                Reticule.Instance.IsVisible = true;
            }
        }

        /// <summary>
        /// Draws the text box, then the level text wrapped to the box width minus 5 pixels. The
        /// text starts 10 pixels in from the corner and each line is placed 20 pixels below the one
        /// before.
        /// </summary>
        public void DrawLevelDescription(SpriteBatch spriteBatch, Vector2 textPos)
        {
            spriteBatch.Draw(textBox, textPos, titleColor);

            textPos.X += 10;
            textPos.Y += 10;
            List<string> textList = FontManager.Instance.WordWrapText(mapDetails.LevelText, textBox.Width - 5, font);
            foreach (string text in textList)
            {
                DrawText(text, textPos, titleColor, 0, Vector2.Zero, 1.0f);
                textPos.Y += 20;
            }
        }

        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {

            // The sprite batch and fonts are fetched again from ScreenManager on every draw.
            spriteBatch = ScreenManager.SpriteBatch;
            font = ScreenManager.Font;
            bigFont = ScreenManager.BigFont;

            // position is reset every frame, so the per-entry offsets below never build up across
            // frames. For example, on a 720-pixel-high screen the first entry is drawn at y 144.
            position = new Vector2(350, ResolutionManager.Instance.ScreenHeight / 5);

            // create a text vector to hold the position of our first font, then set the color and origin for the menu
            Vector2 textPos = position;
            // The alpha follows TransitionAlpha, so all text drawn with titleColor fades in and
            // out with the screen.
            titleColor = new Color(255, 255, 255, (int)TransitionAlpha);
            titleOrigin = Vector2.Zero;

            // make our menu text positions look good
            textPos.X += 100;
            textPos.Y -= 20;

            spriteBatch.Begin();

            // Draw each menu entry in turn.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                // An entry is highlighted only while this screen is active and its index matches
                // selectedEntry.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, position, isSelected, gameTime);

                // Each entry goes below the previous one, at that entry's height plus a 10-pixel
                // gap.
                position.Y += menuEntry.GetHeight(this) + 10;
            }

            // set up the position for the screen title
            titlePosition = new Vector2(500, 200);
            // The title slides up during transitions: y is 200 at an offset of 0 and 100 at an
            // offset of 1.
            titlePosition.Y -= transitionOffset * 100;

            // A selectedEntry of -1 means nothing is selected, and indexing with it would throw.
            if (selectedEntry > (-1))
            {
                DrawText(menuEntries[selectedEntry].AdditionalText, new Vector2(400, 500), titleColor, 0, Vector2.Zero, 1.0f);
            }

            DrawText(bigFont, mapDetails.Name, titlePosition, titleColor, 0, titleOrigin, titleScale);

            titlePosition = new Vector2(500, 250);
            // The win condition is drawn at 80 percent scale under the map name. The level text
            // follows at y 300.
            DrawText(mapDetails.WinCondition, titlePosition, titleColor, 0, titleOrigin, 0.8f);

            titlePosition = new Vector2(500, 300);
            DrawText(mapDetails.LevelText, titlePosition, titleColor, 0, titleOrigin, 1.0f);

            spriteBatch.End();

        }


        #endregion

        #region Handle Input


        /// <summary>
        /// Event handler for when the user opens the high score screen.
        /// </summary>
        void openScoreScreen(object sender, EventArgs e)
        {
            // Passes both the display name of the map and the level asset key, the key used for
            // high score lookups.
            ScreenManager.AddScreen(new HighScoreScreen(mapDetails.Name, level));
        }

        /// <summary>
        /// Event handler for when the user accepts the mission.
        /// </summary>
        void acceptMenuEntrySelected(object sender, EventArgs e)
        {
            // If level is not in the profile's map list, SetMatchingMapIndex leaves the current
            // index unchanged.
            PlayerProfileManager.Instance.SetMatchingMapIndex(level);
            // Easy sets both managers' multipliers to 0.8, Normal to 1, Hardcore to 2 and Insane
            // to 3. Any other value leaves the previous multipliers in place.
            switch (difficulty)
            {
                case Difficulty.Easy:
                    GameProjectileManager.Instance.EnemyMultiplier = 0.8f;
                    GameEnemyManager.Instance.EnemyMultiplier = 0.8f;
                    break;
                case Difficulty.Normal:
                    GameProjectileManager.Instance.EnemyMultiplier = 1.0f;
                    GameEnemyManager.Instance.EnemyMultiplier = 1.0f;
                    break;
                case Difficulty.Hardcore:
                    GameProjectileManager.Instance.EnemyMultiplier = 2.0f;
                    GameEnemyManager.Instance.EnemyMultiplier = 2.0f;
                    break;
                case Difficulty.Insane:
                    GameProjectileManager.Instance.EnemyMultiplier = 3.0f;
                    GameEnemyManager.Instance.EnemyMultiplier = 3.0f;
                    break;
                default:
                    break;
            }
            
            // The reticule is hidden and the flag is set before the loading screen starts, so
            // Update will not turn the reticule back on.
            Reticule.Instance.IsVisible = false;
            playerAcceptedMission = true;
            LoadingScreen.Load(ScreenManager, true, true, new GameplayScreenSurvival(level));
        }

        private void changeDifficulty(object sender, EventArgs e)
        {
            // The modulo keeps the result below Difficulty.Count, so stepping past the last value
            // before Count wraps to 0.
            difficulty = (Difficulty)(((int)difficulty + 1) % (int)Difficulty.Count);
            difficultyMenuEntry.Text = difficulty.ToString();

            // Only the in-memory profile changes here; nothing in this handler writes it to disk.
            PlayerProfileManager.Instance.CurrentPlayerProfile.Difficulty = difficulty;
        }

        /// <summary>
        /// When the user cancels, pop back to the main menu.
        /// </summary>
        protected override void OnCancel()
        {
            // Cancelling acts exactly like choosing Decline.
            goBackToMainMenu(null, null);
        }

        void goBackToMainMenu(object sender, EventArgs e)
        {
            ExitScreen();
            ScreenManager.AddScreen(new MainMenuScreen());
        }

        // open the controls screen
        void openControls(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new ControlsScreen());
        }

        #endregion

    }
}

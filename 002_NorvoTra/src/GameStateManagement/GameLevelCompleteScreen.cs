/*
 * Shows a pop-up results screen after a level is won, with Continue and Quit entries laid out side
 * by side. The constructor plays a win sound, saves the player profile, starts the win music and
 * fixes the play-time text once. LoadContent loads the shared background, button art and banners,
 * then asks GameScoreManager to calculate grades. Continue saves results and loads either the main
 * menu or the next map's briefing. Quit, whether chosen or reached through cancel, asks for
 * confirmation and only saves and leaves on Yes.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using NorvoTra.Game;
#endregion

namespace GameStateManagement
{
    /// <summary>
    /// This screen is displayed when a game level has been completed
    /// </summary>
    class GameLevelCompleteScreen : MenuScreen
    {
        Texture2D winTexture;
        Texture2D unlockedLevelTexture;
        /// <summary>
        /// Both labels are looked up in LocalizationManager.Text while the object is being built,
        /// so the localization table must already be loaded before this screen is constructed.
        /// </summary>
        MenuEntry continueGameMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuContinue"]);
        MenuEntry quitGameMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuQuitGame"]);
        /// <summary>
        /// Drawn by this screen's own Draw instead of being added to the ScreenManager, so
        /// LoadContent has to hand it the content manager and screen manager itself.
        /// </summary>
        BackgroundScreen bg = new BackgroundScreen("Menu/background2", false);
        /// <summary>
        /// Built once in the constructor, so it shows the play time as it was when the screen
        /// opened, not a running clock.
        /// </summary>
        string timeComplete;
        /// <summary>
        /// Chooses which win sound plays and whether the "new level unlocked" banner is drawn.
        /// </summary>
        bool unlockedLevel;

        public GameLevelCompleteScreen(string levelName, bool unlockedLevel)
            : base("", false)
        {
            // As a pop-up it sits over the finished level rather than replacing it; Draw dims that
            // level with FadeBackBufferToBlack.
            IsPopup = true;
            this.unlockedLevel = unlockedLevel;

            // play the sound
            if (unlockedLevel)
            {
                AudioManager.Instance.Play("Sound/GD_You_Win_Level_Unlocked");
            }
            else
            {
                AudioManager.Instance.Play("Sound/GD_You_Win");
            }

            // The profile is saved as soon as the screen appears, before the player picks an
            // entry.
            PlayerProfileManager.Instance.Save();

            // Create our menu entries.
            continueGameMenuEntry.Selected += ContinueGameMenuEntrySelected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            continueGameMenuEntry.ManualPosition = true;
            quitGameMenuEntry.ManualPosition = true;
            // ManualPosition keeps the menu from laying these out itself: Continue sits 100 px
            // left of centre and Quit 100 px right, both at 60% of the height. For example, on a
            // 1280x720 screen they land at (540, 432) and (740, 432).
            continueGameMenuEntry.Position = new Vector2(ResolutionManager.Instance.ScreenWidth / 2 - 100,
                                                            ResolutionManager.Instance.ScreenHeight * 0.6f);
            quitGameMenuEntry.Position = new Vector2(ResolutionManager.Instance.ScreenWidth / 2 + 100,
                                                            ResolutionManager.Instance.ScreenHeight * 0.6f);

            MenuEntries.Add(continueGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);

            AudioManager.Instance.PlayWMA("Sound/Music/menu_win", true);

            // Format the time
            if ((int)GamePlayer.Instance.TotalTimePlayed.TotalMinutes < 10)
            {
                // Minutes come from the truncated TotalMinutes, so they are not capped at 59.
                // Values under 10 get a leading zero; 75 minutes shows as "75".
                timeComplete = "0" + (int)GamePlayer.Instance.TotalTimePlayed.TotalMinutes + ":";
            }
            else
            {
                timeComplete = (int)GamePlayer.Instance.TotalTimePlayed.TotalMinutes + ":";
            }
            // Seconds use the Seconds component (0 to 59), padded to two digits. For example, 9
            // min 5 s gives "09:05" and 125 min 30 s gives "125:30".
            if (GamePlayer.Instance.TotalTimePlayed.Seconds < 10)
            {
                timeComplete += "0" + GamePlayer.Instance.TotalTimePlayed.Seconds;
            }
            else
            {
                timeComplete += GamePlayer.Instance.TotalTimePlayed.Seconds;
            }

        }

        public override void LoadContent()
        {
            base.LoadContent();
            // These must be set before bg.LoadContent, because the background loads through this
            // screen's content manager and screen manager.
            bg.Content = content;
            bg.ScreenManager = this.ScreenManager;
            bg.LoadContent();

            continueGameMenuEntry.LoadButtonBG(content, "menu/button1");
            quitGameMenuEntry.LoadButtonBG(content, "menu/button1");

            winTexture = content.Load<Texture2D>("menu/win");
            unlockedLevelTexture = content.Load<Texture2D>("menu/NewLevelUnlocked");

            // Grades are calculated once at load time, before any Draw reads the score values.
            GameScoreManager.Instance.CalculateGrades();
        }

        /// <summary>
        /// Continues the level.  
        /// </summary>
        void ContinueGameMenuEntrySelected(object sender, EventArgs e)
        {
            // Results are saved before the loading screen replaces this screen.
            GameScoreManager.Instance.SaveResults();
            
            // Continue the gameplay.
            string nextMap = PlayerProfileManager.Instance.NextMap;
            // An empty next map or the survival map leads back to the main menu; any other value
            // opens the briefing for that map.
            if (nextMap == "" || nextMap == "maps/survival")
                LoadingScreen.Load(ScreenManager, true, false, new BackgroundScreen("Menu/background", true), new MainMenuScreen());
            else
                LoadingScreen.Load(ScreenManager, true, false, new BackgroundScreen("Menu/background", true), new BriefingMenuScreen(nextMap));

         
        }

        /// <summary>
        /// Event handler for when the Quit Game menu entry is selected.
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, EventArgs e)
        {
            const string message = "Are you sure you want to quit this game?";

            ConfirmationScreen confirmQuitGameMessageBox = new ConfirmationScreen(message);

            confirmQuitGameMessageBox.Yes += ConfirmQuitMessageBoxAccepted;

            // The handler is attached only to Yes, so declining closes the box and leaves this
            // screen as it was.
            ScreenManager.AddScreen(confirmQuitGameMessageBox);
        }


        /// <summary>
        /// Event handler for when the user selects ok on the "confirm quit" message box.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, EventArgs e)
        {
            GameScoreManager.Instance.SaveResults();
            // This path also saves results first, so continuing and confirmed quitting both record
            // the level's outcome.
            LoadingScreen.Load(ScreenManager, true, false, new BackgroundScreen("Menu/background", true), new MainMenuScreen());
            
        }
        

        protected override void OnCancel()
        {
            // Cancel (back) goes through the same confirmation instead of leaving at once.
            QuitGameMenuEntrySelected(null, null);
        }

        public override void HandleInput(InputState input)
        {
            // The base menu handles its own input first, and the entries are laid out
            // horizontally, so left and right also move the selection and wrap at both ends. With
            // two entries, left from index 0 goes to 1.
            base.HandleInput(input);

            if (input.MenuLeft)
            {
                selectedEntry--;

                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            if (input.MenuRight)
            {
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }
        }


        /// <summary>
        /// Draws the background, menu then the score
        /// </summary>        
        public override void Draw(GameTime gameTime)
        {
            // The level underneath is dimmed to two thirds of the transition alpha before the
            // background and menu are drawn over it.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2/3);
            bg.Draw(gameTime, TransitionAlpha);
            base.Draw(gameTime);

            String score = "Score: " + GameScoreManager.Instance.Score;
            Vector2 size = font.MeasureString(score);

            spriteBatch.Begin();
            // The win banner is centred horizontally at Y 50; the unlocked banner goes just below
            // it at Y 100.
            spriteBatch.Draw(winTexture, new Vector2(ResolutionManager.Instance.ScreenWidth / 2 - winTexture.Width / 2, 50), Color.White);

            if (unlockedLevel)
            {
                spriteBatch.Draw(unlockedLevelTexture, new Vector2(ResolutionManager.Instance.ScreenWidth / 2 - unlockedLevelTexture.Width / 2, 100), Color.White);
            }           

            //set score text
            titlePosition = new Vector2(ResolutionManager.Instance.ScreenWidth / 2, 150);
            titleOrigin = Vector2.Zero;
            titleColor = new Color(255, 255, 255, (int)TransitionAlpha);
            // The score block slides vertically by transitionOffset * 100 while the screen
            // transitions in or out.
            titlePosition.Y -= transitionOffset * 100;
            Vector2 titlePosition2 = titlePosition;
            // Each line moves its position left by half its measured width and also sets the
            // origin to half that width before DrawText.
            titlePosition2.X -= size.X / 2;
            titleOrigin.X = (size.X /2);
            DrawText(bigFont, score, titlePosition2, titleColor, 0, titleOrigin, titleScale);
            score = "Time Played: " + timeComplete;
            size = font.MeasureString(score);
            titleOrigin.X = (size.X / 2);
            // Each following line sits 50 px below the previous one.
            titlePosition.Y += 50;
            titlePosition2 = titlePosition;
            titlePosition2.X -= size.X / 2;
            DrawText(bigFont, score, titlePosition2, titleColor, 0, titleOrigin, titleScale);

            // The defence ratio is scaled to a percentage and truncated. For example, 0.876 shows
            // as "87%".
            score = "Defense Percentage: " + (int)(GameScoreManager.Instance.DefensePercentage*100) + "%";
            size = font.MeasureString(score);
            titleOrigin.X = (size.X / 2);
            titlePosition.Y += 50;
            titlePosition2 = titlePosition;
            titlePosition2.X -= size.X / 2;
            DrawText(bigFont, score, titlePosition2, titleColor, 0, titleOrigin, titleScale);
            spriteBatch.End();
        }
        
    }
}

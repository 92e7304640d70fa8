#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using NorvoTra.System;
using NorvoTra.Game;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace GameStateManagement
{
    /// <summary>
    /// The main menu screen is the first thing displayed when the game starts up.
    /// </summary>
    public class MainMenuScreen : MenuScreen
    {
        #region Fields

        MenuEntry playGameMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuPlayGame"]);
        MenuEntry survivalGameMenuEntry = new MenuEntry("Survival Mode");
        MenuEntry achivementsGameMenuEntry = new MenuEntry("Statistics");
        MenuEntry optionsMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuOptions"]);
        MenuEntry tellAFriendMenuEntry = new MenuEntry("Tell a Friend");
        MenuEntry creditsMenuEntry = new MenuEntry("Credits");
        MenuEntry exitMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuQuitGame"]);

        #endregion

        #region Initialization

        public override void  UnloadContent()
        {
            base.UnloadContent();
        }

        /// <summary>
        /// Loads the button backgrounds and the entry descriptions.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            
            playGameMenuEntry.LoadButtonBG(content,"menu/button1");
            survivalGameMenuEntry.LoadButtonBG(content, "menu/button1");
            achivementsGameMenuEntry.LoadButtonBG(content, "menu/button1");
            optionsMenuEntry.LoadButtonBG(content, "menu/button1");
            creditsMenuEntry.LoadButtonBG(content, "menu/button1");
            exitMenuEntry.LoadButtonBG(content, "menu/button1");
            tellAFriendMenuEntry.LoadButtonBG(content, "menu/button1");

            playGameMenuEntry.AdditionalText = "Play the game";

            if (PlayerProfileManager.Instance.CurrentPlayerProfile.UnlockedLevel[20])
            {
                survivalGameMenuEntry.AdditionalText = "Play against an endless wave of enemies";
            }
            else
            {
                survivalGameMenuEntry.AdditionalText = "Finish all the levels to unlock Survival";
            }
            
            achivementsGameMenuEntry.AdditionalText = "Show statistics about how you play";
            tellAFriendMenuEntry.AdditionalText = "Tell a friend about Gum Drop Celestial Frontier";
            creditsMenuEntry.AdditionalText = "People who contributed to the game";
            exitMenuEntry.AdditionalText = "Exit the game";
        }



       

        #endregion
        #region Constructor


        public MainMenuScreen()
            : base("",true)
        {
            // Hook up menu event handlers.
            playGameMenuEntry.Selected += PlayGameMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            creditsMenuEntry.Selected += CreditsMenuEntrySelected;
            tellAFriendMenuEntry.Selected += TellAFriendMenuEntrySelected;
            achivementsGameMenuEntry.Selected += AchievementsMenuEntrySelected;
            exitMenuEntry.Selected += Exit;
            if (PlayerProfileManager.Instance.CurrentPlayerProfile.UnlockedLevel[20])
            {
                survivalGameMenuEntry.Selected += SurvivalGameMenuEntrySelected;
            }
            else
            {
               
                survivalGameMenuEntry.RegularColor = new Color(50,50,50);
                survivalGameMenuEntry.SelectedColor = new Color(50, 50, 50);
                survivalGameMenuEntry.NoSelectAnimation = true;
                survivalGameMenuEntry.AdditionalText = "Finish Normal Mode to Unlock";
            }
            
            // Add entries to the menu.
            MenuEntries.Add(playGameMenuEntry);
            MenuEntries.Add(survivalGameMenuEntry);
            MenuEntries.Add(achivementsGameMenuEntry);
            if (PlayerProfileManager.Instance.CanPlayerTellAFriend())
            {
                MenuEntries.Add(tellAFriendMenuEntry);
            }
            MenuEntries.Add(creditsMenuEntry);
            MenuEntries.Add(exitMenuEntry);
            TransitionOnTime = TimeSpan.FromSeconds(1.0);

            
        }

        #endregion

        #region Update and Draw


        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
#if XBOX || WINDOWS
            if (GameInputManager.Instance.InputType == InputType.Controller)
            {
                Reticule.Instance.IsVisible = true;
            }
#endif
           
        }



        #endregion

        #region Handle Input

        /// <summary>
        /// Event handler for when the Tell A Friend menu entry is selected.
        /// </summary>
        void TellAFriendMenuEntrySelected(object sender, EventArgs e)
        {
            if (!Guide.IsVisible)
            {
                if (PlayerProfileManager.Instance.CanPlayerTellAFriend())
                {
                    Guide.ShowComposeMessage(PlayerProfileManager.Instance.PlayerIndex, "Try out Gum Drop Celestial Frontier on Xbox Live Game Communities", null);
                }
            }
        }




        /// <summary>
        /// Event handler for when the Achievements menu entry is selected.
        /// </summary>
        void AchievementsMenuEntrySelected(object sender, EventArgs e)
        {

            ScreenManager.AddScreen(new AchievementsMenuScreen());
        }



        /// <summary>
        /// Event handler for when the SurvivalGame menu entry is selected.
        /// </summary>
        void SurvivalGameMenuEntrySelected(object sender, EventArgs e)
        {
            ExitScreen();
            ScreenManager.AddScreen(new SurvivalMenuScreen("maps/survival"));
        }

        /// <summary>
        /// Event handler for when the PlayGame menu entry is selected.
        /// </summary>
        void PlayGameMenuEntrySelected(object sender, EventArgs e)
        {
            ExitScreen();
            ScreenManager.AddScreen(new LevelSelectMenuScreen());
           
        }


        /// <summary>
        /// Event handler for when the Options menu entry is selected.
        /// </summary>
        void OptionsMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen());
        }


        /// <summary>
        /// Event handler for when the Credits menu entry is selected.
        /// </summary>
        void CreditsMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new CreditsMenuScreen());
        }


        /// <summary>
        /// When the user cancels the main menu, ask if they want to exit the sample.
        /// </summary>
        public void Exit(object sender, EventArgs e)
        {
                OnCancel();
        }

       

        protected override void OnCancel()
        {

            ConfirmationScreen tempScreen = new ConfirmationScreen("Exit Operation Gum Drop?");
            tempScreen.Yes += ConfirmExitMessageBoxAccepted;

            ScreenManager.AddScreen(tempScreen);


            
        }
        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to exit" message box.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, EventArgs e)
        {
            bool demoExpired = false;

            PlayerProfileManager.Instance.Save();
            if (!demoExpired)
            {
                ScreenManager.Game.Exit();
               
            }
            else
            {

                ScreenManager.AddScreen(new UpSellScreen());
            }

                
        }
        #endregion


        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            spriteBatch.Begin();
            Vector2 additionalLoc = new Vector2(400, 520);
            if (selectedEntry > -1)
            {
                DrawText(MenuEntries[selectedEntry].AdditionalText, additionalLoc, titleColor, 0, Vector2.Zero, 1f);
            }
            spriteBatch.End();
        }
    }
}

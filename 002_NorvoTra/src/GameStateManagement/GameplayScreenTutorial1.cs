/*
 * Runs the first tutorial level on top of the shared gameplay screen. Each update runs the base
 * gameplay, shows a hint popup once when a timer fires while the player has control, and ends the
 * level on a loss or a win. The continueGamePlay flag makes the end-of-level work run only once. A
 * win unlocks the next map, saves the profile, records the score and then picks the follow-up
 * screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.Game;
using NorvoTra.System;

namespace GameStateManagement
{
    internal class GameplayScreenTutorial1 : GameplayScreen
    {
        TimePair tutorialTimeout = new TimePair(5 * 1000);  // 5 second before showing tutorial
        public GameplayScreenTutorial1(string levelDetails)
            : base()
        {

            TransitionOnTime = TimeSpan.FromSeconds(2.0);
            TransitionOffTime = TimeSpan.FromSeconds(2.0);

            // Kept as the key under which the high score is saved, and passed on to the follow-up
            // screens.
            this.levelDetails = levelDetails;
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            //Tutorial
            tutorialTimeout.Update(gameTime);
            if (tutorialTimeout.IsTriggered(true) && GamePlayer.Instance.PlayerHasControl)
            {
                ScreenManager.AddScreen(new TutorialPopUpScreen("menu/panel1", "menu/panel6"));
                // Switching the timer off makes the hint appear only once per level.
                tutorialTimeout.Active = false;
            }

            //End of Level when the player dies
            if (GameLevelManager.Instance.PlayerLost && continueGamePlay == false)
            {
                // Setting the flag first stops this branch and the win branch below from running
                // again on later updates. Because this branch returns, a frame where both flags
                // are set ends as a loss.
                continueGamePlay = true;
                DisableGamePlay();

                GameScoreManager.Instance.Lost();
                ScreenManager.AddScreen(new GameOverScreen("normal"));
                return;
            }

            //End of Level
            if (GameBase.Instance.PlayerWon && continueGamePlay == false)
            {
                continueGamePlay = true;
                DisableGamePlay();

                //unlock next level
                bool newMapUnlock = PlayerProfileManager.Instance.UnlockNextMap();

                //Save profile data
                PlayerProfileManager.Instance.Save();

                //save high score
                GameScoreManager.Instance.Win();

                // A positive result opens the in-game high score screen, and zero or less falls
                // back to the plain level complete screen; both receive newMapUnlock.
                if (PlayerProfileManager.Instance.SaveHighScore(
                    levelDetails,
                    PlayerProfileManager.Instance.GamerName,
                    GameScoreManager.Instance.Score) > 0) //gets all the user data, and saves it to the correct array location
                {
                    ScreenManager.AddScreen(new HighScoreScreenInGame(GameLevelManager.Instance.MapDetails.Name, levelDetails, newMapUnlock));
                }
                else
                {
                    ScreenManager.AddScreen(new GameLevelCompleteScreen(levelDetails, newMapUnlock));
                }
            }
        }
    }
}

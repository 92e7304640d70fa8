#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NorvoTra.Game;
using NorvoTra.System;
#endregion

namespace GameStateManagement
{
    class GameplayScreenTutorial2 : GameplayScreen
    {
        TimePair tutorialTimeout = new TimePair(5000);
        /// <summary>
        /// Constructor.
        /// </summary>
        public GameplayScreenTutorial2(string levelDetails)
        {
            TransitionOnTime = TimeSpan.FromSeconds(2.0);
            TransitionOffTime = TimeSpan.FromSeconds(2.0);
            this.levelDetails = levelDetails;
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            tutorialTimeout.Update(gameTime);
            if (tutorialTimeout.IsTriggered(true) && GamePlayer.Instance.PlayerHasControl)
            {
                ScreenManager.AddScreen(new TutorialPopUpScreen("menu/panel2", "menu/panel3"));
                tutorialTimeout.Active = false;
            }

            if (GameLevelManager.Instance.PlayerLost)
            {
                if (!continueGamePlay)
                {
                    continueGamePlay = true;
                    DisableGamePlay();
                    GameScoreManager.Instance.Lost();
                    ScreenManager.AddScreen(new GameOverScreen("normal"));
                }
            }
            else if (GameBase.Instance.PlayerWon)
            {
                if (!continueGamePlay)
                {
                    continueGamePlay = true;
                    DisableGamePlay();
                    bool unlockedNextMap = PlayerProfileManager.Instance.UnlockNextMap();
                    PlayerProfileManager.Instance.Save();

                    GameScoreManager.Instance.Win();

                    // If this is a high score, then show the high score screen.  If not, end the game.
                    if (PlayerProfileManager.Instance.SaveHighScore(levelDetails, PlayerProfileManager.Instance.GamerName, GameScoreManager.Instance.Score, false) > 0)
                    {
                        ScreenManager.AddScreen(new HighScoreScreenInGame(GameLevelManager.Instance.MapDetails.Name, levelDetails, unlockedNextMap));
                    }
                    else
                    {
                        ScreenManager.AddScreen(new GameLevelCompleteScreen(levelDetails, unlockedNextMap));

                    }

                }
            }
        }
    }
}

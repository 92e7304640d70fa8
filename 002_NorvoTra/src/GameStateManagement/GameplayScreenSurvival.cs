#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NorvoTra.Game;
#endregion

namespace GameStateManagement
{
    class GameplayScreenSurvival : GameplayScreen
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public GameplayScreenSurvival(string levelDetails)
        {
            TransitionOnTime = TimeSpan.FromSeconds(2.0);
            TransitionOffTime = TimeSpan.FromSeconds(2.0);
            this.levelDetails = levelDetails;
        }
        
        /// <summary>
        /// Handles player input and opens the pause menu when requested.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");


            if (input.PauseGame)
            {
                ScreenManager.AddScreen(new PauseMenuScreen("survival"));
            }
        }

        /// <summary>
        /// Updates the screen and ends the game once the player has won or lost.
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="otherScreenHasFocus"></param>
        /// <param name="coveredByOtherScreen"></param>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            
            if (GameLevelManager.Instance.PlayerLost || GameBase.Instance.PlayerWon)
            {
                if (!continueGamePlay)
                {
                    continueGamePlay = true;
                    DisableGamePlay();

                    // If this is a high score, then show the high score screen.  If not, end the game.
                    if (PlayerProfileManager.Instance.SaveHighScore(levelDetails, PlayerProfileManager.Instance.GamerName, GameScoreManager.Instance.Score, false) > 0)
                    {
                        ScreenManager.AddScreen(new HighScoreScreenInGame(GameLevelManager.Instance.MapDetails.Name, levelDetails, false));
                    }
                    else
                    {
                        ScreenManager.AddScreen(new GameLevelCompleteScreen(levelDetails, false));

                    }

                }
            }
        }
    }
}

/*
 * Runs a plain level, the levels after the tutorials and every restart, on top of the shared
 * gameplay screen; the tutorial levels build on it. It ends the level once: a loss shows the game
 * over screen, and a win unlocks the next map, saves the profile, records the score and shows the
 * high score entry when the score ranks, else the level complete screen.
 */
using System;
using Microsoft.Xna.Framework;
using NorvoTra.Game;

namespace GameStateManagement
{
    class GameplayScreenLevel : GameplayScreen
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public GameplayScreenLevel(string levelDetails)
        {
            TransitionOnTime = TimeSpan.FromSeconds(2.0);
            TransitionOffTime = TimeSpan.FromSeconds(2.0);
            this.levelDetails = levelDetails;
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // continueGamePlay is set at the end of the level, so the end runs once.
            if (continueGamePlay)
                return;

            if (GameLevelManager.Instance.PlayerLost)
            {
                continueGamePlay = true;
                DisableGamePlay();
                GameScoreManager.Instance.Lost();
                ScreenManager.AddScreen(new GameOverScreen("normal"));
            }
            else if (GameBase.Instance.PlayerWon)
            {
                continueGamePlay = true;
                DisableGamePlay();
                bool unlockedNextMap = PlayerProfileManager.Instance.UnlockNextMap();
                PlayerProfileManager.Instance.Save();

                GameScoreManager.Instance.Win();

                if (PlayerProfileManager.Instance.SaveHighScore(levelDetails, PlayerProfileManager.Instance.GamerName, GameScoreManager.Instance.Score) > 0)
                    ScreenManager.AddScreen(new HighScoreScreenInGame(GameLevelManager.Instance.MapDetails.Name, levelDetails, unlockedNextMap));
                else
                    ScreenManager.AddScreen(new GameLevelCompleteScreen(levelDetails, unlockedNextMap));
            }
        }
    }
}

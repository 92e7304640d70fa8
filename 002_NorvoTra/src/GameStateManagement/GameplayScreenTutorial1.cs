/*
 * Runs the first tutorial level on top of the plain level screen. Each update runs the base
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
    internal class GameplayScreenTutorial1 : GameplayScreenLevel
    {
        TimePair tutorialTimeout = new TimePair(5 * 1000);  // 5 second before showing tutorial
        public GameplayScreenTutorial1(string levelDetails)
            : base(levelDetails)
        {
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
        }
    }
}

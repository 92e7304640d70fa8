/*
 * Runs the third tutorial level: a plain level that shows the last two tutorial panels once, five
 * seconds in, while the player has control.
 */
using Microsoft.Xna.Framework;
using NorvoTra.Game;
using NorvoTra.System;

namespace GameStateManagement
{
    class GameplayScreenTutorial3 : GameplayScreenLevel
    {
        TimePair tutorialTimeout = new TimePair(5000);

        public GameplayScreenTutorial3(string levelDetails)
            : base(levelDetails)
        {
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            tutorialTimeout.Update(gameTime);
            if (tutorialTimeout.IsTriggered(true) && GamePlayer.Instance.PlayerHasControl)
            {
                ScreenManager.AddScreen(new TutorialPopUpScreen("menu/panel4", "menu/panel5"));
                tutorialTimeout.Active = false;
            }
        }
    }
}

/*
 * Runs the second tutorial level as an ordinary level screen and, after five seconds of game time,
 * adds a tutorial pop-up showing two panel images once the player has control.
 */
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
    class GameplayScreenTutorial2 : GameplayScreenLevel
    {
        TimePair tutorialTimeout = new TimePair(5000);
        /// <summary>
        /// Constructor.
        /// </summary>
        public GameplayScreenTutorial2(string levelDetails)
            : base(levelDetails)
        {
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            tutorialTimeout.Update(gameTime);
            // IsTriggered runs first and resets the count, so if the player lacks control at that
            // moment the pop-up waits another full 5000 ms.
            if (tutorialTimeout.IsTriggered(true) && GamePlayer.Instance.PlayerHasControl)
            {
                ScreenManager.AddScreen(new TutorialPopUpScreen("menu/panel2", "menu/panel3"));
                tutorialTimeout.Active = false;
            }
        }
    }
}

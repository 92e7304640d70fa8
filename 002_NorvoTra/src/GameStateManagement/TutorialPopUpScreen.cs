/*
 * Presents a popup that pages through a sequence of tutorial images, one per OK press, over a
 * darkened background. The constructor keeps the asset paths it is given. LoadContent turns them
 * into textures and restarts at the first page. Each OK advances the page index, and once the
 * index passes the last image the screen exits. Draw shows the current image centered on screen
 * with the OK button below it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameStateManagement;

using NorvoTra.System;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using System.Xml.Serialization;


namespace GameStateManagement
{
    public class TutorialPopUpScreen : MenuScreen
    {
        MenuEntry yesMenuEntry = new MenuEntry("OK");

        List<Texture2D> tutorialPanel = new List<Texture2D>();

        int currentIndex = 0;

        /// <summary>
        /// These are the asset paths passed as params. Each one is cast to string when loaded, so
        /// every argument must be a string.
        /// </summary>
        object [] paths;

        public override void UnloadContent()
        {
            base.UnloadContent();
        }

        public override void LoadContent()
        {
            base.LoadContent();


            yesMenuEntry.LoadButtonBG(content, "menu/button1");

            // Clearing first stops a repeated LoadContent from adding the images twice.
            tutorialPanel.Clear();

            for (int i = 0; i < paths.Length; i++)
            {
                tutorialPanel.Add(content.Load<Texture2D>((string)paths[i]));
            }


            currentIndex = 0;

        }

        public TutorialPopUpScreen(params object [] paths)
            : base("", false)
        {
            yesMenuEntry.Selected += YesButton;
            MenuEntries.Add(yesMenuEntry);

            this.IsPopup = true;

            this.paths = paths;

        }

        private void YesButton(object sender, EventArgs e)
        {
            
            // The index stops at the image count. For example, with three images the third OK
            // moves it from 2 to 3 and closes the screen, and with no images the first OK closes
            // it.
            if(currentIndex < tutorialPanel.Count)
            {
                currentIndex++;
            }

            if(currentIndex >= tutorialPanel.Count)
            {
                GC.Collect();
                ExitScreen();
            }
            
        }

        public override void Draw(GameTime gameTime)
        {
            // Make sure our text is drawn relative to the viewport of the current device.
            spriteBatch = ScreenManager.SpriteBatch;
            font = ScreenManager.Font;

            // darken the background
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            Vector2 instructionsPosition = new Vector2(ResolutionManager.Instance.ScreenWidth / 2, ResolutionManager.Instance.ScreenHeight / 2);
            Vector2 pos2 = instructionsPosition;
            Color color = new Color(255, 255, 255, (int)TransitionAlpha);


            spriteBatch.Begin();

            //We should be counting consequetive index at this time.
            if (currentIndex < tutorialPanel.Count)
            {
                // The image uses its own center as origin, so it sits centered whatever its size.
                // The check above keeps the index within the loaded pages.
                spriteBatch.Draw(tutorialPanel[currentIndex], instructionsPosition, null, color, 0, new Vector2(tutorialPanel[currentIndex].Width / 2, tutorialPanel[currentIndex].Height / 2), 1f, SpriteEffects.None, 0f);
            }
            
            // The button is placed 280 pixels below the screen center, under the image.
            pos2.Y += 280;


            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, pos2, isSelected, gameTime);

                pos2.Y += 200;
            }

            spriteBatch.End();
        }
    }
}

/*
 * Shows a full-screen picture of the controls for the current input device, with one Back button
 * that exits the screen. The picture is chosen once in LoadContent from the input manager's
 * InputType, so switching devices while the screen is open does not change it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.Game;
using NorvoTra.System;

namespace GameStateManagement
{
    public class ControlsScreen : MenuScreen
    {
        Texture2D backgroundTexture;

        #region Initialization

        public override void UnloadContent()
        {
            base.UnloadContent();
        }

        public override void LoadContent()
        {
            base.LoadContent();

            backMenuEntry.LoadButtonBG(content, "menu/button1");

            // Keyboard and Controller each map to their own texture; any other input type leaves
            // backgroundTexture unassigned.
            if (GameInputManager.Instance.InputType == InputType.Keyboard)
            {
                backgroundTexture = content.Load<Texture2D>("Menu/KeyboardControls");
            }
            else if (GameInputManager.Instance.InputType == InputType.Controller)
            {
                backgroundTexture = content.Load<Texture2D>("Menu/ControllerControls");
            }
        }

        /// <summary>
        /// Declared below LoadContent, but as a field initializer it is created before the
        /// constructor runs, so the constructor can wire it and add it.
        /// </summary>
        MenuEntry backMenuEntry = new MenuEntry("Back");

        /// <summary>
        /// Constructor.
        /// </summary>
        public ControlsScreen()
            : base ("", false)
        {
            backMenuEntry.Selected += BackButton;
            MenuEntries.Add(backMenuEntry);
        }


        #endregion

        void BackButton(object sender, EventArgs e)
        {
            ExitScreen();
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch = ScreenManager.SpriteBatch;
            font = ScreenManager.Font;

            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            //Menu
            Vector2 menuPosition = viewportSize / 2;

            // X stays at the viewport centre, while Y is fixed at 600 px whatever the viewport
            // height.
            menuPosition.Y = 600;

            // Fade the popup alpha during transitions.
            Color color = new Color(255, 255, 255, (int)TransitionAlpha);

            spriteBatch.Begin();
            // Drawn at the top-left corner at its own size and faded with the screen's transition
            // alpha.
            spriteBatch.Draw(backgroundTexture, Vector2.Zero, color);

            //menu
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, menuPosition, isSelected, gameTime);
                menuPosition.X += 200;
            }

            spriteBatch.End();
        }
    }
}

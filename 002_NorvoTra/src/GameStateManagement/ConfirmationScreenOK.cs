/*
 * Shows a message popup with a single OK button over the darkened screens below it. Selecting OK
 * raises the Yes event and then starts the screen's exit, so handlers run before the popup
 * transitions off. Draw centres the message in a gradient panel and lays the menu entries out in a
 * row below the viewport centre. HandleInput adds left/right wrapping on top of the base menu
 * input.
 */
#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace GameStateManagement
{
    /// <summary>
    /// A popup message screen used to display "are you sure?"
    /// confirmation messages.
    /// </summary>
    public class ConfirmationScreenOK : MenuScreen
    {
        #region Fields
        /// <summary>
        /// This is the only entry, and the constructor wires its Selected event to YesButton.
        /// </summary>
        MenuEntry OKMenuEntry = new MenuEntry("OK");

        string message;
        Texture2D gradientTexture;
        #endregion

        #region Events

        public event EventHandler<EventArgs> Yes;
        public event EventHandler<EventArgs> No;

        #endregion

        #region Initialization

        public override void UnloadContent()
        {
            base.UnloadContent();
        }

        public override void LoadContent()
        {
            base.LoadContent();

            OKMenuEntry.LoadButtonBG(content, "menu/button1");

            // Loaded after the base load from the screen's content manager, then stretched behind
            // the message as the panel.
            gradientTexture = content.Load<Texture2D>("Menu/gradient");
        }

        /// <summary>
        /// Constructor adds a single "OK" entry below the message.
        /// </summary>
        public ConfirmationScreenOK(string message)
            : base("", false)
        {
            OKMenuEntry.Selected +=
                new EventHandler<EventArgs>(YesButton);


            MenuEntries.Add(OKMenuEntry);
            this.message = message;
        }


        #endregion

        #region Handle Input
        /// <summary>
        /// Responds to user input, moving the selection between entries.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            base.HandleInput(input);
            if (input.MenuLeft)
            {
                // Left and right wrap around the ends of the list, so with the single OK entry the
                // index always comes back to 0.
                selectedEntry--;
                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            if (input.MenuRight)
            {
                selectedEntry++;
                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }
        }

        private void YesButton(object sender, EventArgs e)
        {
            if (Yes != null)
                Yes(this, EventArgs.Empty);

            ExitScreen();
        }

        #endregion

        #region Draw

        public override void Draw(GameTime gameTime)
        {
            // Darken down any other screens that were drawn beneath the popup.
            spriteBatch = ScreenManager.SpriteBatch;
            font = ScreenManager.Font;

            // TransitionAlpha is scaled by 2/3 in integer math, so a fully visible popup darkens
            // the back buffer at alpha 170 (255 * 2 / 3).
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            Vector2 messageSize = font.MeasureString(message);
            // For example, a 200x30 message on a 1280x720 viewport starts at (540, 345). The panel
            // below then becomes (508, 329, 264, 62), which gives 32 px of margin left and right
            // and 16 px above and below.
            Vector2 textPosition = (viewportSize - messageSize) / 2;
            Vector2 menuPosition = viewportSize / 2;

            // The background includes a border somewhat larger than the text itself.
            Rectangle backgroundRectangle = new Rectangle((int)textPosition.X - 32,
                                                          (int)textPosition.Y - 16,
                                                          (int)messageSize.X + 64,
                                                          (int)messageSize.Y + 32);

            // Fade the popup alpha during transitions.
            Color color = new Color(255, 255, 255, (int)TransitionAlpha);

            spriteBatch.Begin();

            // Draw the background rectangle.

            spriteBatch.Draw(gradientTexture, backgroundRectangle, color);
            DrawText(font, message, textPosition, color);
            
            //menu
            menuPosition.Y += 100;
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                // The highlight is shown only while the screen reports IsActive.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, menuPosition, isSelected, gameTime);
                menuPosition.X += 200;
            }

            spriteBatch.End();
        }
        #endregion
    }
}

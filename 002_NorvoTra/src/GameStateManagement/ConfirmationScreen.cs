/*
 * Shows a yes/no popup: the message sits centered on a tinted backing box over the darkened
 * screens beneath, with the two choices laid out in a row below it. Picking either entry raises
 * the matching Yes or No event and then closes the screen. Left and right input cycle the
 * selection, on top of whatever input the base menu already handles. LoadContent has to run before
 * Draw, because Draw uses the gradient texture that LoadContent sets.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace GameStateManagement
{
    public class ConfirmationScreen : MenuScreen
    {
        #region Fields

        #region User Content
        /// <summary>
        /// Text centered in the popup; stays empty when the parameterless constructor is used.
        /// </summary>
        private string message = "";
        #endregion

        #region Internal
        /// <summary>
        /// Stretched over the backing rectangle behind the message; set in LoadContent.
        /// </summary>
        private Texture2D gradientTexture;
        #endregion

        #region Component
        /// <summary>
        /// Labels are looked up in the localization table when the field is initialized, which
        /// happens as the screen is constructed.
        /// </summary>
        private MenuEntry yesMenuEntry = new MenuEntry(NorvoTra.System.LocalizationManager.Instance.Text["menuYes"]);
        private MenuEntry noMenuEntry = new MenuEntry(NorvoTra.System.LocalizationManager.Instance.Text["menuNo"]);
        #endregion
        #endregion

        #region Events

        /// <summary>
        /// Occurs when the player accepts the message box.
        /// </summary>
        public event EventHandler<EventArgs> Yes;

        /// <summary>
        /// Occurs when the player cancels the message box.
        /// </summary>
        public event EventHandler<EventArgs> No;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor adds the yes and no menu entries.
        /// </summary>
        public ConfirmationScreen()
            : base("", false)
        {
            // Both handlers raise their event and then exit the screen, so either choice closes
            // the popup.
            yesMenuEntry.Selected +=new EventHandler<EventArgs>(YesButton);
            noMenuEntry.Selected += new EventHandler<EventArgs>(NoButton);

            // The order of these adds fixes the indices: yes is 0 and no is 1. Draw offsets the
            // row by entry 0's width, and HandleInput wraps over these indices.
            MenuEntries.Add(yesMenuEntry);
            MenuEntries.Add(noMenuEntry);
        }

        /// <summary>
        /// Constructor adds the yes and no menu entries and sets the message to show.
        /// </summary>
        public ConfirmationScreen(string message) : base("", false)
        {
            yesMenuEntry.Selected += new EventHandler<EventArgs>(YesButton);
            noMenuEntry.Selected += new EventHandler<EventArgs>(NoButton);

            MenuEntries.Add(yesMenuEntry);
            MenuEntries.Add(noMenuEntry);

            // Each constructor chains to the base constructor on its own, so the entry setup is
            // repeated here rather than shared.
            this.message = message;
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// After the base handling runs, left and right step through the entries with wraparound.
        /// With two entries, Left from 0 goes to -1 and wraps to 1, and Right from 1 goes to 2 and
        /// wraps to 0.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            base.HandleInput(input);

            if (input.MenuLeft)
            {
                selectedEntry--;
                if (selectedEntry < 0)
                {
                    selectedEntry = menuEntries.Count-1;
                }
            }

            if (input.MenuRight)
            {
                selectedEntry++;
                if (selectedEntry >= menuEntries.Count)
                {
                    selectedEntry = 0;
                }
            }
        }

        /// <summary>
        /// The event is raised before ExitScreen, so subscribers run before the screen begins to
        /// close.
        /// </summary>
        private void YesButton(object sender, EventArgs e)
        {
            if (Yes != null)
                Yes(this, EventArgs.Empty);

            ExitScreen();
        }

        private void NoButton(object sender, EventArgs e)
        {
            if (No != null)
                No(this, EventArgs.Empty);

            ExitScreen();
        }
        #endregion

        #region Draw


        /// <summary>
        /// Draws the message box.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Copies the manager's shared sprite batch and font into the inherited fields on every
            // frame.
            spriteBatch = ScreenManager.SpriteBatch;
            font = ScreenManager.Font;


            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            // Center the message text in the viewport.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            Vector2 textSize = font.MeasureString(message);
            // Example: an 800x480 viewport and a 200x40 message give a text position of (300,220).
            Vector2 textPosition = (viewportSize - textSize) / 2;

            Vector2 menuPosition = viewportSize/2;

            // Pads the text by 32 px on the left and right and 16 px on the top and bottom. With
            // the example above, the rectangle is (268,204,264,72).
            Rectangle backrect = new Rectangle((int)textPosition.X - 32, (int)textPosition.Y - 16,
                                               (int)textSize.X + 64,
                                               (int)textSize.Y + 32);
            

            // A white tint whose alpha is TransitionAlpha, so the box and the text fade together
            // with the screen transition.
            Color backgroundColor = new Color(255, 255, 255,
                                                          (int)TransitionAlpha);
 
            
            // The background includes a border somewhat larger than the text itself.

            spriteBatch.Begin();
            spriteBatch.Draw(gradientTexture, backrect, backgroundColor);
            DrawText(font, message, textPosition, backgroundColor, 0, Vector2.Zero, 1);

            

            // The entry row sits 100 px below the screen center and is shifted left by half of
            // entry 0's width.
            menuPosition.Y += 100;
            menuPosition.X -= menuEntries[0].Dimensions.X / 2;

            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                // An entry is highlighted only while IsActive is true.
                bool isSelected = IsActive && (i == selectedEntry);
                menuEntry.Draw(this, menuPosition, isSelected, gameTime);

                // Each following entry is drawn 200 px to the right, so "no" appears 200 px right
                // of "yes".
                menuPosition.X += 200;

            }

            spriteBatch.End();
        }
        #endregion

        public override void UnloadContent()
        {
            base.UnloadContent();
        }


        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {

            base.LoadContent();

            // Both entries use the same button background asset through the inherited content
            // manager.
            yesMenuEntry.LoadButtonBG(content, "menu/button1");
            noMenuEntry.LoadButtonBG(content, "menu/button1");
            gradientTexture = content.Load<Texture2D>("Menu/gradient");

        }
    }
}

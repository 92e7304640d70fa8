using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using NorvoTra.System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace GameStateManagement
{
    /// <summary>
    /// Helper class represents a single entry in a MenuScreen. By default this
    /// just draws the entry text string, but it can be customized to display menu
    /// entries in different ways. This also provides an event that will be raised
    /// when the menu entry is selected.
    /// </summary>
    public class MenuEntry
    {
        /// <summary>
        /// The text rendered for this entry.
        /// </summary>
        string text;
        Vector2 dimensions = Vector2.Zero;

        Color textColor = Color.White;
        Color shadowColor = Color.Black;
        Color selectedColor = Color.White;
        Color regularColor = Color.Gray;
        /// <summary>
        /// Tracks a fading selection effect on the entry.
        /// </summary>
        /// <remarks>
        /// The entries transition out of the selection effect when they are deselected.
        /// </remarks>
        float selectionFade;
        string data;
        Vector2 position;
        Texture2D buttonTexture;
        bool manualPosition = false;
        bool noSelectAnimation = false;
        Vector2 addedPosition = Vector2.Zero;
        bool displayText = true;
        float scale = 1;
        string additionalText;

        #region Properties

        public Color SelectedColor
        {
            set
            {
                selectedColor = value;
            }
            get
            {
                return selectedColor;
            }
        }

        public Color RegularColor
        {
            set
            {
                regularColor = value;
            }

            get
            {
                return regularColor;
            }
        }

        public Color ShadowColor
        {
            set
            {
                shadowColor = value;
            }
            get 
            { 
                return shadowColor; 
            }
        }

        public Color TextColor
        {
            set
            {
                textColor = value;
            }

            get
            {
                return textColor;
            }
        }

        public bool NoSelectAnimation
        {
            set
            {
                noSelectAnimation = value;
            }

            get
            {
                return noSelectAnimation;
            }
        }

        public bool ManualPosition
        {
            set
            {
                manualPosition = value;
            }

            get
            {
                return manualPosition;
            }
        }

        public bool DisplayText
        {
            set
            {
                displayText = value;
            }

            get
            {
                return displayText;
            }
        }

        public string AdditionalText
        {
            set
            {
                additionalText = value;
            }

            get
            {
                return additionalText;
            }
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public Vector2 Dimensions
        {
            set { dimensions = value; }
            get { return dimensions; }
        }

        public float Scale
        {
            get
            {
                return scale;
            }
            set
            {
                scale = value;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Event raised when the menu entry is selected.
        /// </summary>
        public event EventHandler<EventArgs> Selected;


        /// <summary>
        /// Method for raising the Selected event.
        /// </summary>
        protected internal virtual void OnSelectEntry()
        {
            if (Selected != null)
            {
                Selected(this, EventArgs.Empty);
            }
            AudioManager.Instance.Play("Sound/menu_select");
        }


        #endregion

        /// <summary>
        /// Constructs a new menu entry with the specified text.
        /// </summary>
        public MenuEntry(string text)
        {
            this.text = text;
        }

        public MenuEntry(string text, string additionalText)
        {
            this.text = text;
            this.additionalText = additionalText;
        }

        public void LoadButtonBG(ContentManager content, string buttonImagePath)
        {
            buttonTexture = content.Load<Texture2D>(buttonImagePath);
        }

        public string Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
            }
        }

        /// <summary>
        /// Updates the menu entry.
        /// </summary>
        public virtual void Update(GameScreen screen, bool isSelected, GameTime gameTime)
        {
            // When the menu selection changes, entries gradually fade between
            // their selected and deselected appearance, rather than instantly
            // popping to the new state.
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds / 2;

            if (noSelectAnimation)
            {

                if (isSelected)
                {
                    selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
                    scale = Math.Max(scale - fadeSpeed * 10, 1.1f);
                }
                else
                {
                    selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
                    scale = Math.Min(scale + fadeSpeed * 10, 1f);
                }
            }
            else
            {
                if (isSelected)
                {
                    selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
                    float pulsate = (float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * 6) + 1;
                    scale = 1 + pulsate * 0.05f * selectionFade;
                }
                else
                {
                    selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
                    scale = Math.Max(scale - fadeSpeed * 10, 1f);
                }
            }
            
        }

        /// <summary>
        /// Draws the menu entry. This can be overridden to customize the appearance.
        /// </summary>
        public virtual void Draw(GameScreen screen, Vector2 positionPassedIn, bool isSelected, GameTime gameTime)
        {
            if (!manualPosition)
            {
                position = positionPassedIn;
            }
            
            dimensions = screen.ScreenManager.Font.MeasureString(Text);

            if (buttonTexture != null)
            {
                dimensions.X = buttonTexture.Width;
                dimensions.Y = buttonTexture.Height;
            }
            // Draw the selected entry in the selected color, otherwise in the regular color.
            Color color = isSelected ? selectedColor : regularColor;

            // Modify the alpha to fade text out during transitions.
            color = new Color(color.R, color.G, color.B, screen.TransitionAlpha);

            ScreenManager screenManager = screen.ScreenManager;
            SpriteBatch spriteBatch = screenManager.SpriteBatch;
            SpriteFont font = screenManager.Font;

            if (buttonTexture != null)
            {
                if (!buttonTexture.IsDisposed)
                {
                    spriteBatch.Draw(buttonTexture, position + addedPosition, null, color, 0, new Vector2(buttonTexture.Width / 2, buttonTexture.Height / 2), scale, SpriteEffects.None, 0);
                }
            }

            Vector2 newPosition = position + addedPosition;

            newPosition.X -=  font.MeasureString(text).X / 2;
            newPosition.Y -= font.MeasureString(text).Y / 2;

            
            if (displayText)
            {
                spriteBatch.DrawString(font, text, new Vector2(newPosition.X + 2, newPosition.Y + 2), new Color(shadowColor.R, shadowColor.G, shadowColor.B, screen.TransitionAlpha), 0, Vector2.Zero, 1, SpriteEffects.None, 0);

                spriteBatch.DrawString(font, text, newPosition, new Color(textColor.R, textColor.G, textColor.B, screen.TransitionAlpha), 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            }
        }


        /// <summary>
        /// Queries how much space this menu entry requires.
        /// </summary>
        public virtual int GetHeight(MenuScreen screen)
        {
            if (buttonTexture == null)
            {
                return screen.ScreenManager.Font.LineSpacing;
            }
            else
            {
                return buttonTexture.Height;
            }
        }
    }
}

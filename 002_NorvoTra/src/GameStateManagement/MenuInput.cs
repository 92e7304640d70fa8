/*
 * Edits a short line of typed text, such as a name, starting from "player". While Active, each
 * Update appends keyboard input, handles Backspace and toggles a blinking caret. Accepted reports
 * a fresh Enter press, and OnSelectEntry raises Done and plays the select sound.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NorvoTra.Game;
using NorvoTra.System;

namespace GameStateManagement
{
    public class MenuInput
    {
        #region Fields

        bool active = false;
        bool selected = false;

        string text = "player";
        /// <summary>
        /// The length the text is trimmed back to.
        /// </summary>
        int limit = 10;
        Vector2 position;

        TimePair blinkTime = new TimePair(500);
        bool blink;

        #endregion

        #region Properties


        /// <summary>
        /// Gets the text entered so far.
        /// </summary>
        public string Text
        {
            get { return text; }
        }
        public bool Active
        {
            get { return active; }
            set { active = value; }
        }
        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public int Limit
        {
            get { return limit; }
            set { limit = value; }
        }
#endregion

#region Events

        public event EventHandler<EventArgs> Done;
        protected internal virtual void OnSelectEntry()
        {
            if (Done != null)
                Done(this, EventArgs.Empty);

            AudioManager.Instance.Play("Sound/menu_select");
        }
#endregion

#region Update and Draw

        public MenuInput() { }

        public virtual void Update(GameTime gameTime)
        {
            if (active)
            {
                // Input is appended only while the length is at most Limit. If an append pushes
                // the length past Limit, later updates remove one character each until it is back
                // at Limit. With Limit 10, an 11-character text is cut to 10 on the next Update.
                if (text.Length <= Limit)
                    text += GameInputManager.Instance.GetKeyboardInput();
                else
                    text = text.Remove(text.Length - 1);

                // Requires Back to be down now and up last frame, so holding the key deletes only
                // one character. The length check keeps Remove away from an empty string.
                if (GameInputManager.Instance.Input.CurrentKeyboardState.IsKeyDown(Keys.Back)
                    && GameInputManager.Instance.Input.LastKeyboardState.IsKeyUp(Keys.Back) && text.Length > 0)

                    text = text.Remove(text.Length -1);

                blinkTime.Update(gameTime);
                if (blinkTime.IsTriggered(true))
                {
                    // The caret state flips each time the timer triggers, so one on/off cycle
                    // lasts twice the timer period.
                    if (blink)
                        blink = false;
                    else
                        blink = true;
                }
            }
        }

        public bool Accepted()
        {
            // True only on the frame Enter goes down, so holding Enter counts once.
            return GameInputManager.Instance.Input.CurrentKeyboardState.IsKeyDown(Keys.Enter) &&
                GameInputManager.Instance.Input.LastKeyboardState.IsKeyUp(Keys.Enter);
        }

        public virtual void Draw(SpriteBatch spriteBatch, SpriteFont font, Vector2 position, Color color)
        {
            spriteBatch.DrawString(font, text, position, color);
            if (blink)
            {
                // The caret "I" is placed right after the text using its measured width. position
                // is a struct copy, so the caller's vector is unchanged.
                position.X += font.MeasureString(text).X;
                spriteBatch.DrawString(font, "I", position, color);
            }
        }
#endregion
    }
}

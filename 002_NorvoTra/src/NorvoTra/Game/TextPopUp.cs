/*
 * Floating text label that shrinks to nothing over a set time. Initialize sets the text, color,
 * starting scale and duration and restarts the timer. Update advances the timer. Draw scales the
 * text by the fraction of time left. TimeOver reports when the timer has triggered, which the
 * owner can use to drop the popup.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using NorvoTra.Game;

namespace NorvoTra.Game
{
    class TextPopUp
    {
        Vector2 position;

        string text;

        SpriteFont gameFont;

        Color color = Color.White;
        float scale = 2;
        TimePair textTime = new TimePair(500);
        TimePair TextTime
        {
            get { return textTime; }
        }

        public bool TimeOver
        {
            get {return textTime.IsTriggered();}
        }

        public void Initialize(ContentManager content, Vector2 position, string text, Color color, int time, float scale)
        {
            this.position = position;
            this.text = text;
            this.color = color;
            this.scale = scale;
            textTime.MaxTime = time;
            textTime.Reset();
            gameFont = content.Load<SpriteFont>("Menu/bigFont");
        }

        public void Update(GameTime gameTime)
        {
            textTime.Update(gameTime);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // The scale falls linearly from its start to zero. For example, scale 2 with MaxTime
            // 500 draws at 1 when CurrentTime is 250. Multiplying by the float scale first keeps
            // the division in floating point.
            spriteBatch.DrawString(gameFont,text,position, color, 0, Vector2.Zero, scale - scale*textTime.CurrentTime/textTime.MaxTime,SpriteEffects.None, 0);
        }

    }
}

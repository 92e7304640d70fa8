/*
 * Draws a HUD bar that shows a value as a fraction of a maximum, with a background panel and a
 * centred label. Initialize must run first: it loads the brush and panel and fixes the start,
 * panel and text positions from one start point. Update stores the current value, picks the bar
 * colour and pulse rate from the fill ratio, steps the pulse brightness and recomputes the bar's
 * end point. Draw renders the panel, the bar line from start to end, and the label.
 */
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using NorvoTra.System;


namespace NorvoTra.Game
{
    class InformationBar
    {
        private LineBrush brush = new LineBrush();
        /// <summary>
        /// Drives the brightness pulse. Update lowers MaxTime as the bar empties (5, then 3, then
        /// 1), so a lower ratio gives a faster pulse.
        /// </summary>
        private TimePair pulseTime = new TimePair(5);
        /// <summary>
        /// Brightness passed to the brush when drawing. It starts at 150 and moves by colorStep on
        /// each pulse trigger.
        /// </summary>
        private byte colorVal = 150;
        private int colorStep = 1;
        private HudItem hudBG = new HudItem();
        private float maxValue;
        private float ratio;
        private float value;
        private Vector2 startPosition;
        private Vector2 startPositionBar;
        private Vector2 endPositionBar;
        private Vector2 endPosition;
        private Vector2 textPosition;
        private string text;


        public void Initialize(ContentManager content, string texture, int maxValue, string text, Vector2 startPosition, string hudPath)
        {
            brush.Load(content, texture);
            brush.Color = Color.Green;
            // Start, end and bar points all begin at the start position, so before the first
            // Update the bar has zero length and the value equals the maximum.
            startPositionBar = endPositionBar = endPosition = this.startPosition = startPosition;
            value = this.maxValue = maxValue;
            this.text = text;
            // The bar line is drawn 8 px below the start point; Update applies the same offset to
            // the end point.
            startPositionBar.Y += 8;

            hudBG.Initialize(content, "HUD/hudBG");
            hudBG.Position = startPosition;
            hudBG.Position.Y -= 16;
            hudBG.Position.X -= 10;

            textPosition = startPosition;
            // The label sits 230 px right of the start and 13 px above it, and is drawn centred.
            textPosition.X += 230;
            textPosition.Y -= 13;
           

        }

        public void Draw(SpriteBatch spriteBatch)
        {
            hudBG.Draw(spriteBatch, new Color(255, 255, 255, 255));
            brush.Draw(spriteBatch, startPositionBar, endPositionBar, colorVal);
            FontManager.Instance.DisplayGameText(text, textPosition, 1.0f, Justification.Center, new Color(255,255,255,255));
        }

        public void Update(GameTime gameTime, float value, string text = null)
        {
            this.value = value;
            pulseTime.Update(gameTime);

            if (text != null)
                this.text = text;

            // maxValue is a float, so a zero maximum gives an infinite or NaN ratio rather than an
            // exception. Ratios above 1 or below 0 match no branch below, and the previous colour
            // and rate stay.
            ratio = this.value / maxValue;

            //adjust the color of the bar based on how much value is remaining.
            if (ratio <= 1 && ratio > 0.7f)
            {
                pulseTime.MaxTime = 5;
                brush.Color = Color.Green;
            }
            else if(ratio <= 0.7f && ratio > 0.4f)
            {
                pulseTime.MaxTime = 3;
                brush.Color = Color.Yellow;
            }
            else if (ratio <= 0.4f && ratio >= 0)
            {
                pulseTime.MaxTime = 1;
                brush.Color = Color.Red;
            }

            //colorVal in brush mods the pulsing effect.
            if (pulseTime.IsTriggered(true))
            {
                // colorStep is an int, so casting it to byte and adding wraps under C#'s default
                // unchecked arithmetic. A step of -1 becomes 255, and adding 255 to a byte lowers
                // it by one.
                colorVal += (byte)colorStep;
            }

            // This check runs on every Update, not only on a trigger, and flips the step's sign
            // whenever the brightness sits at exactly 150 or 255.
            if (colorVal == 255 || colorVal == 150)
                this.colorStep *= -1;

            //position of where the bar should end.
            endPosition = startPosition;
            // The full bar is 480 px wide. For example, a ratio of 0.5 ends the bar 240 px right
            // of the start.
            endPosition.X += (ratio * 480);
            
            //move down bar to be in position.
            endPositionBar = endPosition;
            endPositionBar.Y += 8;

            
           
        }
    }
}

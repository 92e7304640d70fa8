using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.System
{
    /// <summary>
    /// Draws a line between two points by stretching a texture along it.
    /// </summary>
    public class LineBrush
    {
        #region Fields
        Texture2D texture;
        Color color = Color.White;
        /// <summary>
        /// 0 keeps the height of the texture.
        /// </summary>
        float thickness;
        #endregion

        #region Properties
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        public float Thickness
        {
            get { return thickness; }
            set { thickness = value; }
        }
        #endregion

        #region Initialization
        /// <summary>
        /// A brush as thick as its texture.
        /// </summary>
        public LineBrush()
        {
        }

        public LineBrush(int thickness, Color color)
        {
            this.thickness = thickness;
            this.color = color;
        }

        /// <summary>
        /// Loads the plain line texture.
        /// </summary>
        public void Load(ContentManager content)
        {
            Load(content, "Particles/line");
        }

        public void Load(ContentManager content, string path)
        {
            texture = content.Load<Texture2D>(path);
        }
        #endregion

        #region Draw
        public void Draw(SpriteBatch spriteBatch, Vector2 start, Vector2 end)
        {
            Draw(spriteBatch, start, end, color);
        }

        /// <summary>
        /// Draws the line in the brush's colour with the given alpha.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Vector2 start, Vector2 end, byte alpha)
        {
            Draw(spriteBatch, start, end, new Color(color.R, color.G, color.B, alpha));
        }

        void Draw(SpriteBatch spriteBatch, Vector2 start, Vector2 end, Color lineColor)
        {
            Vector2 line = end - start;
            float height = thickness > 0 ? thickness : texture.Height;
            spriteBatch.Draw(texture, start, null, lineColor, (float)Math.Atan2(line.Y, line.X),
                new Vector2(0, texture.Height / 2f), new Vector2(line.Length() / texture.Width, height / texture.Height),
                SpriteEffects.None, 0);
        }
        #endregion
    }
}

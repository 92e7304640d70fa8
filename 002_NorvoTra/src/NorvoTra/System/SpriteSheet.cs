using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.System
{
    /// <summary>
    /// Represents a sprite sheet of the texture, which provides the atlas to all the sprite definitions within the texture
    /// </summary>
    public class SpriteSheet
    {
        Texture2D texture;
        Dictionary<int, Rectangle> spriteDefinitions;

        public SpriteSheet(Texture2D sheetTexture)
        {
            texture = sheetTexture;
            spriteDefinitions = new Dictionary<int, Rectangle>();
        }

        /// <summary>
        /// Adds a source sprite rectangle from the sheet texture.  This is used for definitions of the sprites found within
        /// the spritesheet.
        /// </summary>
        public void AddSourceSprite(int key, Rectangle rect)
        {
            spriteDefinitions.Add(key, rect);
        }

        /// <summary>
        /// Gets the source rectangle of the sprite added by the AddSourceSprite method
        /// </summary>
        /// <param name="i">key of the sprite on the sheet</param>
        public Microsoft.Xna.Framework.Rectangle this[int i]
        {
            get
            {
                return spriteDefinitions[i];
            }
        }

        /// <summary>
        /// Gets the source rectangle of the sprite added by the AddSourceSprite method
        /// </summary>
        /// <param name="i">key of the sprite on the sheet</param>
        /// <param name="rect">the source rectangle of the sprite</param>
        public void GetRectangle(ref int i, out Microsoft.Xna.Framework.Rectangle rect)
        {
            rect = spriteDefinitions[i];
        }

        /// <summary>
        /// This will return the texture of the spritesheet
        /// </summary>
        public Texture2D Texture
        {
            get { return texture; }
        }
    }
}

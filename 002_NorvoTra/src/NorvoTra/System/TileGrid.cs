using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.System
{
    /// <summary>
    /// A grid of equal tiles, each drawn with a sprite of a sprite sheet.
    /// </summary>
    public class TileGrid
    {
        #region Fields
        int tileWidth;
        int tileHeight;
        Vector2 offset;
        SpriteSheet sheet;
        /// <summary>
        /// The sprite key of each tile; null for an empty tile.
        /// </summary>
        int?[,] tiles;
        #endregion

        public TileGrid(int tileWidth, int tileHeight, int numXTiles, int numYTiles, Vector2 offset, SpriteSheet sheet, GraphicsDevice graphics)
        {
            this.tileWidth = tileWidth;
            this.tileHeight = tileHeight;
            this.offset = offset;
            this.sheet = sheet;
            tiles = new int?[numXTiles, numYTiles];
        }

        public void SetTile(int x, int y, int spriteKey)
        {
            tiles[x, y] = spriteKey;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            for (int x = 0; x < tiles.GetLength(0); x++)
            {
                for (int y = 0; y < tiles.GetLength(1); y++)
                {
                    if (tiles[x, y] != null)
                    {
                        spriteBatch.Draw(sheet.Texture, offset + new Vector2(x * tileWidth, y * tileHeight), sheet[tiles[x, y].Value], Color.White);
                    }
                }
            }
        }
    }
}

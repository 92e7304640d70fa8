/*
 * Draws a single texture at a screen position, with an optional tint. Initialize loads the texture
 * and must run before either Draw overload.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace NorvoTra.Game
{
    class HudItem
    {
        public Vector2 Position = new Vector2(0, 0);

        Texture2D texture;

        public virtual void Initialize(ContentManager contentManager, string path)
        {
            texture = contentManager.Load<Texture2D>(path);
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            // White leaves the texture's own colours unchanged.
            spriteBatch.Draw(texture, Position, Color.White);
        }
        public virtual void Draw(SpriteBatch spriteBatch, Color color)
        {
            spriteBatch.Draw(texture, Position, color);
        }
        /// <summary>
        /// Empty here; subclasses can override it to add per-frame behaviour.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
        }
    }
}

/*
 * Points an arrow from the player toward a distant target. Update places the arrow 70 units out
 * from the player along the direction to the target, but only when the target is at least 500
 * units away. Draw shows the arrow once and clears the flag, so it needs a fresh Update each frame
 * to stay visible.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;


namespace NorvoTra.Game
{
    class GameObjectFinder
    {
        Texture2D box;

        Vector2 position = Vector2.Zero;
        float rotation = 0.0f;
        Color color;
        bool drawArrow = false;

        public void Initialize(ContentManager content, Color color)
        {
            box = content.Load<Texture2D>("HUD/arrowToBase");
            this.color = color;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (GamePlayer.Instance.Active && drawArrow)
            {
                spriteBatch.Draw(box, position, null, color,
                    rotation, new Vector2(box.Width / 2, box.Height / 2), 1, SpriteEffects.None, 0f);

                drawArrow = false;
            }          
        }

        public void Update(GameTime gameTime, GameObject target)
        {           
            if (target == null)
            {
                return;
            }

            position = GamePlayer.Instance.GetPosition();

            if (Vector2.Distance(position, target.GetPosition()) < 500)
            {
                return;
            }

            // Example: a player at (0, 0) and a target at (600, 0) give rotation 0 and an arrow at
            // (70, 0).
            rotation = (float)Math.Atan2(target.GetPosition().Y - position.Y, target.GetPosition().X - position.X);
            Vector2 direction = new Vector2((float)Math.Cos(this.rotation), (float)Math.Sin(this.rotation));

            position += (direction * 70);

            drawArrow = true;
        } 
    }
}

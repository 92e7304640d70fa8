/*
 * Draws a health bar above an enemy as two line-brush strokes: a yellow background line with the
 * coloured foreground line over it. Initialize loads both brushes once. Each Draw recomputes the
 * endpoints from the enemy's current position and health ratio, so the bar follows the enemy and
 * shrinks around its centre.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace NorvoTra.Game
{
    class EnemyHealthBar
    {
        NorvoTra.System.LineBrush brush = new NorvoTra.System.LineBrush();
        NorvoTra.System.LineBrush brushBG = new NorvoTra.System.LineBrush();

        Vector2 startPosition;
        Vector2 endPosition;

        Vector2 startPosition2;
        Vector2 endPosition2;

        public void Initialize(ContentManager content, string texture, string textureBG, Color color, Vector2 startPosition)
        {
            brush.Load(content, texture);
            brush.Color = color;

            brushBG.Load(content, textureBG);
            brushBG.Color = Color.Yellow;
            
            this.startPosition = startPosition;
        }

        public void Draw(SpriteBatch spriteBatch, GameEnemyObject enemy)
        {
            Vector2 objectSize = new Vector2(100, 100);

            // Bar width is the health ratio times 50, truncated to an int; e.g. 300 of 1000 health
            // gives 15.
            int hpBarLength = (int)((float)enemy.Health / (float)enemy.MaxEnemyHealth * 50); // the lien length is 50

            startPosition = enemy.GetPosition();
            // Lifts the bar above the enemy centre by half of an assumed 100-unit object height.
            startPosition.Y -= objectSize.Y / 2;
            endPosition = startPosition;

            startPosition.X -= hpBarLength / 2;
            endPosition.X += hpBarLength / 2;

            // offset for the background
            startPosition2 = startPosition;
            // The background line reaches 2 units further on each side and sits 2 units higher, so
            // it shows as a border behind the foreground.
            startPosition2.Y -= 2;
            startPosition2.X -= 2;
            endPosition2 = endPosition;
            endPosition2.Y -= 2;
            endPosition2.X += 2;


            // The background is drawn first so the foreground line lands on top of it.
            brushBG.Draw(spriteBatch, startPosition2, endPosition2);
            brush.Draw(spriteBatch, startPosition, endPosition);
        }
    }
}

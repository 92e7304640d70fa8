/*
 * Draws a fading line segment from this particle's position to its predecessor's, so chained
 * particles form a trail. Alpha and thickness shrink linearly with age, and the particle
 * deactivates when its lifetime runs out.
 */
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.System
{
    class ParticleLinePlayer : Particle
    {
        private Vector2 position = Vector2.Zero;
        /// <summary>
        /// This is the other end of the drawn segment; it is cleared when that particle dies or
        /// this one is destroyed.
        /// </summary>
        private ParticleLinePlayer previousParticle = null;
        private LineBrush lineBrush;
        private bool initialized = false;

        public ParticleLinePlayer PreviousParticle
        {
            get { return previousParticle; }
            set { previousParticle = value; }
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Age and the active flag reset on every reuse, but the brush is created and loaded only
        /// the first time.
        /// </summary>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            currentTime = 0;
            active = true;

            if (initialized)
            {
                return;
            }
            else
            {
                initialized = true;
            }
            lineBrush = new LineBrush(5, new Color(253, 101, 101, 150));
            lineBrush.Load(content, "particles/line2");
        }

        public override void Update(GameTime gameTime)
        {
            currentTime += gameTime.ElapsedGameTime.Milliseconds;
            // a dead previous particle goes back to the pool and may be reused elsewhere
            if (previousParticle != null && !previousParticle.Active)
            {
                previousParticle = null;
            }
            // Integer math: at 250 of 500 ms, alpha is 255 - 127 = 128, and thickness is 5 - 2 =
            // 3.
            alphaValue = (byte)(255 - (255 * currentTime / maxLifeTime));
            // Each update replaces the brush colour with white at the current alpha.
            lineBrush.Color = new Color(255, 255, 255, (int)alphaValue);
            lineBrush.Thickness = 5 - (5 * currentTime / maxLifeTime);

            if (maxLifeTime <= currentTime)
            {
                Active = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // With no live predecessor, nothing is drawn.
            if (previousParticle != null)
            {
                lineBrush.Draw(spriteBatch, position, previousParticle.Position);
            }
        }

        public override void Destroy()
        {
            // Drops the predecessor reference so this particle no longer draws a segment to it.
            previousParticle = null;
        }
    }
}

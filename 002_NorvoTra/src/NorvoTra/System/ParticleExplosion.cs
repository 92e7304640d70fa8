/*
 * A single explosion particle that shows one texture chosen by ExplosionType, can grow from
 * nothing to full size, fades out linearly and deactivates itself when its lifetime ends.
 * Initialize resets the timer and picks the texture, Update advances time, scale and expiry, and
 * Draw derives the alpha from the same elapsed time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;

namespace NorvoTra.System
{
    class ParticleExplosion : Particle
    {
        Texture2D box;
        Vector2 position;
        float scale;
        bool scaling = true;
        /// <summary>
        /// Alpha value recomputed in each Draw from elapsed time.
        /// </summary>
        byte valueModulationOverTime;

        public Vector2 Position
        {
            set
            {
                position = value;
            }

            get
            {
                return position;
            }
        }

        public void Initialize(PhysicsSimulator physicsSimulator, ContentManager content, ExplosionType explosionType, int maxLife, Color color, bool scaling)
        {
            textureColor = color;
            this.scaling = scaling;

            // A type with no case keeps whatever texture box already held.
            switch (explosionType)
            {
                case ExplosionType.Enemy:
                    box = content.Load<Texture2D>("Particles/explosion");
                    break;
                case ExplosionType.Missile:
                    box = content.Load<Texture2D>("Particles/explosion2");
                    break;
                case ExplosionType.Big:
                    box = content.Load<Texture2D>("Particles/explosion3");
                    break;
                case ExplosionType.Warp:
                    box = content.Load<Texture2D>("Particles/explosion4");
                    break;
                case ExplosionType.Sphere:
                    box = content.Load<Texture2D>("Particles/explosion5");
                    break;
                case ExplosionType.Crescent:
                    box = content.Load<Texture2D>("Particles/Crescent");
                    break;
                case ExplosionType.CrescentSmall:
                    box = content.Load<Texture2D>("Particles/Crescent2");
                    break;
                case ExplosionType.Spark:
                    box = content.Load<Texture2D>("Particles/spark");
                    break;
                case ExplosionType.SuperExplosion:
                    box = content.Load<Texture2D>("Particles/explosion6");
                    break;
                case ExplosionType.GodRay:
                    box = content.Load<Texture2D>("Particles/godRay");
                    break;
                case ExplosionType.Ring:
                    box = content.Load<Texture2D>("Particles/ring");
                    break;
                case ExplosionType.Dust:
                    box = content.Load<Texture2D>("Particles/dust");
                    break;
                case ExplosionType.Smoke:
                    box = content.Load<Texture2D>("Particles/trail3");
                    break;
                case ExplosionType.Electric:
                    box = content.Load<Texture2D>("Particles/trail2");
                    break;
                case ExplosionType.X:
                    box = content.Load<Texture2D>("Particles/x");
                    break;
                case ExplosionType.H:
                    box = content.Load<Texture2D>("Particles/h");
                    break;
            }

            // Resetting the timer and active flag lets the same object start a fresh explosion.
            currentTime = 0;
            active = true;
            maxLifeTime = maxLife;

            // Without scaling the particle is drawn at full size; with scaling, scale is left for
            // Update to set, so a Draw before the first Update uses the previous value.
            if (!scaling)
            {
                scale = 1;
            }
        }

        public override void Update(GameTime gameTime)
        {

            // Milliseconds is only the millisecond component of ElapsedGameTime, so it equals the
            // frame time only for frames shorter than a second.
            currentTime += gameTime.ElapsedGameTime.Milliseconds;

            if (scaling)
            {
                // Scale grows linearly from 0 to 1 over the lifetime; with a 600 ms life, 300 ms
                // in gives 0.5.
                scale = (float)currentTime / (float)maxLifeTime;
            }

            // maxLifeTime has to be positive, because Draw divides by it in integer arithmetic.
            if (maxLifeTime <= currentTime)
            {
                Active = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Integer math fades alpha from 255 to 0: with maxLifeTime 600 and currentTime 300,
            // 255*300/600 is 127, so alpha is 128.
            valueModulationOverTime = (byte)(255 - 255 * currentTime / maxLifeTime);
            // The alpha is written into textureColor itself, replacing the alpha of the color
            // passed to Initialize.
            textureColor.A = valueModulationOverTime;
            // Drawn around the texture center so growth from scale stays centered on position.
            spriteBatch.Draw(box, position, null, textureColor, 0, new Vector2(box.Width / 2, box.Height / 2), scale, SpriteEffects.None, 0);
        }
    }
}

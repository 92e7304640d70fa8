/*
 * Emitter that spawns a one-off particle explosion at its host-relative position every spew
 * interval, with explosion type, lifetime, color and scaling set once through Setup.
 */
using NorvoTra.Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.System
{
    class ParticleEmitterExplosion : ParticleEmitter
    {
        private int maxTime;
        private bool scaling;
        private ExplosionType explosion;

        /// <summary>
        /// This overload always resets the color to white, discarding any earlier color.
        /// </summary>
        public void Setup(GameObject host, Vector2 offset, int spewInterval, ExplosionType explosionType, int maxLifeTime, bool scaling) 
        {
            this.host = host;
            emitterOffSet = offset;
            this.spewInterval = spewInterval;
            this.scaling = scaling;
            Active = true;
            maxTime = maxLifeTime;
            explosion = explosionType;

            textureColor = Color.White;
        }

        public void Setup(GameObject host, Vector2 offset, int spewInterval, ExplosionType explosionType, int maxLifeTime, bool scaling, Color color)
        {
            this.host = host;
            emitterOffSet = offset;
            this.spewInterval = spewInterval;
            this.scaling = scaling;
            textureColor = color;
            Active = true;
            maxTime = maxLifeTime;
            explosion = explosionType;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Nothing is counted while spewing is off or the emitter is over 1000 units from the
            // player, so the timers pause rather than catch up later.
            if (!isSpewing || Vector2.Distance(position, GamePlayer.Instance.GetPosition()) > 1000) { return; }

            currentSpewInterval += gameTime.ElapsedGameTime.Milliseconds;
            currentLifeTime += gameTime.ElapsedGameTime.Milliseconds;

            // Resetting to 0 drops leftover time: with a 100 ms interval and 16 ms frames, the
            // seventh frame reaches 112 and spawns, and the next count starts again from 0.
            if (currentSpewInterval >= spewInterval)
            {
                particleManager.AddParticleExplosion(position, explosion, maxTime, textureColor, scaling);
                currentSpewInterval = 0;
            }
        }
    }
}

/*
 * Emits a chain of line particles from a point attached to a host object. While spewing, each new
 * particle is linked to the one before it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;
using NorvoTra.Game;
using System.Xml.Serialization;

namespace NorvoTra.System
{
    class ParticleEmitterLinePlayer : ParticleEmitter
    {

        ParticleLinePlayer previousParticle;

        public void Setup(GameObject host, Vector2 offset)
        {
            this.host = host;
            emitterOffSet = offset;
            Active = true;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            currentSpewInterval += gameTime.ElapsedGameTime.Milliseconds;
            currentLifeTime += gameTime.ElapsedGameTime.Milliseconds;

            if (currentSpewInterval >= spewInterval)
            {
                if (isSpewing)
                {
                    // Passing the previous particle lets the manager connect the new one to it.
                    // Clearing it when not spewing makes the next emission start a new chain.
                    previousParticle = particleManager.AddParticleLinePlayer(position, previousParticle);
                }
                else
                {
                    previousParticle = null;
                }
                // The counter is reset to zero rather than reduced, so overshoot is lost: with a
                // 30 ms interval and 16 ms frames, particles come every 32 ms.
                currentSpewInterval = 0;
            }           
        }
    }
}

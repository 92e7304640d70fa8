/*
 * Defines a slow enemy projectile that trails crimson particles: Initialize attaches an explosion
 * emitter to itself, Update recolors the trail once the projectile has turned, Destroy shuts the
 * trail off, and Explode adds a burst in the projectile's color.
 */
using NorvoTra.System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.Game
{
    class GameProjectileEnemyMissile : GameProjectileObjectEnemy
    {
        ParticleEmitterExplosion particleEmitter;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            LoadBodyGeomAndContent("Projectiles/enemybullet", physicsSimulator, content);
            active = true;

            // The manager creates the emitter from the type, and the cast relies on it returning a
            // ParticleEmitterExplosion.
            particleEmitter = (ParticleEmitterExplosion)ParticleManager.Instance.AddParticleEmitter(typeof(ParticleEmitterExplosion));

            particleEmitter.Setup(this, Vector2.Zero, 100, ExplosionType.Electric, 250, false, Color.Crimson);
            particleEmitter.IsSpewing = true;
            particleEmitter.Active = true;

            Damage = 5;

            speed = 150;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (turnCoat)
            {
                // A turned projectile's trail follows its current textureColor every frame.
                particleEmitter.Color = textureColor;
            }
        }

        public override void Destroy()
        {
            // Deactivated before the base teardown so the emitter stops spawning particles.
            particleEmitter.Active = false;
            base.Destroy();
        }

        public override void Explode()
        {
            // The burst uses the projectile's color with alpha fixed at 150.
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Missile, 600, new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150), true);
            base.Explode();
        }
    }
}

/*
 * Enemy projectile that slows what it hits and trails crimson electric particles. Initialize
 * attaches a pooled explosion emitter that follows the projectile. A hit halves the target's
 * velocity. Destroy switches the emitter off so ParticleManager returns it to its pool.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using FarseerGames.FarseerPhysics;

using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameProjectileEnemySludge : GameProjectileObjectEnemy
    {
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            LoadBodyGeomAndContent("Projectiles/enemybullet", physicsSimulator, content);
            active = true;
            // The cast holds because AddParticleEmitter fetches an object of exactly the requested
            // type.
            particleEmitter = (ParticleEmitterExplosion)ParticleManager.Instance.AddParticleEmitter(typeof(ParticleEmitterExplosion));
            particleEmitter.Setup(this, Vector2.Zero, 50, ExplosionType.Electric,250, false, Color.Crimson);
            particleEmitter.IsSpewing = true;
            particleEmitter.Active = true;
            Damage = 5;
            speed = 350;
        }

        public override void HitEffect(GameObject effectTarget)
        {
            // Halves both components, so a velocity of (200, -100) becomes (100, -50).
            effectTarget.Body.LinearVelocity /= 2;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // Once the projectile is turned, its trail takes on the projectile's texture colour
            // each frame.
            if (turnCoat)
            {
                particleEmitter.Color = textureColor;
            }
        }

        public override void Destroy()
        {
            particleEmitter.Active = false;
            base.Destroy();
        }

        public override void Explode()
        {
            // The burst uses the projectile's colour with alpha fixed at 150.
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Missile, 600, new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150), true);
            base.Explode();
        }

        private ParticleEmitterExplosion particleEmitter;
    }
}

/*
 * Player projectile that scatters five trail bullets in an even ring when it explodes, then
 * removes itself. Every Initialize also attaches an explosion particle emitter that follows it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using NorvoTra.System;


namespace NorvoTra.Game
{
    internal class GameProjectileExplosion : GameProjectileObjectPlayer
    {
        public override void Explode()
        {
            Vector2 target;
            for (int i = 0; i < 5; i++)
            {
                // i * 72 gives 0, 72, 144, 216 and 288 degrees, so the five aim points lie evenly
                // around the impact point, each 100 heading-lengths away.
                target = body.Position + GetVectorFromRadian(MathHelper.ToRadians(i * 72)) * 100;
                GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileTrailBullet), body.Position, target);
            }

            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Missile, 600, Color.CornflowerBlue, true);
            // This calls Destroy directly; the inherited Explode would also only call Destroy.
            Destroy();
        }

        #region overrides

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            LoadBodyGeomAndContent("Projectiles/bazooka", physicsSimulator, content);
            speed = 300;
            damage = 30;
            // This runs on every Initialize, including when a body is reused, so each launch gets
            // its own emitter following this projectile.
            ParticleEmitterExplosion emitter = (ParticleEmitterExplosion)ParticleManager.Instance.AddParticleEmitter(typeof(ParticleEmitterExplosion));
            emitter.Setup(this, Vector2.Zero, 60, ExplosionType.Crescent, 500, true);
        }

        #endregion
      
    }
}

/*
 * Player projectile on the basebullet body that trails a smoke particle emitter while it flies and
 * bursts into blue sparks when it explodes. Initialize must run before Destroy, since Destroy
 * switches off the emitter that Initialize creates.
 */
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.Game;
using NorvoTra.System;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;

namespace NorvoTra.Game
{    /// <summary>
     /// Player bullet that leaves a smoke trail behind it
     /// </summary>
    class GameProjectileTrailBullet : GameProjectileObjectPlayer
    {
        private ParticleEmitterExplosion particleEmitter;

        public override void Explode()
        {
            // The spark burst is placed at the body's position before the base explosion logic
            // runs.
            ParticleManager.Instance.AddParticleExplosion(this.body.Position,
            ExplosionType.Spark, 300,
            Color.CornflowerBlue, true);

            base.Explode();
        }

        public override void Destroy()
        {
            // Without this the emitter would stay active after the bullet is gone.
            this.particleEmitter.Active = false;
            base.Destroy();
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            this.LoadBodyGeomAndContent("Projectiles/basebullet", physicsSimulator, content);

            // The cast relies on AddParticleEmitter returning an instance of the type it is given.
            particleEmitter = (ParticleEmitterExplosion)ParticleManager.Instance.AddParticleEmitter(
                typeof(ParticleEmitterExplosion));
            particleEmitter.Setup(this, Vector2.Zero, 250,
                ExplosionType.Smoke, 100, false, Color.RoyalBlue);
            // Damage 10 and speed 250 make this bullet twice as damaging but slower than the
            // player shotgun pellet at 5 and 450.
            particleEmitter.SpewInterval = 20;
            Damage = 10;
            speed = 250;
        }


    }
}

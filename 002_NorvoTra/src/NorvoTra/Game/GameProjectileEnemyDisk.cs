/*
 * Implements an enemy disk projectile that leaves its firing point at a random angle and speed,
 * spins, trails a ring emitter, and re-aims at GameBase.Instance each update interval until its
 * lifetime runs out and it explodes. FireTowards sets the launch velocity, the shared random
 * generator and the target, and Update reuses the same spread-and-speed formula to re-aim. Turning
 * turncoat recolors the trail and drops the target so re-aiming stops.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using NorvoTra.System;
namespace NorvoTra.Game
{
    class GameProjectileEnemyDisk : GameProjectileObjectEnemy
    {
        TimePair updateFrequency = new TimePair(1000);
        TimePair lifeTime = new TimePair(15000);

        int minVelocity = 200;
        int maxVelocity = 300;

        int firingRadianFudge = 30;
        float angularVelocity = 30.0f;
        GameObject enemyTarget;

        Random randomGenerator;

        ParticleEmitterExplosion particleEmitter;

        /// <summary>
        /// Explode ... create a missile explosion and away you go
        /// </summary>
        public override void Explode()
        {
            // The explosion uses the disk's texture color with alpha forced to 150.
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Missile, 600, new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150), true);
            Destroy();
        }

        public override void Destroy()
        {
            // Switches the trail emitter off before the base teardown.
            particleEmitter.Active = false;
            base.Destroy();
        }

        public override void Initialize(FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator, Microsoft.Xna.Framework.Content.ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            LoadBodyGeomAndContent("Projectiles/enemyDisk", physicsSimulator, content);

            particleEmitter = (ParticleEmitterExplosion) ParticleManager.Instance.AddParticleEmitter(typeof(ParticleEmitterExplosion));
            particleEmitter.Setup(this, Vector2.Zero, 100, ExplosionType.Ring, 1000, true, Color.Crimson);

            damage = 15;
        }

        public override void FireTowards(Vector2 target)
        {
            // grab the shared rand generator ... 
            randomGenerator = RandomManager.Instance.Random;

            float angle = (float)GetRadianBetween2Vectors(body.Position, target);
            body.Rotation = angle;

            // put the projectile at the right local location
            body.Position += GetVectorFromRadian(angle);

            // find the projectile firing vector, and fudge it a wee bit, the fire!
            Vector2 radianFire = GetVectorFromRadian(angle);
            // Random.Next excludes its upper bound, so the spread is -30 to 29 degrees and the
            // speed on the next line is 200 to 299; heading 0 with 10 degrees and speed 250 gives
            // about (246, 43).
            radianFire = RotateVectorByRadian(radianFire, MathHelper.ToRadians(randomGenerator.Next(-firingRadianFudge, firingRadianFudge)));
            radianFire *= randomGenerator.Next(minVelocity, maxVelocity);
            body.LinearVelocity = radianFire;

            // start it's gyration
            body.AngularVelocity = angularVelocity;

            // Setting the target here also guards Update, whose re-aim block needs a non-null
            // target, so randomGenerator is never read there before this method has run.
            enemyTarget = GameBase.Instance;
        }

        public override void Update(GameTime gameTime)
        {
            updateFrequency.Update(gameTime);
            lifeTime.Update(gameTime);

            if (lifeTime.IsTriggered(true))
            {
                Explode();
            }

            // This runs every frame while turncoat, so the target stays cleared and the disk is no
            // longer re-aimed.
            if (turnCoat)
            {
                particleEmitter.Color = textureColor;
                enemyTarget = null;
            }

            // Rotate this mofo
            body.ApplyAngularImpulse(0.5f);

            if (updateFrequency.IsTriggered(true) && enemyTarget != null)
            {
                particleEmitter.IsSpewing = true;
                float angle = (float)GetRadianBetween2Vectors(body.Position, enemyTarget.GetPosition());
                // find the projectile firing vector, and fudge it a wee bit, the fire!
                Vector2 radianFire = GetVectorFromRadian(angle);
                radianFire = RotateVectorByRadian(radianFire, MathHelper.ToRadians(randomGenerator.Next(-firingRadianFudge, firingRadianFudge)));
                radianFire *= randomGenerator.Next(minVelocity, maxVelocity);
                body.LinearVelocity = radianFire;
            }
        }
    }
}

/*
 * A homing missile fired by the player. FireTowards aims at a point with a random angle offset and
 * a random speed, then locks onto the nearest enemy. Every 750 ms Update turns it toward the
 * target with a new random offset and speed, and it picks a new target when the old one is gone.
 * After 5000 ms it explodes, pushes nearby enemies outward and spawns a particle explosion.
 * FireTowards must run before the first re-aim because it is what sets randomGenerator.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using FarseerGames.FarseerPhysics.Collisions;
using System;

namespace NorvoTra {
    namespace Game {
        class GameProjectileMissile : GameProjectileObjectPlayer {
            private TimePair updateFrequency = new TimePair(750);
            private TimePair lifeTime = new TimePair(5000);
            /// <summary>
            /// Radius passed to the enemy search when the missile explodes.
            /// </summary>
            private int explosionRadius = 50;
            private int explosionVelocity = 200;
			private int minVelocity = 200;
			private int maxVelocity = 300;
            private GameObject enemyTarget;
            private Random randomGenerator;
            /// <summary>
            /// In degrees; Random.Next excludes its upper bound, so the offset falls in -15 to 14.
            /// </summary>
            private int maximumInitialRotationForShot = 15;
            private ParticleEmitterExplosion particleEmitter;
            private float angularVelocity = 30f;
            /// <summary>
            /// True when the last search found no enemy; this turns off re-aiming.
            /// </summary>
            private bool noEnemy;

            public override void Explode() {
                global::System.Collections.Generic.List<GameObject> EnemiesNearby;
                EnemiesNearby = GameEnemyManager.Instance.GetListOfEnemiesWithinRadiusOf(body.Position, explosionRadius);
                float angle = 0;
                for (int i = 0; i < EnemiesNearby.Count; i++) {
                    // The angle from the missile to each enemy, so the force pushes them away from
                    // the blast with a magnitude of explosionVelocity (200).
                    angle = (float)GetRadianBetween2Vectors(body.Position, EnemiesNearby[i].GetPosition());
                    EnemiesNearby[i].ApplyForce(GetVectorFromRadian(angle) * explosionVelocity);
                }
				ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Missile, 600, Color.White, true);

				Destroy();
            }

            public override void Destroy() {
                // The trail emitter is switched off before the base Destroy runs.
                particleEmitter.Active = false;
                base.Destroy();
            }

            /// <summary>
            /// Initializes objects in the game that use Farseer physics engine.
            /// </summary>
            /// <param name="physicsSimulator">References to the game world for the physics engine.</param>
            /// <param name="content">Content Manager Reference</param>
            public override void Initialize(FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator, Microsoft.Xna.Framework.Content.ContentManager content) {
                //always call base class Initialize first!!!
                base.Initialize(physicsSimulator, content);

                //set bodies and geoms for use with farseer
                LoadBodyGeomAndContent("Projectiles/Missile", physicsSimulator, content);

                particleEmitter = (ParticleEmitterExplosion)ParticleManager.Instance.AddParticleEmitter(typeof(ParticleEmitterExplosion));
                particleEmitter.Setup(this, Vector2.Zero, 30, ExplosionType.CrescentSmall, 500, true);
                damage = 20;

            }
            public override void FireTowards(Vector2 target) {
                randomGenerator = RandomManager.Instance.Random;
                float angle = (float)GetRadianBetween2Vectors(body.Position, target);
                body.Rotation = angle;
                //Move It forward the size of the ship
                body.Position += GetVectorFromRadian(angle) * 20;
                Vector2 velocity = GetVectorFromRadian(angle);
                velocity = RotateVectorByRadian(velocity, MathHelper.ToRadians(randomGenerator.Next(-maximumInitialRotationForShot, maximumInitialRotationForShot)));
                // Next(200, 300) gives a speed from 200 to 299.
                velocity *= randomGenerator.Next(minVelocity, maxVelocity);
                body.LinearVelocity = velocity;
                // The missile spins at first; the spin is set to zero on the first re-aim.
                body.AngularVelocity = angularVelocity;

                enemyTarget = GameEnemyManager.Instance.FindNearestEnemy(body.Position);
            }

            public override void Update(GameTime gameTime) {
                updateFrequency.Update(gameTime);
                lifeTime.Update(gameTime);
                if (lifeTime.IsTriggered(true)) {
                    Explode();
                }
                // noEnemy is only recomputed here, when the target is null or inactive.
                if(enemyTarget == null || !enemyTarget.Active) {
                    enemyTarget = GameEnemyManager.Instance.FindNearestEnemy(body.Position);
                    noEnemy = enemyTarget == null;
                }
                // Checking noEnemy keeps enemyTarget from being null when GetPosition is called
                // below.
                if (updateFrequency.IsTriggered(true) && !noEnemy) {
                    particleEmitter.IsSpewing = true;

                    float angle = (float)GetRadianBetween2Vectors(body.Position, enemyTarget.GetPosition());
                    body.Rotation = angle;
                    Vector2 velocity = GetVectorFromRadian(angle);
                    velocity = RotateVectorByRadian(velocity, MathHelper.ToRadians(randomGenerator.Next(-maximumInitialRotationForShot, maximumInitialRotationForShot)));
                    velocity *= randomGenerator.Next(minVelocity, maxVelocity);
                    body.LinearVelocity = velocity;
                    body.AngularVelocity = 0;
                }
                
            }

        }
    }
}

/*
 * A homing enemy missile. It is fired toward a point with a random angular spread and a random
 * speed, and after that, on each tick of its steering timer, it re-aims at its current target with
 * a fresh spread and speed. It explodes when its lifetime timer triggers. The target is normally
 * the player; once turnCoat is set, the player is dropped and the nearest enemy is chosen instead,
 * and if no enemy is found the missile stops steering and coasts. Initialize also attaches a red
 * smoke emitter set up with this missile.
 */
using NorvoTra.System;
using System;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;

namespace NorvoTra.Game
{
    internal class GameProjectileEnemyHellFireMissile : GameProjectileObjectEnemy
    {
        
        /// <summary>
        /// Steering interval and lifetime; both advance only through Update.
        /// </summary>
        TimePair updateFrequency = new TimePair(250);
        TimePair lifeTime = new TimePair(7000);
        GameObject enemyTarget;

        /// <summary>
        /// Random.Next excludes its upper bound, so speeds fall between 300 and 399.
        /// </summary>
        int minVelocity = 300;
        int maxVelocity = 400;
        /// <summary>
        /// Spread in degrees, converted with ToRadians; Next(-15, 15) yields a value from -15 to
        /// 14.
        /// </summary>
        int maximumInitialRotationForShot = 15;

        Random randomGenerator;
        /// <summary>
        /// Set when a retarget finds nothing; this class never clears it, so steering stops for
        /// good once it is set.
        /// </summary>
        bool noEnemy;
        float rotationradians;

        public override void Explode()
        {
            // Missile explosion tinted with the texture color at alpha 150.
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Missile, 600, new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150), true);

            this.Destroy();
        }
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            LoadBodyGeomAndContent("Projectiles/missile", physicsSimulator, content);
            ParticleEmitterExplosion emitter = (ParticleEmitterExplosion)ParticleManager.Instance.AddParticleEmitter(typeof(ParticleEmitterExplosion));
            emitter.Setup(this, Vector2.Zero, 50, ExplosionType.Smoke, 500, true, Color.Red);
            damage = 5;
        }
        public override void FireTowards(Vector2 target)
        {
            // Update's steering uses this generator, so FireTowards must run before the first
            // steering tick.
            randomGenerator = RandomManager.Instance.Random;

            float temp = (float)GetRadianBetween2Vectors(body.Position, target);
            body.Rotation = temp;
            // The spawn point moves 20 units forward along the aim direction.
            body.Position += GetVectorFromRadian(temp) * 20;
            Vector2 tempVector = GetVectorFromRadian(temp);
            // Example: an aim angle tilted by a random -7 degrees, then scaled by a random speed
            // such as 350.
            tempVector = RotateVectorByRadian(tempVector, MathHelper.ToRadians(randomGenerator.Next(-maximumInitialRotationForShot, maximumInitialRotationForShot)));
            tempVector *= randomGenerator.Next(minVelocity, maxVelocity);
            body.LinearVelocity = tempVector;

            enemyTarget = GamePlayer.Instance;
        }

        public override void Update(GameTime gameTime)
        {
            updateFrequency.Update(gameTime);
            lifeTime.Update(gameTime);

            // On expiry the missile explodes, and the rest of this Update still runs.
            if (lifeTime.IsTriggered(true))
            {
                Explode();
            }
            // After switching sides, the player is dropped so that the next block picks an enemy.
            if (turnCoat && enemyTarget == GamePlayer.Instance)
            {
                enemyTarget = null;
            }

            if (enemyTarget == null || !enemyTarget.Active)
            {
                if (turnCoat)
                {
                    // Searches from the missile's own position; the result may be null.
                    enemyTarget = GameEnemyManager.Instance.FindNearestEnemy(body.Position);
                }
                else
                {
                    enemyTarget = GamePlayer.Instance;
                    
                }
                //enemyTarget will be null possibly if there are no enemies left in turn coat mode.
                if (enemyTarget == null)
                {
                    noEnemy = true;
                }
            }
            // Velocity is set directly only on a steering tick, so the missile flies in straight
            // segments between ticks. Its spin is zeroed at each tick.
            if (updateFrequency.IsTriggered(true) && !noEnemy)
            {
                rotationradians = (float)GetRadianBetween2Vectors(body.Position, enemyTarget.GetPosition());
                body.Rotation = rotationradians;
                Vector2 tempVector = GetVectorFromRadian(rotationradians);
                tempVector = RotateVectorByRadian(tempVector, MathHelper.ToRadians(randomGenerator.Next(-maximumInitialRotationForShot, maximumInitialRotationForShot)));
                tempVector *= randomGenerator.Next(minVelocity, maxVelocity);
                body.LinearVelocity = tempVector;
                body.AngularVelocity = 0;
            }
            
        }
    }
}

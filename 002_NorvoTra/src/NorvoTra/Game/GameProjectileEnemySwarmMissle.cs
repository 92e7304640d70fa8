/*
 * Homing missile that an enemy fires at the player and that re-aims at intervals until its
 * lifetime runs out. FireTowards sets the first heading and picks the target. Update then runs two
 * timers: lifeTime ends the flight through Explode, and each updateFrequency trigger points the
 * body at the current target again. The turnCoat flag switches the target from the player to the
 * nearest enemy. One Random instance, taken in FireTowards, gives the same spread of angle and
 * speed to the launch and to every re-aim, so FireTowards must run before Update re-aims.
 */
using System;
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using NorvoTra.Game;

namespace NorvoTra.Game
{
    class GameProjectileEnemySwarmMissle : GameProjectileObjectEnemy
    {
        /// <summary>
        /// Each trigger of this timer makes Update re-aim at the target once.
        /// </summary>
        TimePair updateFrequency = new TimePair(750);
        TimePair lifeTime = new TimePair(5000);

        int minVelocity = 100;
        int maxVelocity = 200;

        /// <summary>
        /// Spread in degrees for each aim. Random.Next excludes its upper bound, so Next(-15, 15)
        /// gives offsets from -15 to 14.
        /// </summary>
        int maximumInitialRotationForShot = 15;
        /// <summary>
        /// Spin given at launch. It lasts until the first re-aim sets the angular velocity to zero.
        /// </summary>
        float angularVelocity = 30;
        GameObject enemyTarget;
        Random randomGenerator;
        /// <summary>
        /// Latched when no target can be found, and never cleared in this class. After that the
        /// missile stops re-aiming, keeps its last velocity, and coasts until lifeTime explodes it.
        /// </summary>
        bool noEnemy;

        float rotationradians;

        /// <summary>
        /// Adds a missile-type burst tinted with the texture color at alpha 150, then calls Destroy
        /// directly rather than base.Explode.
        /// </summary>
        public override void Explode()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Missile, 600, new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150));

            Destroy();
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            LoadBodyGeomAndContent("Projectiles/missile", physicsSimulator, content);

            // The explosion emitter is set up with this missile as its owner, so the red crescent
            // effect belongs to this projectile.
            ParticleEmitterExplosion emitter = (ParticleEmitterExplosion)ParticleManager.Instance.AddParticleEmitter(typeof(ParticleEmitterExplosion));
            emitter.Setup(this, Vector2.Zero, 100, ExplosionType.CrescentSmall, 500, true, Color.Red);

            damage = 5;

        }

        public override void FireTowards(Vector2 target)
        {
            randomGenerator = RandomManager.Instance.Random;

            // Faces the target, then moves the spawn point 20 units along that heading so the
            // missile starts ahead of the firing position.
            float radian = (float)GetRadianBetween2Vectors(body.Position, target);
            body.Rotation = radian;
           
            body.Position += GetVectorFromRadian(radian) * 20;
            Vector2 rotationVector = GetVectorFromRadian(radian);
            rotationVector = RotateVectorByRadian(rotationVector, MathHelper.ToRadians(randomGenerator.Next(-maximumInitialRotationForShot, maximumInitialRotationForShot)));


            // Random.Next(100, 200) gives a speed from 100 to 199. For example, an offset of -15
            // degrees and a speed of 150 send the missile off 15 degrees to one side of the target
            // at 150.
            rotationVector *= randomGenerator.Next(minVelocity, maxVelocity);

            body.LinearVelocity = rotationVector;
            body.AngularVelocity = angularVelocity;

            enemyTarget = GamePlayer.Instance;
        }

        public override void Update(GameTime gameTime)
        {
            updateFrequency.Update(gameTime);
            lifeTime.Update(gameTime);

            if (lifeTime.IsTriggered())
            {
                Explode();
            }

            // A missile turned against its owners drops the player as its target, so the block
            // below looks for the nearest enemy instead.
            if (turnCoat && enemyTarget == GamePlayer.Instance)
            {
                enemyTarget = null;
            }

            // Picks a new target when there is none or the old one is inactive. Player-side
            // missiles always fall back to GamePlayer.Instance.
            if (enemyTarget == null || !enemyTarget.Active)
            {
                if (turnCoat)
                {
                    enemyTarget = GameEnemyManager.Instance.FindNearestEnemy(body.Position);
                }
                else
                {
                    enemyTarget = GamePlayer.Instance;
                }

                if (enemyTarget == null)
                {
                    noEnemy = true;
                }
                
            }

            // The !noEnemy check keeps enemyTarget from being dereferenced while it is null.
            if (updateFrequency.IsTriggered() && !noEnemy)
            {
                rotationradians = (float)GetRadianBetween2Vectors(body.Position, enemyTarget.GetPosition());

                body.Rotation = rotationradians;
                Vector2 rotationVector = GetVectorFromRadian(rotationradians);
                rotationVector = RotateVectorByRadian(rotationVector, MathHelper.ToRadians(randomGenerator.Next(-maximumInitialRotationForShot, maximumInitialRotationForShot)));


                rotationVector *= randomGenerator.Next(minVelocity, maxVelocity);

                body.LinearVelocity = rotationVector;
                body.AngularVelocity = 0;

            }
        }


    }
}

/*
 * A power-up that acts as a small gun. Each time its tick timer triggers, it finds the nearest
 * enemy, fires a base bullet from its own position at that enemy and attaches a blue smoke emitter
 * to the bullet. Every shot costs one point of objectValue.
 */
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Controllers;
using FarseerGames.FarseerPhysics.Dynamics.Joints;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using NorvoTra.System;


namespace NorvoTra.Game
{
    internal class GamePowerUpAttack : GamePowerUp
    {
        /// <summary>
        /// These fields keep the last target, bullet and emitter, and each shot overwrites them.
        /// </summary>
        private GameEnemyObject enemy;
        private GameProjectileObject projectile;
        private ParticleEmitterExplosion particleEmitter;

        /// <summary>
        /// Power Up affects gametile every tic from update
        /// </summary>
        public override void PowerUpOverTime()
        {
            if (powerUpTicks.IsTriggered(true))
            {
                //find nearest enemy
                enemy = GameEnemyManager.Instance.FindNearestEnemy(body.Position);


                // With no enemy found, nothing is fired and objectValue is not reduced.
                if (enemy != null)
                {
                    //fire projectile at enemy
                    projectile = GameProjectileManager.Instance.AddProjectile(
                                typeof(GameProjectileBaseBullet),
                                body.Position, enemy.GetPosition());

                    //create emitter, attach to projectile
                    particleEmitter =
                        (ParticleEmitterExplosion)ParticleManager.Instance.AddParticleEmitter(
                                typeof(ParticleEmitterExplosion));

                    // The emitter is tied to the new bullet with zero offset and tinted blue.
                    particleEmitter.Setup(projectile, Vector2.Zero, 100, ExplosionType.Smoke, 150, false, Color.Blue);
                    // One shot costs 1, while the mine power-up spends 10 per mine.
                    objectValue--;
                }
            }
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            box = content.Load<Texture2D>("level/powerUpRed");

            // The body and geometry must exist before the drag and collision settings below change
            // them.
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 0.5f);

            powerUpMessage = "Blaster";
            // The shooting tick is 200, against the mine power-up's 2000, so this one fires ten
            // times as often.
            powerUpTicks.MaxTime = 200;
            Health = 100;

            //set drag values
            body.RotationalDragCoefficient = 1;
            geom.CollisionResponseEnabled = true;

            //attach reference to itself
            geom.Tag = this;
        }
    }
}

/*
 * Builds a short-lived enemy orb that trails sparks and bursts on a timer instead of waiting to
 * hit something. Both timers advance in every Update. Each trigger of the shorter one spawns a
 * spark puff, and a trigger of the longer one calls Explode, which adds a sphere burst and then
 * runs the base explosion. Initialize resets both timers, so a reused projectile starts its
 * countdowns afresh.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameStateManagement;

using NorvoTra.System;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using System.Xml.Serialization;

namespace NorvoTra.Game
{
    class GameProjectileEnemyShotgun : GameProjectileObjectEnemy
    {
        /// <summary>
        /// The self-destruct timer is built with 700, and the spark timer below uses 400. Measured
        /// in the same units, the spark puff therefore comes before the explosion.
        /// </summary>
        TimePair timer = new TimePair(700);
        TimePair ticker = new TimePair(400);

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            LoadBodyGeomAndContent("Projectiles/enemyorb", physicsSimulator, content);

            Damage = 5;

            speed = 450;

            // Resetting here restarts both countdowns whenever the projectile is initialized
            // again.
            timer.Reset();
            ticker.Reset();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            timer.Update(gameTime);
            ticker.Update(gameTime);


            // The spark puff is drawn at the orb's current position, so puffs are left along its
            // path as it travels.
            if (ticker.IsTriggered(true))
            {
                ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Spark, 300, new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150), true);
            }

            if (timer.IsTriggered(true))
            {
                Explode();
            }
        }

        public override void Explode()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Sphere, 300, new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150), true);

            base.Explode();
        }
    }
}

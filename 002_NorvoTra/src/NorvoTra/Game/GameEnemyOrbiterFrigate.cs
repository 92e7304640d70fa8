/*
 * Defines a frigate that hovers around the player's base at about 400 units and releases small
 * orbiter enemies. Each update it checks its deploy timer and may spawn an orbiter at its own
 * position, limited to ten per frigate and only while fewer than five enemies are active. It then
 * avoids other enemies, turns slowly toward the base, and pushes forward or backward along its
 * heading depending on which side of the 400-unit ring it is on. Destroy adds two large explosions
 * before the base teardown.
 */
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameEnemyOrbiterFrigate : GameEnemyObject
    {
        /// <summary>
        /// The distance the frigate tries to keep from the base: inside it the ship backs off,
        /// outside it moves in.
        /// </summary>
        private int distanceFromBase = 400;
        private TimePair deployTime = new TimePair(1000);
        private float distanceToBase;
        /// <summary>
        /// The number of deploys this frigate has made, capped at 10 in Update.
        /// </summary>
        private int deployCount = 0;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/orbiterFrigate");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 25);
            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 5f;

            geom.CollisionResponseEnabled = true;
            geom.Tag = this;

            objectValue = 300;
            maxHealth = Health = 1500;
            movementSpeed = 400;

            //set up the parameters for deploying sub units
            deployCount = 0;
            // Resetting here restarts the deploy cycle whenever the frigate is initialized again.
            deployTime.Reset();

            shipName = "Orbiter Frigate";

            base.Initialize(physicsSimulator, content);
            // These turrets are added after base.Initialize. Two sit at ±10 on X, 30 units to one
            // side, and one sits 30 units to the other side.
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyCarveShot), this,new Vector2(-10, -30));
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyCarveShot), this,new Vector2(10, -30));
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyCarveShot), this,new Vector2(0, 30));
        }

        public override void Destroy()
        {
            // The effects read body.Position before base.Destroy tears the object down.
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion, 1000, Color.White, true);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.GodRay, 700, Color.White, true);

            base.Destroy();
        }

        public override void Update(GameTime gameTime)
        {
            deployTime.Update(gameTime);
            // The timer check is the first operand, so the timer is queried on every frame, even
            // when the count or active-enemy caps block a spawn.
            if (deployTime.IsTriggered(true) && deployCount < 10 && gameEnemyManager.GetCountOfActiveEnemies() < 5)
            {
                GameEnemySmallOrbiter enemy = (GameEnemySmallOrbiter)gameEnemyManager.AddEnemy(typeof(GameEnemySmallOrbiter), body.Position);

                if (enemy != null)
                {
                    // Set only when AddEnemy returns an orbiter, which links the new unit to this
                    // frigate.
                    enemy.Spawner = this;
                }

                // The count and the level total both rise even when AddEnemy returned null.
                deployCount += 1;
                GameEnemyManager.Instance.TotalEnemyToDeployThisLevel += 1;
            }

            AvoidEnemies();

            // A turn rate of 0.1 makes this frigate turn more slowly than the stealth frigate
            // (0.5) and the twin drive (1).
            TurnTo(GameBase.Instance.GetPosition(),.1f);

            distanceToBase = Vector2.Distance(body.Position, GameBase.Instance.GetPosition());
            if (distanceToBase < distanceFromBase)
            {
                // Force is applied along the current body rotation, not the exact bearing to the
                // base. Because the ship is still turning, it drifts in arcs around the 400-unit
                // distance.
                ApplyForce(GetVectorFromRadian(body.Rotation) * -movementSpeed);
            }
            else
            {
                ApplyForce(GetVectorFromRadian(body.Rotation) * movementSpeed);
            }

            base.Update(gameTime);
        }
    }


}

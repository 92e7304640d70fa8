/*
 * Defines a heavy enemy that steers toward the base and keeps a standoff distance of about 400
 * units by reversing its thrust inside that radius. Every 5 seconds it may launch a small
 * defender. It stops after 10 launches and only launches while fewer than 5 enemies are active.
 * Three swarm missile turrets are attached along its centre line at initialisation.
 */
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameEnemyCarrierFrigate : GameEnemyObject
    {
        /// <summary>
        /// This is the standoff radius; the ship thrusts backward when closer than this.
        /// </summary>
        private int distanceFromBase = 400;
        private float distanceToBase;
        /// <summary>
        /// The interval between defender launches, in milliseconds.
        /// </summary>
        private TimePair deployTime = new TimePair(5000);
        private int deployCount;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/carrierFrigate");
            // The texture must be loaded first, because the polygon body is traced from its
            // pixels.
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 25);

            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 5;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            objectValue = 300;
            maxHealth = Health = 1500;
            movementSpeed = 300;
            deployCount = 0;

            deployTime.Reset();
            shipName = "Carrier Frigate";
            // All stats and shipName are set before base.Initialize, which copies Health into
            // maxEnemyHealth and builds the destroyed-points text from objectValue and shipName.
            base.Initialize(physicsSimulator, content);
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemySwarmMissile), this, new Vector2(0, 20));
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemySwarmMissile), this, new Vector2(0, -5));
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemySwarmMissile), this, new Vector2(0, -30));
        }

        public override void Destroy()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion, 1000, Color.White, true);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.GodRay, 700, Color.White, true);
            base.Destroy();
        }

        public override void Update(GameTime gameTime)
        {
            deployTime.Update(gameTime);
            // A launch needs all three conditions: the timer has fired, fewer than 10 launches so
            // far, and fewer than 5 active enemies.
            if (deployTime.IsTriggered(true) && deployCount < 10 && gameEnemyManager.GetCountOfActiveEnemies() < 5)
            {
                // The cast relies on AddEnemy returning an instance of the requested type; a null
                // result just skips setting the spawner.
                GameEnemySmallDefender enemy = (GameEnemySmallDefender)gameEnemyManager.AddEnemy(typeof(GameEnemySmallDefender), body.Position);
                if (enemy != null)
                {
                    enemy.Spawner = this;
                }
                deployCount++;
                GameEnemyManager.Instance.TotalEnemyToDeployThisLevel += 1;
            }
            AvoidEnemies();
            TurnTo(GameBase.Instance.GetPosition(), 0.4f);
            distanceToBase = Vector2.Distance(body.Position, GameBase.Instance.GetPosition());
            // Because the ship keeps turning toward the base, thrust along its heading flips sign
            // around 400 units. At 350 units the force is -300 along the heading, and at 450 it is
            // +300.
            if (distanceToBase < distanceFromBase)
            {
                ApplyForce(GetVectorFromRadian(body.Rotation) * -movementSpeed);
            }
            else
            {
                ApplyForce(GetVectorFromRadian(body.Rotation) * movementSpeed);
            }
            // base.Update runs last and handles warp-in, death and the hit flash.
            base.Update(gameTime);
        }
    }
}

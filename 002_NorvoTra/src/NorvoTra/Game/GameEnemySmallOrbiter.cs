/*
 * Defines a light, fast enemy. It chases the nearest player projectile, searching around its
 * spawner while the spawner is active and around itself otherwise. With no projectile to chase it
 * circles close to its spawner, holding within about 50 units by reversing thrust. Its body is
 * created with mass 10, then the mass is set to 1.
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
    class GameEnemySmallOrbiter : GameEnemyObject
    {
        private int distanceFromBase = 50;
        private float distanceToBase;
        /// <summary>
        /// This is assigned from outside; a null or inactive spawner changes both the search origin
        /// and the idle behaviour.
        /// </summary>
        private GameObject spawner;

        public GameObject Spawner
        {
            get { return spawner; }
            set { spawner = value; }
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/smallorbiter");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 10);

            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 1;
            // Overrides the mass of 10 given at body creation, making the ship very light under
            // the same forces.
            body.Mass = 1;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            objectValue = 10;
            maxHealth = Health = 300;
            movementSpeed = 600;
            shipName = "Orbiter";
            base.Initialize(physicsSimulator, content);
        }

        public override void Update(GameTime gameTime)
        {
            AvoidEnemies();
            float distance;
            GameObject nearestProjectile;
            // The search is centred on the spawner, so the orbiter goes after shots near what it
            // accompanies, not near itself.
            if (spawner != null && spawner.Active)
            {
                nearestProjectile = GameProjectileManager.Instance.FindNearestPlayerProjectile(spawner.GetPosition(), out distance);
            }
            else
            {
                nearestProjectile = GameProjectileManager.Instance.FindNearestPlayerProjectile(body.Position, out distance);
            }

            // With a live projectile, the orbiter turns up to 0.9 degrees per update and always
            // thrusts forward at full speed.
            if (nearestProjectile != null && nearestProjectile.Active)
            {
                TurnTo(nearestProjectile.GetPosition(), 0.9f);
                distanceToBase = Vector2.Distance(body.Position, nearestProjectile.GetPosition());
                ApplyForce(GetVectorFromRadian(body.Rotation) * movementSpeed);
            }
            else
            {
                // Without a projectile or an active spawner, only the avoidance force moves the
                // ship.
                if (spawner != null && spawner.Active)
                {
                    TurnTo(spawner.GetPosition(), 0.9f);
                    distanceToBase = Vector2.Distance(body.Position, spawner.GetPosition());
                    // Thrust reverses inside 50 units of the spawner and pushes forward beyond it,
                    // keeping the orbiter close.
                    if (distanceToBase < distanceFromBase)
                    {
                        ApplyForce(GetVectorFromRadian(body.Rotation) * -movementSpeed);
                    }
                    else
                    {
                        ApplyForce(GetVectorFromRadian(body.Rotation) * movementSpeed);
                    }
                }
            }
            base.Update(gameTime);
        }
    }
}

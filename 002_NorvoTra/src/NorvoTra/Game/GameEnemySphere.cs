/*
 * An enemy that aims straight at the base, flies toward it until within 600 units, and fires burst
 * missiles at it on a timer while in range.
 */
using FarseerGames.FarseerPhysics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameEnemySphere : GameEnemyObject
    {
        float distanceToHoldAwayFromBase = 600.0f;
        float distanceToBase = 0.0f;

        TimePair shotFrequency = new TimePair(1500);

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/sphere");

            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 10);

            //position this somewhere a bit ways away
                body.Position = Vector2.Zero;
                body.LinearDragCoefficient = 1;

            geom.CollisionResponseEnabled = true;
            geom.Tag = this;

            //set it's stats
            objectValue = 10;
            maxHealth = Health = 600;
            movementSpeed = 100;

            //swith the turrets on
            GameTurretManager.Instance.AddTurret(typeof(GameTurretLights), this, Vector2.Zero);
            this.shipName = "Sphere";

            base.Initialize(physicsSimulator, content);
        }

        public override void Update(GameTime gameTime)
        {
            //move onwards to the base
            //and avoid other enemies
            AvoidEnemies();
            // The heading is set outright each frame to face the base, with no gradual turn.
            rotationRadians = (float)GetRadianBetween2Vectors(body.Position, GameBase.Instance.GetPosition());
            body.Rotation = rotationRadians;

            distanceToBase = Vector2.Distance(body.Position, GameBase.Instance.GetPosition());
            // Inside 600 units no force is applied, so the sphere slows under its linear drag of
            // 1.
            if (distanceToBase > distanceToHoldAwayFromBase)
                ApplyForce(GetVectorFromRadian(rotationRadians) * movementSpeed);

            
            //fire missiles
            if (canFire && distanceToBase <= firingRange)
            {
                // The shot timer only advances while the sphere can fire and is in range, so time
                // spent out of range does not count toward the 1.5-second interval.
                shotFrequency.Update(gameTime);
                if (shotFrequency.IsTriggered(true))
                {
                    GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyBurstMissile),
                        body.Position, GameBase.Instance.GetPosition());
                }
            }


            base.Update(gameTime);
        }
    }
}

/*
 * Enemy that keeps turning toward the player and pushing itself along that heading. Whenever its
 * charge timer fires and it is allowed to fire, it gets a far stronger shove. Initialize loads the
 * sprite, builds the physics body, sets its stats and attaches a laser turret and a mine turret,
 * then calls base.Initialize last. Update steers and applies the forces before calling
 * base.Update.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using FarseerGames.FarseerPhysics;

namespace NorvoTra.Game
{
    class GameEnemyCharger : GameEnemyObject
    {
        int chargeMultiplier;
        /// <summary>
        /// Each charger draws its own charge period at construction, from 2000 up to but not
        /// including 3500.
        /// </summary>
        TimePair chargeInterval = new TimePair(RandomManager.Instance.Random.Next(2000,3500));
        float distanceToPlayer;
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/charger");

            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 5f);
            body.Position = Vector2.Zero;

            body.LinearDragCoefficient = 1;

            geom.CollisionResponseEnabled = true;

            geom.Tag = this;

            chargeMultiplier = 100;
            maxHealth = Health = 700;
            movementSpeed = 500;
            Damage = 20;
            objectValue = 40;

            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyLaser), this, new Vector2(0, 0));
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyMine), this, new Vector2(0, 0));

            shipName = "Charger";

            base.Initialize(physicsSimulator, content);
        }

        public override void Update(GameTime gameTime)
        {
            chargeInterval.Update(gameTime);

            AvoidEnemies();

            rotationRadians = (float)GetRadianBetween2Vectors(body.Position, GamePlayer.Instance.Position);

            // The heading is turned 15 degrees past the direct line to the player. The sprite
            // rotation and both forces use this offset heading.
            rotationRadians += MathHelper.ToRadians(15.0f);

            body.Rotation = rotationRadians;
            distanceToPlayer = Vector2.Distance(body.Position, GamePlayer.Instance.Position);

            if (chargeInterval.IsTriggered(true) && canFire)
            {
                // A charge push is chargeMultiplier times the normal push: 500 × 100 = 50000
                // instead of 500. It is added on top of the regular push on the next line.
                ApplyForce(GetVectorFromRadian(rotationRadians) * movementSpeed * chargeMultiplier);
            }
            ApplyForce(GetVectorFromRadian(rotationRadians) * movementSpeed);

            base.Update(gameTime);
        }
    }
}

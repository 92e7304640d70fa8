/*
 * Defines a nearly transparent frigate that keeps about 800 units from the base. Each update it
 * avoids other enemies, turns toward the base, pushes forward or back along its heading to hold
 * that distance, and sets its visibility alpha to 50. Its plasma turret and two missile turrets
 * are tinted with alpha 50 as well. When destroyed it scatters 20 explosions across its sprite
 * area, adds a large blast and drops a random power-up.
 */
using System;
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
    class GameEnemyStealthFrigate : GameEnemyObject
    {
        /// <summary>
        /// The hold distance from the base; it is twice the orbiter frigate's 400.
        /// </summary>
        private int distanceFromBase = 800;
        private float distanceToBase;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/stealthFrigate");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 25);
            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 5f;

            geom.CollisionResponseEnabled = true;
            geom.Tag = this;

            objectValue = 300;
            maxHealth = Health = 1500;
            movementSpeed = 200;          

            base.Initialize(physicsSimulator, content);
            // Turrets are created after base.Initialize. Each returned turret is given a white
            // colour with alpha 50 so it matches the faded hull.
            GameTurret turret = GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyPlasma), this, new Vector2(0, 0));
            turret.TurretColor = new Color(255, 255, 255, 50);
            turret = GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyMissile), this, new Vector2(-10, 0));
            turret.TurretColor = new Color(255, 255, 255, 50);
            turret = GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyMissile), this, new Vector2(10, 0));
            turret.TurretColor = new Color(255, 255, 255, 50);
        }

        public override void Destroy()
        {
            for (int i = 0; i < 20; i++)
            {
                Vector2 position = body.Position;
                // Random.Next excludes its upper bound. For a 100x60 texture, the X offset falls
                // in -50..49 and Y in -30..29, so the 20 blasts cover the sprite's box.
                position.X += RandomManager.Instance.Random.Next(-box.Width / 2, box.Width / 2);
                position.Y += RandomManager.Instance.Random.Next(-box.Height / 2, box.Height / 2);
                ParticleManager.Instance.AddParticleExplosion(position, ExplosionType.Enemy, 600, Color.White, true);
            }
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion, 1000, Color.White, true);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.GodRay, 700, Color.White, true);
            // The power-up is dropped at the wreck's position before base.Destroy runs.
            GameGumDropManager.Instance.AddRandomPowerUp(body.Position);

            base.Destroy();
        }

        public override void Update(GameTime gameTime)
        {
            AvoidEnemies();

            // A turn rate of 0.5 sits between the orbiter frigate's 0.1 and the twin drive's 1.
            TurnTo(GameBase.Instance.GetPosition(), .5f);

            distanceToBase = Vector2.Distance(body.Position, GameBase.Instance.GetPosition());
            if (distanceToBase < distanceFromBase)
            {
                ApplyForce(GetVectorFromRadian(body.Rotation) * -movementSpeed);
            }
            else
            {
                ApplyForce(GetVectorFromRadian(body.Rotation) * movementSpeed);
            }
            // Set on every frame just before base.Update, so the ship stays faded whatever else
            // changes visibilityAlpha.
            visibilityAlpha = 50;
            base.Update(gameTime);
        }
    }


}

/*
 * Defines a slower enemy that turns toward the base at most 0.1 degrees per update and holds about
 * 800 units away from it by reversing thrust inside that range. It carries two spray bullet
 * turrets mounted 10 units either side of the centre line.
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
    class GameEnemyFlakFrigate : GameEnemyObject
    {
        /// <summary>
        /// This is the standoff radius; it is twice the carrier's, so this ship hangs back further.
        /// </summary>
        private int distanceFromBase = 800;
        private float distanceToBase;
        private TimePair shotFrequency = new TimePair(5000);

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/flakfrigate");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 25);

            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 5;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            objectValue = 300;
            maxHealth = Health = 1500;
            movementSpeed = 200;

            shipName = "Flak Frigate";
            // Stats and shipName must be set before base.Initialize, which uses Health,
            // objectValue and shipName.
            base.Initialize(physicsSimulator, content);
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemySprayBullet), this, new Vector2(-10, 40));
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemySprayBullet), this, new Vector2(10, 40));
        }

        public override void Destroy()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion, 1000, Color.White, true);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.GodRay, 700, Color.White, true);
            base.Destroy();
        }

        public override void Update(GameTime gameTime)
        {
            AvoidEnemies();
            // With a 0.1 degree cap per update, a half turn takes about 1800 updates.
            TurnTo(GameBase.Instance.GetPosition(), 0.1f);
            distanceToBase = Vector2.Distance(body.Position, GameBase.Instance.GetPosition());
            // Thrust points backward inside 800 units and forward outside, so the ship settles
            // near that distance.
            if (distanceToBase < distanceFromBase)
            {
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

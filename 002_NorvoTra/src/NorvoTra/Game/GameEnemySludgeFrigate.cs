/*
 * Defines an enemy ship that turns toward the player's base and keeps near a set range from it,
 * backing off when closer and thrusting forward when farther. Initialize sets its stats before the
 * base setup and then attaches one sludge turret at its center.
 */
using NorvoTra.System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.Game
{
    class GameEnemySludgeFrigate : GameEnemyObject
    {
        int distanceFromBase = 800;
        float distanceToBase;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/sludgeFrigate");

            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 25);

            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 5;

            geom.CollisionResponseEnabled = true;
            geom.Tag = this;

            objectValue = 300;

            // maxHealth and Health both start at 1500.
            maxHealth = Health = 1500;
            movementSpeed = 200;

            shipName = "Sludge Frigate";

            base.Initialize(physicsSimulator, content);
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemySludge), this, new Vector2(0, 0));
        }

        public override void Destroy()
        {
            // Both effects read body.Position, so they are spawned before base.Destroy runs.
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion, 1000, Color.White, true);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.GodRay, 700, Color.White, true);
            base.Destroy();
        }

        public override void Update(GameTime gameTime)
        {
            AvoidEnemies();

            TurnTo(GameBase.Instance.GetPosition(), 0.1f);

            distanceToBase = Vector2.Distance(body.Position, GameBase.Instance.GetPosition());

            // Closer than 800 it thrusts opposite its facing, otherwise forward, so it hovers
            // around that range; at distance 650 the force is the facing vector times -200.
            if (distanceToBase < distanceFromBase)
            {
                ApplyForce(GetVectorFromRadian(body.Rotation) * -(movementSpeed));
            }
            else
            {
                ApplyForce(GetVectorFromRadian(body.Rotation) * movementSpeed);
            }

            base.Update(gameTime);
        }
    }
}

/*
 * Drives a heavy enemy ship that keeps a fixed distance from the player. Initialize loads its
 * texture and physics body and sets score value, health and thrust, then attaches four missile
 * turrets after the base setup. Update turns the ship and pushes its body every frame. Destroy
 * adds two large explosions before the base teardown.
 */
using System;

using FarseerGames.FarseerPhysics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameEnemyArmFrigate : GameEnemyObject
    {
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/armFrigate");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 25f);
            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 2f;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            objectValue = 300;
            // The chained assignment starts the ship at full health, so both fields become 1500.
            maxHealth = Health = 1500;
            movementSpeed = 400;

            shipName = "Arm Frigate";
            
            base.Initialize(physicsSimulator, content);

            // Four missile turrets sit at mirrored offsets, x of -30 and 30 with y of 0 and 40,
            // and each one is hosted by this ship.
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyHellFireMissile), this, new Vector2(-30, 0));
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyHellFireMissile), this, new Vector2(-30, 40));

            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyHellFireMissile), this, new Vector2(30, 0));
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyHellFireMissile), this, new Vector2(30, 40));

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
            TurnTo(GamePlayer.Instance.GetPosition(), 0.1f);
            distanceToTarget = Vector2.Distance(body.Position, GamePlayer.Instance.GetPosition());
            directionToTarget = GamePlayer.Instance.GetPosition() - body.Position;

            // Normalizing a zero vector would divide by a zero length, so the direction stays zero
            // when the ship sits exactly on the player.
            if (directionToTarget.X != 0 || directionToTarget.Y != 0)
            {
                directionToTarget.Normalize();
            }

            // Thrust points away from the player inside 400 units and toward the player beyond
            // that, so the ship hovers around that ring. At 300 units the force is direction times
            // -400, which pushes away. At 600 units it is direction times 400, which pulls in.
            if (distanceToTarget < distanceFromTarget)
            {
                ApplyForce(directionToTarget * (-movementSpeed));
            }
            else
            {
                ApplyForce(directionToTarget * (movementSpeed));
            }

            base.Update(gameTime);
        }

        private float distanceToTarget;
        /// <summary>
        /// Distance in world units that distanceToTarget is compared against on each Update.
        /// </summary>
        private int distanceFromTarget = 400;
        private Vector2 directionToTarget;
    }
}

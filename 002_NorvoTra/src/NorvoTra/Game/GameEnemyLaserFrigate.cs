/*
 * Defines a slow, heavy laser frigate enemy. It loads its sprite, builds a body with high drag,
 * sets its stats and mounts two repulsion laser turrets. Each update it turns toward the base and
 * thrusts toward or away from it to hold about 800 units out. When destroyed it adds two large
 * explosion effects before the shared destroy logic runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics;
using FarseerGames;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;
using GameStateManagement;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameEnemyLaserFrigate : GameEnemyObject
    {
        float distanceToBase;
        int distanceFromBase = 800;
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/laserFrigate");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 25);
            body.Position = Vector2.Zero;
            // A drag of 5, against 1 on the smaller enemies, together with a movementSpeed of 200,
            // keeps this ship sluggish.
            body.LinearDragCoefficient = 5;

            geom.CollisionResponseEnabled = true;
            geom.Tag = this;

            objectValue = 300;
            maxHealth = Health = 1500;
            movementSpeed = 200;
            shipName = "Laser Frigate";
            base.Initialize(physicsSimulator, content);

            // Offsets (0,-40) and (0,50) place one turret on each side of the body's centre along
            // the local y axis.
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyRepulsionLaser), this, new Vector2(0,-40));
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyRepulsionLaser), this, new Vector2(0,50));
        }
		
        public override void Destroy()
        {
            // Both effects are placed at the body position as read before base.Destroy runs.
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion,1000,Color.White,true);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.GodRay, 700, Color.White, true);
            base.Destroy();
        }

		public override void Update(GameTime gameTime)
        {
            AvoidEnemies();
            // The turn factor .1 is lower than the defender's .9. The thrust that follows uses the
            // current body rotation, not the direct angle to the base.
            TurnTo(GameBase.Instance.GetPosition(),.1f);
            distanceToBase = Vector2.Distance(body.Position, GameBase.Instance.GetPosition());

            // Same hold-distance rule as the defender, but with an 800 unit radius: closer pushes
            // it away, farther pulls it in.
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

/*
 * Defines a defender enemy that loads its sprite, builds a physics body, sets its stats, and then
 * attaches one anti-projectile laser turret through GameTurretManager. Each update it steers
 * toward the base. It then pushes forward or backward so that it settles near a fixed distance
 * from the base.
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
using System.Xml.Serialization;

namespace NorvoTra.Game
{
    class GameEnemyDefender : GameEnemyObject
    {
        float distanceToBase;
        /// <summary>
        /// Radius in world units that the defender tries to keep from the base; inside it the
        /// thrust is reversed.
        /// </summary>
        int distanceFromBase = 400;
        
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/defender");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 10);
            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 1;

            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            objectValue = 10;
            maxHealth = Health = 800;
            movementSpeed = 500;
            base.Initialize(physicsSimulator, content);
            shipName = "Defender";
            // The turret sits at offset (0,0), the centre of the ship, and from here on
            // GameTurretManager drives its updates.
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyLaserAntiProjectile), this, new Vector2(0, 0));
        }
		

		public override void Update(GameTime gameTime)
        {
            AvoidEnemies();
            TurnTo(GameBase.Instance.GetPosition(),.9f);
            distanceToBase = Vector2.Distance(body.Position, GameBase.Instance.GetPosition());

            // While facing the base, a reversed force pushes it away. At 300 units the force is
            // -500 along its heading and at 450 it is +500, so it swings back and forth around the
            // 400 unit ring.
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

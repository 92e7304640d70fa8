/*
 * Defines a tank enemy that hunts the player and carries two mirrored swarm missile turrets. Each
 * update it turns its body toward the player with TurnTo. It pushes along the exact angle to the
 * player, so its movement doesn't wait for the turn to finish.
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
    class GameEnemyTank : GameEnemyObject
    {
        TimePair shotFrequency = new TimePair(4000);
        
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/tank");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 10);
            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 1;
            maxHealth = Health = 600;
            objectValue = 50;
            movementSpeed = 500;

            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            shipName = "Tank";
            base.Initialize(physicsSimulator, content);

            // Offsets (20,10) and (-20,10) mirror the two turrets across the ship's centre line.
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemySwarmMissile), this, new Vector2(20,10));
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemySwarmMissile), this, new Vector2(-20, 10));
        }
		

		public override void Update(GameTime gameTime)
        {
            AvoidEnemies();
            target = GamePlayer.Instance;
            // rotationRadians holds the exact angle to the player and drives the force below,
            // while TurnTo only changes the body's rotation.
            rotationRadians = (float)GetRadianBetween2Vectors(body.Position, target.GetPosition());
            TurnTo(GamePlayer.Instance.GetPosition(),.5f);
            ApplyForce(GetVectorFromRadian(rotationRadians) * movementSpeed);
            base.Update(gameTime);
        }
    }
}

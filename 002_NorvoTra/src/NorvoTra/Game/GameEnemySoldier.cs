/*
 * Defines a soldier enemy that closes on the base and fires missiles at it. Each update it snaps
 * its facing straight at the base and thrusts only while it is farther than its hold distance. It
 * fires on a 2500 ms timer while it is within firing range and allowed to fire.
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
    class GameEnemySoldier : GameEnemyObject
    {
        float distanceToBase;
        /// <summary>
        /// Beyond 600 units it thrusts toward the base. At 600 or closer it stops thrusting and
        /// drag slows it down.
        /// </summary>
        float distanceToHoldAwayFromBase=600;
        TimePair shotFrequency = new TimePair(2500);
        
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/soldier");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 10);
            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 1;

            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            objectValue = 10;
            maxHealth = Health = 300;
            movementSpeed = 100;
            shipName = "Soldier";
            base.Initialize(physicsSimulator, content);
        }
		

		public override void Update(GameTime gameTime)
        {
            AvoidEnemies();
            rotationRadians = (float)GetRadianBetween2Vectors(body.Position, GameBase.Instance.GetPosition());
            // Rotation is set directly instead of through TurnTo, so the soldier faces the base at
            // once.
            body.Rotation = rotationRadians;
            distanceToBase = Vector2.Distance(body.Position, GameBase.Instance.GetPosition());
            if (distanceToBase > distanceToHoldAwayFromBase)
            {
                ApplyForce(GetVectorFromRadian(rotationRadians) * movementSpeed);
            }
            // The shot timer only advances inside this branch. Time spent out of range, or with
            // firing disabled, doesn't count toward the next shot.
            if (canFire && (distanceToBase <= firingRange))
            {
                shotFrequency.Update(gameTime);
                if (shotFrequency.IsTriggered(true))
                {
                    // Missiles start at the soldier's body position and are aimed at the base's
                    // position at the moment of firing.
                    GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyMissile), body.Position, GameBase.Instance.GetPosition());
                }
            }
            base.Update(gameTime);
        }
    }
}

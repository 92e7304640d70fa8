/*
 * Defines an enemy that keeps a standoff distance of 600 units from the player's base, with one
 * deflection turret at its centre. Each update it avoids other enemies and targets the base. It
 * turns toward the base and pushes straight toward it when farther than 600 units, or straight
 * away when closer. Initialize sets its stats and name before base.Initialize and adds the turret
 * afterwards.
 */
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameEnemyTwinDrive : GameEnemyObject
    {       
        /// <summary>
        /// This TimePair is built with 4000.
        /// </summary>
        private TimePair shotFrequency = new TimePair(4000);
        private float distanceToBase;
        private float distanceToHoldAwayFromBase = 600f;
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {

            this.content = content;
            box = content.Load<Texture2D>("Enemies/twindrive");
            // The body is created from the loaded texture, so the texture is loaded first.
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 10);
            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 1f;


            maxHealth = Health = 1000;
            objectValue = 50;
            movementSpeed = 500;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            shipName = "Twin Drive";

            base.Initialize(physicsSimulator, content);
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyDeflection), this,new Vector2(0, 0));

            
        }

        public override void Update(GameTime gameTime)
        {
            AvoidEnemies();

            // The base is assigned as the target on every frame, so this ship always targets it.
            target = GameBase.Instance;
            // Unlike the frigates, force follows this direct bearing to the base, not
            // body.Rotation. The ship therefore moves straight in or out even while its sprite is
            // still turning.
            rotationRadians = (float)GetRadianBetween2Vectors(body.Position, target.GetPosition());

            TurnTo(target.GetPosition(), 1f);

            distanceToBase = Vector2.Distance(body.Position, GameBase.Instance.GetPosition());
            // Beyond 600 units the force pulls it in; at 600 or closer it pushes the ship away, so
            // it hovers near that ring.
            if (distanceToBase > distanceToHoldAwayFromBase)
                ApplyForce(GetVectorFromRadian(rotationRadians) * movementSpeed);
            else
                ApplyForce(GetVectorFromRadian(rotationRadians) * -movementSpeed);

            base.Update(gameTime);
        }
      
    }
}

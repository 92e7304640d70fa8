/*
 * Defines a light enemy that chases the player and, on its first contact, tethers itself to the
 * player with a red GameLink. The link is initialized with the enemy, then updated and drawn
 * alongside it each frame. It is unlinked when the enemy is destroyed. The connected flag ties
 * these steps together so only one connection is made per life of the enemy.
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
    class GameEnemySmallDeadWeight : GameEnemyObject
    {
        float distanceToBase;
        /// <summary>
        /// The tether owned by this enemy is created once and reused: it is connected and unlinked
        /// rather than replaced.
        /// </summary>
        GameLink enemyLink = new GameLink();
        GameObject spawner;

        public GameObject Spawner
        {
            get { return spawner; }
            set { spawner = value; }
        }
        /// <summary>
        /// Guards CollideWithPlayer so that repeated contacts don't create more connections or more
        /// ring effects.
        /// </summary>
        bool connected = false;
        protected override void CollideWithPlayer()
        {
            if (!connected)
            {
                enemyLink.CreateConnection(this, GamePlayer.Instance, true, false);
                enemyLink.Color = Color.Red;
                ParticleManager.Instance.AddParticleExplosion(GamePlayer.Instance.GetPosition(), ExplosionType.Ring, 800, Color.Red, true);
                connected = true;
            }
        }
        
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/deadweight");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 10);
            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 1;
            // Mass is set to 1 after the body is built, so the tether is attached to a very light
            // body.
            body.Mass = 1;

            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            objectValue = 10;
            maxHealth = Health = 300;
            movementSpeed = 400;
            enemyLink.Initialize(physicsSimulator,content);
            // Reset here so that an enemy initialized again starts untethered.
            connected = false;
            shipName = "Dead Weight";
            base.Initialize(physicsSimulator, content);
        }
		

		public override void Update(GameTime gameTime)
        {
            AvoidEnemies();
            GameObject Target=GamePlayer.Instance;
            TurnTo(Target.GetPosition(),.9f);
            distanceToBase = Vector2.Distance(body.Position, Target.GetPosition());
            // Thrust is applied every frame along the current heading with no hold distance, so it
            // keeps pressing into the player.
            ApplyForce(GetVectorFromRadian(body.Rotation) * movementSpeed);
            enemyLink.Update(gameTime);
            base.Update(gameTime);
        }
        public override void Destroy()
        {
            base.Destroy();
            // The link is unlinked after base.Destroy, and connected is cleared so that a later
            // contact can tether again.
            enemyLink.Unlink();
            connected = false;
        }
        public override void DrawAdditive(SpriteBatch spriteBatch)
        {
            base.DrawAdditive(spriteBatch);
            enemyLink.Draw(spriteBatch);
        }
    }
}

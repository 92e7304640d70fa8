/*
 * Defines a heavy tow frigate that flies at the player base. On its first collision with the base
 * it joins itself to the base with a red link, then turns away while still thrusting. The
 * connected flag switches the steering between these two phases and stops further links, and
 * Destroy breaks the link before the enemy is removed. The link is updated each frame and drawn in
 * the additive pass.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;

using NorvoTra.System;



namespace NorvoTra.Game
{
    class GameEnemyTowFrigate : GameEnemyObject
    {
        GameObject spawner;
        float distanceToBase;
        GameLink enemyLink = new GameLink();
        /// <summary>
        /// False until the first base collision; reset both in Initialize and in Destroy so a
        /// reused frigate starts unlinked.
        /// </summary>
        bool connected;



        /// <summary>
        /// The object that spawns this enemy
        /// </summary>
        public GameObject Spawner
        {
            get { return spawner; }
            set { spawner = value; }
        }



        protected override void CollideWithBase()
        {
            // Guarding on connected keeps repeated collisions from creating another link or
            // another ring explosion.
            if (!connected)
            {
                enemyLink.CreateConnection(this, GameBase.Instance, true, false, 200f, 10f);
                enemyLink.Color = Color.Red;
                ParticleManager.Instance.AddParticleExplosion(GameBase.Instance.GetPosition(), ExplosionType.Ring, 800, Color.Red, true);
                connected = true;

            }
        }

        /// <summary>
        /// This loads the content and creates the body and geom for the game enemy object.
        /// You must specify the texture file for the game object
        /// </summary>
        /// <param name="physicsSimulator">The physics simulator object.</param>
        /// <param name="content">The Content Manager.</param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            this.box = content.Load<Texture2D>("Enemies/tower");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 10f);
            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 1f;
           
            // Mass is set after the body is built, overriding whatever mass
            // CreateBodyandGeomWith2DTextureGeom gave it.
            body.Mass = 10f;

            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            this.objectValue = 300;
            this.maxHealth = Health = 1500;
            this.movementSpeed = 1000;


            enemyLink.Initialize(physicsSimulator, content);
            connected = false;
            shipName = "Tow Frigate";
            
            // Two turrets sit 20 units to either side of the center on the x axis.
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyDisk), this, new Vector2(-20, 0));
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyCarveShot), this, new Vector2(20, 0));
            
            

            base.Initialize(physicsSimulator, content);
        }

        public override void Destroy()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion, 1000, Color.White, true);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.GodRay, 700, Color.White, true);
            // Unlinking here, with connected cleared, detaches the frigate from the base before
            // the enemy itself is torn down.
            enemyLink.Unlink();
            connected = false;
            base.Destroy();
        }

        public override void Update(GameTime gameTime)
        {
            AvoidEnemies();
            GameObject target = GameBase.Instance;
            distanceToBase = Vector2.Distance(body.Position, target.GetPosition());

            if (!connected)
            {
                TurnTo(target.GetPosition(), 0.9f);
            }
            else
            {
                // Once linked, the frigate faces away from the base, so the same forward thrust
                // now pulls against the link instead of closing in.
                TurnAway(target.GetPosition(), 0.9f);
            }
            
            ApplyForce(GetVectorFromRadian(body.Rotation) * movementSpeed);

            

            // The link is stepped before base.Update in every frame, linked or not.
            enemyLink.Update(gameTime);
            base.Update(gameTime);
        }

        public override void DrawAdditive(SpriteBatch spriteBatch)
        {
            base.DrawAdditive(spriteBatch);
            enemyLink.Draw(spriteBatch);
        }
    }
}

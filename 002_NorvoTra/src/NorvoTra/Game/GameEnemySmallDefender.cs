/*
 * Defines a small defender ship that chases the nearest active player projectile. With none to
 * chase, it keeps station around the object that spawned it, backing off when nearer than 400
 * units and closing in when farther. Each frame it steers, applies thrust, then lets the base
 * enemy update run.
 */
using NorvoTra.System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;


namespace NorvoTra.Game
{
    class GameEnemySmallDefender : GameEnemyObject
    {
        /// <summary>
        /// Station-keeping radius around the spawner; thrust reverses inside it.
        /// </summary>
        int distanceFromBase = 400;
        float distanceToBase;
        /// <summary>
        /// Set from outside; while it is null or inactive and no projectile is found, the ship
        /// applies no thrust of its own.
        /// </summary>
        GameObject spawner;


        /// <summary>
        /// The object that spawns this enemy
        /// </summary>
        public GameObject Spawner
        {
            get { return spawner; }
            set { spawner = value; }
        }
       
        /// <summary>
        /// This loads the content and creates the body and geom for the game enemy object.
        /// You must specify the texture file for the game object
        /// </summary>
        /// <param name="physicsSimulator">The physics simulator object.</param>
        /// <param name="content">The Content Manager.</param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content )
        {
            this.content = content;
            this.box = content.Load<Texture2D>("Enemies/smalldefender");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 10f);
            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 1f;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;

            this.objectValue = 50;
            this.maxHealth = Health = 300;
            this.movementSpeed = 800;
            shipName = "Small Defender";

            base.Initialize(physicsSimulator, content);
            // The anti-projectile laser turret is attached after base initialization, at zero
            // offset from the ship.
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyLaserAntiProjectile),this, new Vector2(0, 0));
        }

        public override void Update(GameTime gameTime)
        {
            AvoidEnemies();

            float distanceFromTarget;
            
            GameObject target;

            target = GameProjectileManager.Instance.FindNearestPlayerProjectile(body.Position, out distanceFromTarget);
   
            if ((target != null) && (target.Active))
            {
                TurnTo(target.GetPosition(), 0.9f);
                distanceToBase = Vector2.Distance(body.Position, target.GetPosition());
                // Thrust follows the body's current rotation, which TurnTo moves toward the target
                // at rate 0.9, so the ship may push off-line while still turning.
                ApplyForce(GetVectorFromRadian(body.Rotation) * movementSpeed);
            }
            else if ((spawner != null) && (spawner.Active))
            {
                TurnTo(spawner.GetPosition(), 0.9f);
                distanceToBase = Vector2.Distance(body.Position, spawner.GetPosition());
                // Example: 300 units from the spawner pushes backward and 500 pushes forward, so
                // the ship oscillates around the 400-unit ring.
                if (distanceToBase < distanceFromBase) {
                    ApplyForce(GetVectorFromRadian(body.Rotation) * -movementSpeed);
                }
                else {
                    ApplyForce(GetVectorFromRadian(body.Rotation) * movementSpeed);
                }
            }


            base.Update(gameTime);
        }
    }
}

/*
 * Enemy that shadows the player but flees when a player projectile comes near. Each Update finds
 * the nearest player projectile and the distance to the player, and turns toward the player. It
 * then chooses one of two paths. If no projectile is inside dangerRadius, it chases to within a
 * minimum gap, steers around other enemies and fires bouncing shots on a timer. Otherwise it
 * thrusts off at an angle from the player. All movement is applied as forces, and base.Update runs
 * last.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;

namespace NorvoTra.Game
{
    /// <summary>
    /// Enemy that avoids the player
    /// </summary>
    class GameEnemyCoward : GameEnemyObject
    {
        /// <summary>
        /// dangerRadius (200) is larger than the 150 minimum gap kept from the player.
        /// </summary>
        private int dangerRadius = 200;
        private float distanceFromPlayer = 0;
        private float minimumDistanceFromPlayer = 150;
        private Vector2 targetPosition;
        private GameObject projectile;
        private TimePair shotFrequency = new TimePair(2500);

        public override void Initialize(FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator, Microsoft.Xna.Framework.Content.ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/coward");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 5f);
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            body.LinearDragCoefficient = 1f;
            objectValue = 100;
            // Both the maximum and current health are set to 550.
            maxHealth = Health = 550;
            movementSpeed = 300;
            distanceFromEnemy = 100;
            shipName = "Coward";
            // The base Initialize runs only after texture, geometry and stats are set here.
            base.Initialize(physicsSimulator, content);
        }

        public override void Update(GameTime gameTime)
        {
            //attempt to locate the nearest player projectile, we are looking for the one within the danger radius
            projectile = GameProjectileManager.Instance.FindNearestPlayerProjectile(body.Position, out distance);
            //get the distance between this object and the player
            distanceFromPlayer = Vector2.Distance(body.Position, GamePlayer.Instance.Position);

            // Facing is updated toward the player on both the chase and flee paths.
            TurnTo(GamePlayer.Instance.Position, 2f);

            //if we have no danger within the danger radius, then attack normally
            //else run away from the projectile
            if (distance > dangerRadius || projectile == null)
            {
                //chase
                if (distanceFromPlayer > minimumDistanceFromPlayer)
                {
                    // This runs only when no projectile exists or the nearest is beyond 200. The
                    // thrust toward the player applies only while farther than 150 from them.
                    rotationRadians = (float)GetRadianBetween2Vectors(body.Position, GamePlayer.Instance.Position);
                    ApplyForce(GetVectorFromRadian(rotationRadians) * movementSpeed);
                }


                AvoidEnemies();
                
                if (canFire && distanceFromPlayer <= firingRange)
                {
                    // The shot timer advances only on this path, so it makes no progress while
                    // fleeing, out of range or when canFire is false.
                    shotFrequency.Update(gameTime);
                    if (shotFrequency.IsTriggered(true))
                    {
                        // The aim point is one unit ahead along the body's current rotation.
                        targetPosition = GetVectorFromRadian(body.Rotation);
                        targetPosition += body.Position;
                        GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyBounce), body.Position, targetPosition);
                    }
                }
            }
            else
            {
                //run away!
                rotationRadians = (float)GetRadianBetween2Vectors(body.Position, GamePlayer.Instance.Position);
                // Adding 120 degrees sends the thrust backward and sideways rather than straight
                // away: with the player due east (0 radians), the force points at 120 degrees.
                rotationRadians += MathHelper.ToRadians(120f);
                ApplyForce(GetVectorFromRadian(rotationRadians) * movementSpeed);
            }
            
            // The base update runs after either path has applied its force.
            base.Update(gameTime);
        }
    }
}

/*
 * Defines an enemy frigate that loads its sprite and physics body, carries four swarm missile
 * turrets, steers toward the player on every update and spawns two large explosions when
 * destroyed. Initialize sets the frigate's own values and turrets before handing off to the base
 * class, and Update steers before the base update runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics.Collisions;

using NorvoTra.System;
namespace NorvoTra.Game
{
    class GameEnemySwarmMissileFrigate : GameEnemyObject
    {
        TimePair shotFrequency = new TimePair(2500);

        public override void Initialize(FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator, ContentManager content)
        {
            // store the content
            this.content = content;

            box = content.Load<Texture2D>("Enemies/swarmmissileFrigate");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 15.0f);
            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 1.0f;

            geom.CollisionResponseEnabled = true;
            // Storing the frigate on the geom lets code that only holds the geom get back to this
            // object.
            geom.Tag = this;

            objectValue = 300;

            movementSpeed = 100;

            // set the max health
            maxHealth = Health = 1500;

            #region Turrets
            // add swarm missle turrets to either end ...
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemySwarmMissile), this, new Vector2(0,-50));
            // Together with the turret above, the four turrets sit on one line along the local y
            // axis at offsets -50, -25, 0 and 25, each 25 units apart.
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemySwarmMissile), this, new Vector2(0, -25));
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemySwarmMissile), this, new Vector2(0, 0));
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemySwarmMissile), this, new Vector2(0, 25));
            #endregion

            // set the xyz name of my ship!
            shipName = "Swarm Missile Frigate";

            base.Initialize(physicsSimulator, content);
        }

        //draw stuff is in GameEnemyObject

        /// <summary>
        /// Destroys the frigate, add a shit ton of explosions
        /// </summary>
        public override void Destroy()
        {
            // Both explosions read body.Position before base.Destroy runs.
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion, 1000, Color.White, true);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.GodRay, 700, Color.White, true);

            base.Destroy();
        }

        public override void Update(GameTime gameTime)
        {
            AvoidEnemies();
            TurnTo(GamePlayer.Instance.GetPosition(), 0.1f);
            // GetVectorFromRadian yields a unit vector, so the thrust always has magnitude
            // movementSpeed; with rotation 0 the force is (100, 0).
            ApplyForce(GetVectorFromRadian(body.Rotation) * movementSpeed);

            base.Update(gameTime);
        }
    }
}

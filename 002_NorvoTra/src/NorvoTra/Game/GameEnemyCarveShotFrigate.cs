/*
 * An armed enemy ship that steers toward the player's base. Initialize loads its texture, builds
 * the physics body from it, sets value, speed and health, and attaches four turrets, then calls
 * the base Initialize. Each Update avoids other enemies, turns toward GameBase and thrusts forward
 * along its facing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameEnemyCarveShotFrigate : GameEnemyObject
    {
        TimePair shotFrequency = new TimePair(2500);

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Enemies/carveshotFrigate");

            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 15f);
            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 1f;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this; //each geom is linked to its owner - in this case this class

            objectValue = 300;
            movementSpeed = 50;
            maxHealth = Health = 1500;
            // The four turrets line up along the ship's local Y axis at 20-unit spacing, from -30
            // to 30.
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyCarveShot), this, new Vector2(0, -30));
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyCarveShot), this, new Vector2(0, -10));
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyCarveShot), this, new Vector2(0, 10));
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyCarveShot), this, new Vector2(0, 30));
            shipName = "Carveshot Frigate";

            base.Initialize(physicsSimulator, content);
        }

        public override void Destroy()
        {
            // Adds two particle effects at the hull position before the base Destroy runs.
            System.ParticleManager.Instance.AddParticleExplosion(body.Position, NorvoTra.System.ExplosionType.SuperExplosion, 1000, Color.White, true);
            System.ParticleManager.Instance.AddParticleExplosion(body.Position, NorvoTra.System.ExplosionType.GodRay, 700, Color.White, true);
            
            base.Destroy();           
        }

        public override void Update(GameTime gameTime)
        {
            AvoidEnemies();

            TurnTo(GameBase.Instance.GetPosition(), .1f);
            // Thrust is applied every frame along the current facing, so the ship moves on a curve
            // while TurnTo at rate .1 brings it round toward the base.
            ApplyForce(GetVectorFromRadian(body.Rotation) * movementSpeed);            
            
            base.Update(gameTime);
        }
    }
}

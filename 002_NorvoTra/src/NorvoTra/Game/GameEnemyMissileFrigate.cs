using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using NorvoTra.Game;

namespace NorvoTra.Game
{
    /// <summary>
    /// Enemy frigate that keeps its distance from the home base while its turrets attack.
    /// Initialize sets up the body and stats before calling base.Initialize, then mounts three
    /// turrets on the ship. Update steers around other enemies, turns toward the base, and thrusts
    /// along its facing. Destroy adds two large explosions before base cleanup.
    /// </summary>
    class GameEnemyMissileFrigate : GameEnemyObject
    {
        int distanceFromBase = 800;
        float distanceToBase;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/missileFrigate");

            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 25);

            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 5;

            geom.CollisionResponseEnabled = true;
            geom.Tag = this;

            //assets
            objectValue = 300;
            // Sets health and max health to the same value, so the frigate starts at full health.
            maxHealth = Health = 1500;
            movementSpeed = 200;

            shipName = "Missile Frigate";

            base.Initialize(physicsSimulator, content);

            // One spray turret at the center and two missile turrets 50 units above and below it.
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemySprayBullet), this, new Vector2(0, 0));
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyMissile), this, new Vector2(0, -50));
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyMissile), this, new Vector2(0, 50));

        }

        public override void Destroy()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion, 1000, Color.White);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.GodRay, 700, Color.White);


            base.Destroy();
        }

        public override void Update(GameTime gameTime)
        {

            AvoidEnemies();

            // The ship turns toward the base, so a force along its facing moves it toward the base
            // and a negative force moves it away.
            TurnTo(GameBase.Instance.GetPosition(), .1f);
            distanceToBase = Vector2.Distance(body.Position, GameBase.Instance.GetPosition());
            // Inside 800 units the frigate backs off, and beyond 800 it closes in, so it hovers
            // near that ring. At 600 units the force is -200 along its facing, pushing it away.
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

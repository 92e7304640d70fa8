/*
 * An enemy carrier that holds station about 400 units from the base, spawning small escorts on a
 * timer while its three turrets fire. Initialize sets stats and resets the deploy counters before
 * calling the base, then attaches the turrets. Update runs the spawn check, enemy avoidance,
 * turning and the push toward or away from the base, then the base update.
 */
using System.Linq;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameEnemyDeadWeightFrigate : GameEnemyObject
    {
        int distanceFromBase = 400;
        float distanceToBase = 0.0f;
        TimePair deployTime = new TimePair(4000);
        int deployCount = 0;
        
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/deadweightFrigate");

            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 25.0f);

            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 5.0f;

            geom.CollisionResponseEnabled = true;
            geom.Tag = this;

            //set it's stats
            objectValue = 300;
            maxHealth = Health = 1500;
            movementSpeed = 400;
            // Resetting the counter and timer here lets a reinitialized frigate deploy its full
            // batch again.
            deployCount = 0;
            deployTime.Reset();
            this.shipName = "Dead Weight Frigate";

            base.Initialize(physicsSimulator, content);

            //swith the turrets on
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyCarveShot), this, new Vector2(0.0f, 30.0f));
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyDisk), this, new Vector2(-20.0f, 0.0f));
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyDisk), this, new Vector2(20.0f, 0.0f));
           
        }

        public override void Destroy()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion, 1000, Color.White, true);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.GodRay, 700, Color.White, true);

            base.Destroy();
        }

        public override void Update(GameTime gameTime)
        {
            deployTime.Update(gameTime);
            // A spawn happens only when the 4-second timer fires, this frigate has deployed fewer
            // than 10, and fewer than 5 enemies are active.
            if (deployTime.IsTriggered(true) && deployCount < 10 && gameEnemyManager.GetCountOfActiveEnemies() < 5)
            {
                gameEnemyManager.AddEnemy(typeof(GameEnemySmallDeadWeight), body.Position);
                // Counts the spawned ship toward the level's deployment total.
                GameEnemyManager.Instance.TotalEnemyToDeployThisLevel += 1;
                deployCount++;
            }

            AvoidEnemies();

            //turn towards to base
            TurnTo(GameBase.Instance.GetPosition(), 0.1f);

            //get my distance from the base
            distanceToBase = Vector2.Distance(body.Position, GameBase.Instance.GetPosition());
            // Thrust runs along the heading, which turns toward the base, so inside 400 units the
            // frigate backs away and outside it closes in. At a distance of 350, for example, the
            // force is -400 along the heading.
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

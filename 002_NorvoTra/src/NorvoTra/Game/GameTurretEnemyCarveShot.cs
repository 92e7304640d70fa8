/*
 * Enemy turret that fires carve-shot projectiles at the home base. Initialize sets low health,
 * long range and a slow fire rate. FireTowards spawns a projectile and passes it this turret's
 * direction and time offset. SetTarget always chooses the base.
 */
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using NorvoTra.Game;

namespace NorvoTra.Game
{
    class GameTurretEnemyCarveShot : GameTurret
    {
        CarveDirection direction;
        int timeOffset;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("turret/turret");

            Health = 10;

            range = 1500;
            rateOfFire.MaxTime = 2500;

        }


        public override void FireTowards(Vector2 target)
        {
            // The cast assumes the manager returns a GameProjectileEnemyCarveShot for this type,
            // which lets setDirection be called on the new projectile.
            GameProjectileEnemyCarveShot projectile = (GameProjectileEnemyCarveShot) GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyCarveShot), position, target);
            projectile.setDirection(direction, timeOffset);
        }


        public override void SetTarget()
        {
            targetGameObject = GameBase.Instance;
        }

    }
}

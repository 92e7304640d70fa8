/*
 * Enemy turret that drops mines near the player. Initialize sets its texture, fire interval and
 * range. SetTarget always chooses the player. FireTowards spawns a mine projectile at the turret's
 * position, aimed at the target.
 */
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using NorvoTra.Game;

namespace NorvoTra.Game
{
    class GameTurretEnemyMine : GameTurret
    {
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {

            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("turret/flowerturret");

            rateOfFire.MaxTime = 2000;
            range = 800;
        }

        public override void FireTowards(Vector2 target)
        {

            // Spawns at the turret's own position. The mine's zero speed keeps it where it was
            // placed.
            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyMine), position, target);

        }

        public override void SetTarget()
        {
            targetGameObject = GamePlayer.Instance;
        }
    }
}

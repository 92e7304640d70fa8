/*
 * Enemy turret that always aims at the player and, each time it fires, asks the projectile manager
 * for one swarm missile travelling from its position toward the target.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using FarseerGames.FarseerPhysics;

namespace NorvoTra.Game
{
    class GameTurretEnemySwarmMissile : GameTurret
    {
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            box = content.Load<Texture2D>("turret/turretSwarmMissile");
            Health = 10;
            range = 1000;
            // The 2500 interval between shots is seven times that of the shotgun turrets at 350.
            rateOfFire.MaxTime = 2500;

        }

        public override void FireTowards(Vector2 target)
        {
            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemySwarmMissle),
                position, target);

        }

        public override void SetTarget()
        {
            targetGameObject = GamePlayer.Instance;
        }
    }
}

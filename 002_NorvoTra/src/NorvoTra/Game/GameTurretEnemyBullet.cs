/*
 * Enemy turret with range 800 and health 10 that always targets the player and fires anti-player
 * projectiles from its own position.
 */
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.Game
{
    class GameTurretEnemyBullet : GameTurret
    {
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            box = content.Load<Texture2D>(@"turret/turretBullet");

            range = 800;
            Health = 10;
        }

        public override void FireTowards(Vector2 target)
        {
            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyAntiPlayer), position, target);
        }

        public override void SetTarget()
        {
            // no matter what, our target should be the player
            targetGameObject = GamePlayer.Instance;
        }
    }
}

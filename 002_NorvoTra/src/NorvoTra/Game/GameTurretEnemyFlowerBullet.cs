/*
 * The collector's turret: when the player comes in range it fires a flower of enemy bullets, one
 * petal every 45 degrees around the turret.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameTurretEnemyFlowerBullet : GameTurret
    {
        /// <summary>
        /// There are 8 petals, so each is MathHelper.TwoPi / 8 radians apart, which is 45 degrees.
        /// </summary>
        const int petals = 8;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("turret/turretBullet");
            range = 600;
            rateOfFire.MaxTime = 1500;
            Health = 10;
        }

        public override void FireTowards(Vector2 target)
        {
            // Petal 0 points straight at the target, and the other petals fan out evenly from that
            // heading.
            float aim = (float)GetRadianBetween2Vectors(position, target);
            for (int petal = 0; petal < petals; petal++)
            {
                // Each bullet is aimed at a point 100 units out along its petal's direction. For
                // example, petal 2 is aim + π/2, a quarter turn away from the target.
                GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyBullet), position,
                    position + GetVectorFromRadian(aim + petal * MathHelper.TwoPi / petals) * 100);
            }
        }

        public override void SetTarget()
        {
            targetGameObject = GamePlayer.Instance;
        }
    }
}

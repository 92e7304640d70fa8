/*
 * Turret that fires player shotgun pellets, five per shot, in fully random directions around
 * itself. SetTarget still picks the player.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using FarseerGames.FarseerPhysics;

namespace NorvoTra.Game
{
    class GameTurretPlayerShotgun : GameTurret
    {
        float shotRotation;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            box = content.Load<Texture2D>("turret/turretBullet");
            range = 400;

            this.rateOfFire.MaxTime = 350;
            Health = 10;

        }

        public override void FireTowards(Vector2 target)
        {
            for(int i = 0; i<5; i++)
            {
                // The incoming target is never used to set direction: each pellet gets a
                // whole-degree angle from 0 to 359, so the burst scatters around the turret.
                this.shotRotation =  MathHelper.ToRadians(
                        RandomManager.Instance.Random.Next(0,360));
                // The point lies 100 units along that angle and only serves as the direction
                // handed to AddProjectile.
                target = position + (GetVectorFromRadian(shotRotation) * 100);
                GameProjectileManager.Instance.AddProjectile(typeof(GameProjectilePlayerShotgun),
                    position, target);
            }

        }

        public override void SetTarget()
        {
            targetGameObject = GamePlayer.Instance;
        }
    }
}

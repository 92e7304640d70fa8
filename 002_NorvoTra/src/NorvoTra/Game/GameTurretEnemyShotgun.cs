/*
 * Enemy turret aimed at the player that fires a spread of three shotgun pellets on every shot,
 * each deflected by a random angle.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using FarseerGames.FarseerPhysics;

namespace NorvoTra.Game
{
    class GameTurretEnemyShotgun : GameTurret
    {
        float shotRotation;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            box = content.Load<Texture2D>("turret/turretShotgun");
            range = 800;
            this.targetingError = 90;
            this.rateOfFire.MaxTime = 350;
            Health = 10;

        }

        public override void FireTowards(Vector2 target)
        {
            for(int i = 0; i<3; i++)
            {
                // Random.Next excludes its upper bound, so each offset falls between -45 and 44
                // degrees, and each pellet is deflected from the original aim.
                shotRotation = (float)GetRadianBetween2Vectors(position, target);
                shotRotation += MathHelper.ToRadians(
                        RandomManager.Instance.Random.Next(-45,45));
                // The point lies 100 units out along the deflected angle and only sets the
                // direction for AddProjectile.
                GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyShotgun),
                    position, position + (GetVectorFromRadian(shotRotation) * 100));
            }

        }

        public override void SetTarget()
        {
            targetGameObject = GamePlayer.Instance;
        }
    }
}

/*
 * Player mine that homes on the nearest enemy within 500 units by pushing itself toward it with a
 * small force each update. With no enemy in reach it just drifts. On exploding it leaves a white
 * burst and removes itself.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using NorvoTra.System;


namespace NorvoTra.Game
{
    internal class GameProjectileMine : GameProjectileObjectPlayer
    {
        private GameObject enemyTarget;
        /// <summary>
        /// True when the last search found no enemy, or found one farther than 500 units; it makes
        /// the next update search again.
        /// </summary>
        private bool noEnemy;
        private float rotationradians;

        public override void Explode()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Missile, 600, Color.White, true);
            Destroy();
        }

        #region virtual methods implementation

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            LoadBodyGeomAndContent("Projectiles/playerMine",physicsSimulator,content);
            damage = 50;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // The search reruns only when there is no usable target, so a chosen enemy is followed
            // until it goes inactive, even if it later moves beyond 500 units.
            if (noEnemy || enemyTarget == null || !enemyTarget.Active)
            {
                enemyTarget = GameEnemyManager.Instance.FindNearestEnemy(this.body.Position);
                noEnemy = enemyTarget == null || Math.Abs(Vector2.Distance(enemyTarget.Body.Position, body.Position)) > 500;
            }

            if (!noEnemy)
            {
                rotationradians = (float)GetRadianBetween2Vectors(body.Position, enemyTarget.GetPosition());
                Vector2 direction = GetVectorFromRadian(rotationradians);
                if (direction.X != 0 && direction.Y != 0)
                {
                    direction.Normalize();
                }
                // A force of 30 each update toward the target makes the mine accelerate gradually
                // instead of snapping onto it.
                body.ApplyForce(direction * 30);
            }
        }

        #endregion
    }
}

/*
 * Defines an enemy turret that marks the player with a red tracking line and fires hell fire
 * missiles. While idle it advances a tracking timer and shows the line once the player is in
 * range. FireTowards hides the line and starts an active period that lasts until activeTime
 * triggers, after which tracking resumes. When the player leaves range the line is hidden and the
 * fire timer is reset.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics;
using FarseerGames;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;
using GameStateManagement;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameTurretEnemyHellFireMissile : GameTurret
    {
        bool drawTracker = false;
        TimePair activeTime = new TimePair(2000);
        TimePair trackingTime = new TimePair(1000);
        LineBrush connectionLineBrush = new LineBrush(1, new Color(255, 0, 0, 100));
        /// <summary>
        /// End point of the tracking line. The parameter of the same name in FireTowards shadows
        /// it.
        /// </summary>
        Vector2 target;
        bool targetActive = false;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("turret/laserturret");
            connectionLineBrush.Load(content, "Particles/line");
            Health = 10;
            rateOfFire.MaxTime = 2000;
            // Overrides the 2000 ms given in the field initializer, so the active period lasts
            // 1000 ms.
            activeTime.MaxTime = 1000;
            turretTurnSpeed = 1.5f;
            targetActive = false;
            range = 400;
        }

        public override void FireTowards(Vector2 target)
        {
            targetActive = true;
            drawTracker = false;
            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyHellFireMissile), position, target);
        }

        public override void SetTarget()
        {
            targetGameObject = GamePlayer.Instance;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            target = position;
            // The line's end lies range units, 400, out along the turret's current rotation, not
            // at the player.
            target += GetVectorFromRadian(rotation) * range;
            if (!targetActive)
            {
                trackingTime.Update(gameTime);
                // The tracking timer only advances while no missile is active. The line appears
                // only when the player is within range on a frame where the timer triggers.
                if (targetGameObject != null && Vector2.Distance(position, targetGameObject.GetPosition()) < range &&
                    trackingTime.IsTriggered(true))
                {
                    drawTracker = true;
                }
            }
            // The active period only counts down while the host is deployed.
            if (targetActive && host.IsDeployed)
            {

                activeTime.Update(gameTime);
                if (activeTime.IsTriggered(true))
                {
                    targetActive = false;
                }
            }

            // Once the player is beyond range, the line is hidden and rateOfFire is reset every
            // frame until they return.
            if (targetGameObject!=null && Vector2.Distance(position, targetGameObject.GetPosition()) > range)
            {
                drawTracker = false;
                rateOfFire.Reset();
            }
        }

        public override void DrawAdditive(SpriteBatch spriteBatch)
        {
            base.DrawAdditive(spriteBatch);
            if (host.IsDeployed && !targetActive && drawTracker)
            {
                connectionLineBrush.Draw(spriteBatch, position, target);
            }
        }
    }

}

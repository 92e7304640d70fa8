/*
 * Enemy turret that aims at the nearest player projectile and fires a short beam instead of a
 * projectile. While the beam is off, a faint line along the turret's heading appears once the
 * tracking timer triggers with a target inside beam range. Firing turns the beam on, and the
 * active-time timer turns it off again. A target beyond beam range hides the line and restarts the
 * fire timer, so the fire interval starts over.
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
    internal class GameTurretEnemyLaserAntiProjectile:GameTurret
    {
        private GameBeam laser = new GameBeam();
        /// <summary>
        /// How long the beam stays on; Initialize replaces the 1000 with 500.
        /// </summary>
        private TimePair activeTime = new TimePair(1000);
        /// <summary>
        /// Delay before the tracking line appears.
        /// </summary>
        private TimePair trackingTime = new TimePair(400);
        private bool drawTracker;
        private LineBrush connectionLineBrush = new LineBrush(1, new Color(255, 0, 0, 100));
        private Vector2 target;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("turret/laserturret");
            connectionLineBrush.Load(content, "Particles/line");
            Health = 10;
            rateOfFire.MaxTime = 500;
            activeTime.MaxTime = 500;
            turretTurnSpeed = 0.9f;
            laser.Initialize(physicsSimulator, content, BeamType.EnemyShortAntiPlayerPorjectie);
            laser.Active = false;
            // The firing check in the base Update uses the beam's own reach.
            range = laser.Range;

        }

        public override void FireTowards(Vector2 target)
        {
            // The target argument is ignored; while active, the beam follows the turret's rotation
            // each update.
            laser.Active = true;
            drawTracker = false;
        }

        public override void SetTarget()
        {
            float distance;
            targetGameObject = GameProjectileManager.Instance.FindNearestPlayerProjectile(position, out distance);
           
        }

        public override void Update(GameTime gameTime)
        {
            // The base Update runs first because it may call FireTowards and switch the beam on
            // before the checks below.
            base.Update(gameTime);

            // End of the beam's reach along the current heading, used as the tracking line's end
            // point.
            target = position;
            target += GetVectorFromRadian(rotation) * laser.Range;


            if (!laser.Active)
            {
                trackingTime.Update(gameTime);
                if (targetGameObject != null && 
                    Vector2.Distance(position, targetGameObject.GetPosition()) < laser.Range
                    && trackingTime.IsTriggered(true))
                {
                    drawTracker = true;
                }
            }

            // The beam is moved and updated only while it is on and the host is deployed;
            // activeTime advances only then.
            if (laser.Active && host.IsDeployed)
            {
                activeTime.Update(gameTime);
                if (activeTime.IsTriggered(true))
                {
                    laser.Active = false;
                }
                laser.SetRotation(rotation);
                laser.SetPosition(position);
                laser.Update(gameTime);
            }

            if (targetGameObject != null && 
                Vector2.Distance(position, targetGameObject.GetPosition()) > laser.Range)
            {
                drawTracker = false;
                rateOfFire.Reset();
            }

        }

        public override void DrawAdditive(SpriteBatch spriteBatch)
        {
            base.DrawAdditive(spriteBatch);
            if (host.IsDeployed)
            {
                if (laser.Active)
                {
                    laser.Draw(spriteBatch);
                }
                else if (!laser.Active && drawTracker)
                {
                    // The line runs along the heading to full beam range, not to the target.
                    connectionLineBrush.Draw(spriteBatch, position, target);
                }
            }
        }
 



    }
}

/*
 * Defines a power-up laser turret that locks onto the nearest enemy and fires a timed beam. While
 * the beam is off, a tracking timer runs; with an enemy within beam range, it turns on a thin blue
 * tracker line from the turret to a point a full beam length ahead. FireTowards switches the beam
 * on and hides the tracker. While the beam is on and the host is deployed, the beam is aligned to
 * the turret and shut off after 2000 ms of active time.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;

using NorvoTra.System;


namespace NorvoTra.Game
{
    class GameTurretPowerUpLaser : GameTurret
    {
        GameBeam laser = new GameBeam();
        /// <summary>
        /// Initialize raises MaxTime to 2000, so the 1000 given here does not last.
        /// </summary>
        TimePair activeTime = new TimePair(1000);
        TimePair trackingTime = new TimePair(500);
        bool drawTracker;
        LineBrush connectionLineBrush = new LineBrush(1, new Color(0, 0, 255, 100));
        /// <summary>
        /// Tracker endpoint, recomputed each Update as laser.Range ahead of the turret along its
        /// rotation.
        /// </summary>
        Vector2 target;
        

        /// <summary>
        /// The amount of time in milliseconds the laser is active.
        /// </summary>
        public TimePair ActiveTime
        {
            get { return  activeTime; }
            set { activeTime = value; }
        }

        /// <summary>
        /// The amount of time the laser will do target locking.  
        /// </summary>
        public TimePair TrackingTime
        {
            get { return trackingTime; }
            set { trackingTime = value; }
        }



        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("turret/laserturret");
            connectionLineBrush.Load(content, "Particles/line");

            this.Health = 10;
            rateOfFire.MaxTime = 2000;
            activeTime.MaxTime = 2000;
            turretTurnSpeed = 1;
           
            laser.Initialize(physicsSimulator, content, BeamType.PowerUpLaser);
            laser.Active = false;
            // The turret's range is copied from the beam so both measure the same reach.
            range = laser.Range;
        }
        /// <summary>
        /// Fires the turret towards a certain vector.
        /// </summary>
        /// <param name="target">A location to fire towards.</param>
        public override void FireTowards(Vector2 target)
        {
            //do the laser thing.
            laser.Active = true;
            drawTracker = false;
        }

        /// <summary>
        /// Sets the target of the object.
        /// </summary>
        public override void SetTarget()
        {
            targetGameObject = GameEnemyManager.Instance.FindNearestEnemy(position);
        }

        #region public overrides methods
        /// <summary>
        /// Updates the object.
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            target = position;
            target += GetVectorFromRadian(rotation) * laser.Range;

            if (!laser.Active)
            {
                // The tracking timer only counts while the beam is off, and it counts even with no
                // enemy, so after a long idle spell the tracker appears on the first frame an
                // enemy is in range.
                trackingTime.Update(gameTime);
                if ((targetGameObject != null) && (Vector2.Distance(position, targetGameObject.GetPosition()) < laser.Range) && (trackingTime.IsTriggered(true)))
                {
                    drawTracker = true;
                }
            }

            // If the host is not deployed, activeTime stops, so the beam stays active but is not
            // moved, updated or drawn.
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



            // Losing the target beyond range, or the turret going inactive, hides the tracker and
            // restarts the fire-rate timer.
            if (((targetGameObject != null) && (Vector2.Distance(position, targetGameObject.GetPosition())> laser.Range)) || !Active) 
            {
                drawTracker = false;
                rateOfFire.Reset();
            }
        }

        
        /// <summary>
        /// Draws additive objects.
        /// </summary>
        /// <param name="spriteBatch"></param>
        public override void DrawAdditive(SpriteBatch spriteBatch)
        {
            base.DrawAdditive(spriteBatch);
            if (host.IsDeployed)
            {
                if (laser.Active)
                {
                    laser.Draw(spriteBatch);
                }
                else if ((!laser.Active) && (drawTracker))
                {
                    connectionLineBrush.Draw(spriteBatch, position, target);
                }
            }
        }
        #endregion
    }
}

/*
 * Base-mounted laser turret that aims at the nearest enemy and fires a timed beam. While the beam
 * is off, a faint blue line is drawn along the barrel once trackingTime triggers with a target in
 * range. FireTowards switches the beam on. While the host is deployed, the beam follows the
 * turret's rotation and position until activeTime triggers. When the target leaves range or the
 * turret is inactive, the line is hidden and the fire timer resets.
 */
using System;

using FarseerGames.FarseerPhysics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameTurretBaseLaser : GameTurret
    {
        public TimePair ActiveTime
        {
            get { return activeTime; }
            set { activeTime = value; }
        }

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

            Health = 10;
            rateOfFire.MaxTime = 2000;
            activeTime.MaxTime = 1000;
            turretTurnSpeed = 0.5f;

            laser.Initialize(physicsSimulator, content, BeamType.BaseLaser);
            laser.Active = false;
            // The turret's range is taken from the beam, so the laser must be initialized before
            // this line.
            range = laser.Range;
        }

        public override void FireTowards(Vector2 target)
        {
            laser.Active = true;
            drawTracker = false;
        }

        public override void SetTarget()
        {
            targetGameObject = GameEnemyManager.Instance.FindNearestEnemy(position);
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // target is the end of the tracker line: the turret position moved laser.Range along
            // the turret's current facing.
            target = position;
            target += (GetVectorFromRadian(rotation) * laser.Range);
            if (!laser.Active)
            {
                trackingTime.Update(gameTime);
                if (targetGameObject != null && Vector2.Distance(position, targetGameObject.GetPosition()) < laser.Range && trackingTime.IsTriggered(true))
                {
                    drawTracker = true;
                }
            }

            // The beam counts its active time and moves only while the host is deployed. Otherwise
            // it stays active without being updated, and DrawAdditive skips it.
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

            // && binds tighter than ||, so this runs when a target is out of beam range, or
            // whenever the turret is inactive, even with no target.
            if (targetGameObject != null && Vector2.Distance(position, targetGameObject.GetPosition()) > laser.Range || !Active)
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
                    connectionLineBrush.Draw(spriteBatch, position, target);
                }
            }
        }

        #region Variables
        private GameBeam laser = new GameBeam();
        private TimePair activeTime = new TimePair(1000);
        private TimePair trackingTime = new TimePair(500);

        private bool drawTracker;

        private Vector2 target;

        private LineBrush connectionLineBrush = new LineBrush(1, new Color(0, 0, 255, 100));
        #endregion
    }
}

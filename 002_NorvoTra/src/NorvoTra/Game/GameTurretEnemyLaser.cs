/*
 * An enemy turret that always targets the player. When the base turret logic fires, the laser beam
 * stays on for its active window and then switches off. While the beam is off and the player is in
 * range, a red tracking line appears along the aim each time the tracking timer triggers. Leaving
 * range hides the line and resets the fire timer.
 */
using System;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using NorvoTra.System;

namespace NorvoTra.Game
{
    internal class GameTurretEnemyLaser : GameTurret
    {
        private GameBeam laser = new GameBeam();

        /// <summary>
        /// The 2000 set here is replaced by 1000 in Initialize.
        /// </summary>
        TimePair activeTime = new TimePair(2000);
        TimePair trackingTime = new TimePair(1000);
        bool drawTracker;

        /// <summary>
        /// Faint red tracking line, at alpha 100.
        /// </summary>
        LineBrush connectionLineBrush = new LineBrush(1, new Color(255, 0, 0, 100));
        /// <summary>
        /// Far end of the tracking line, recomputed every Update.
        /// </summary>
        Vector2 target;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            
            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("turret/laserturret");
            connectionLineBrush.Load(content, "Particles/line");
            Health = 10;
            rateOfFire.MaxTime = 2000;
            activeTime.MaxTime = 1000;
            turretTurnSpeed = 0.9f;
            laser.Initialize(physicsSimulator, content, BeamType.EnemyLaser);
            laser.Active = false;
            // The turret's range matches the beam's reach.
            range = laser.Range;
        }
        public override void FireTowards(Vector2 target)
        {
            laser.Active = true;
            // Firing hides the tracking line, and the beam takes its place.
            drawTracker = false;
        }
        public override void SetTarget()
        {
            targetGameObject = GamePlayer.Instance;
        }
        public override void Update(GameTime gameTime)
        {
            
            base.Update(gameTime);
            target = position;
            // The point laser.Range units ahead of the turret along its current rotation.
            target += GetVectorFromRadian(rotation) * laser.Range;
            if(!laser.Active)
            {
                trackingTime.Update(gameTime);
                // The tracking timer advances only while the beam is off. Because of short-circuit
                // evaluation, IsTriggered is checked only once the target is in range.
                if (targetGameObject != null && Vector2.Distance(position, targetGameObject.GetPosition()) < laser.Range && trackingTime.IsTriggered(true))
                {
                    drawTracker = true;
                }
            }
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
            
            // Leaving range hides the tracker and resets rateOfFire, so the countdown to the next
            // shot starts over.
            if (targetGameObject != null && Vector2.Distance(position, targetGameObject.GetPosition()) > laser.Range)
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
                    // Returns here so the tracking line is never drawn together with the active
                    // beam.
                    return;
                }
                if (!laser.Active && drawTracker)
                {
                    connectionLineBrush.Draw(spriteBatch, position, target);
                }
            }
            
        }
    }
}

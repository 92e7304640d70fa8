/*
 * A turret whose beam reaches for the nearest harvestable gum drop around its host. SetTarget
 * keeps a target only when it is closer than the beam's range, and FireTowards switches the beam
 * on. Update keeps the beam at the turret's position and rotation until the active timer triggers
 * and switches it off. The beam updates and draws only while it is on and the host is deployed.
 */
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Controllers;
using FarseerGames.FarseerPhysics.Dynamics.Joints;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using System;
using Microsoft.Xna.Framework.Input.Touch;
using NorvoTra.System;

namespace NorvoTra.Game
{
    internal class GameTurretCollectorDebrisBeam : GameTurret
    {
        private GameBeam laser = new GameBeam();
        private TimePair activeTime = new TimePair(500);

        private float maxDistance = 120;
        /// <summary>
        /// Compared against maxDistance only after a target is found, and SetTarget overwrites it
        /// each time.
        /// </summary>
        private float actualDistance = 121;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;

            //Load Models Content
            box = content.Load<Texture2D>("turret/turret");

            base.Health = 10;

            rateOfFire.MaxTime = 1;
            // Replaces the 500 from the field initializer as the length of one beam burst.
            activeTime.MaxTime = 200;
            range = 500;

            //create beam
            laser.Initialize(physicsSimulator,content, BeamType.EnemyDebrisCollector);
            // The beam is initialized before its Range is read below; that value replaces the
            // field's 120 as the targeting limit.
            laser.Active = true;

            //range of laser
            maxDistance = laser.Range;
        }

        public override void SetHost(GameObject host, Vector2 offset)
        {
            base.SetHost(host, offset);

            // Runs after base.SetHost so the beam gets the host that the base class stored.
            laser.Host = base.Host;
        }

        public override void FireTowards(Vector2 target)
        {
            laser.Active = true;
        }

        public override void SetTarget()
        {
            targetGameObject = GameGumDropManager.Instance.FindNearestHarvestableGumDrop(host.GetPosition());

            //check the distance of the target away from the host
            if (targetGameObject != null)
            {
                // Distance is measured from the host to the target, not from the turret. A gum
                // drop at exactly maxDistance is dropped too: with maxDistance 120, a drop 120
                // units away leaves no target.
                actualDistance = Vector2.Distance(targetGameObject.GetPosition(), host.GetPosition());

                //if distance of target is greater than max distance, set target to null
                if (actualDistance >= maxDistance)
                {
                    targetGameObject = null;
                }
            }

            
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (laser.Active && 
                host.IsDeployed)
            {
                //timer for the active length of beam
                activeTime.Update(gameTime);
                // Each firing keeps the beam on for one activeTime period. When the timer
                // triggers, the beam switches off until FireTowards turns it on again.
                if (activeTime.IsTriggered(true))
                {
                    laser.Active = false;
                }

                //setup of the laser beam
                laser.SetRotation(rotation);
                // Set every frame before laser.Update so the beam follows the turret as it turns
                // and as the host moves.
                laser.SetPosition(position);

                laser.Update(gameTime);
            }
        }

        public override void DrawAdditive(SpriteBatch spriteBatch)
        {
            base.DrawAdditive(spriteBatch);
            if (laser.Active && host.IsDeployed)
            {
                laser.Draw(spriteBatch);
            }
        }
    }
}

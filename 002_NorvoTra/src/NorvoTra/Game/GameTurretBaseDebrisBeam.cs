/*
 * A base-mounted turret with a debris collector beam. Each targeting pass picks whichever is
 * nearer to the turret: the nearest enemy or the nearest harvestable gum drop. Firing switches the
 * beam on, and while the host is deployed the beam follows the turret's position and rotation
 * until its short active window runs out. The turret's facing copies the base's rotation and
 * ignores the target.
 */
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
    internal class GameTurretBaseDebrisBeam : GameTurret
    {
        GameBeam laser = new GameBeam();
        private GameObject tempTargetObject;

        /// <summary>
        /// The 500 set here is replaced by 200 in Initialize.
        /// </summary>
        TimePair activeTime = new TimePair(500);

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("turret/basedebristurret");
            Health = 10;
            // A fire interval of 1, far shorter than the beam's 200 active window.
            rateOfFire.MaxTime = 1;
            activeTime.MaxTime = 200;
            laser.Initialize(physicsSimulator, content, BeamType.BaseDebrisCollector);
            // The beam starts switched on.
            laser.Active = true;
            range = 175.0f;
        }
        public override void PointTowards(Vector2 target)
        {
            rotation = GameBase.Instance.GetRotation();
        }
        public override void FireTowards(Vector2 target)
        {
            laser.Active = true;
        }
        public override void SetTarget()
        {
            // Both searches run from the host's position, but the comparison below measures from
            // the turret's own position.
            tempTargetObject = GameEnemyManager.Instance.FindNearestEnemy(host.GetPosition());
            targetGameObject = GameGumDropManager.Instance.FindNearestHarvestableGumDrop(host.GetPosition());

            // An enemy wins only when it exists and is closer. Example: enemy 80 away and gum drop
            // 120 away gives the enemy; no enemy keeps the gum drop, which may be null.
            if (tempTargetObject != null && (targetGameObject == null || Vector2.Distance(tempTargetObject.GetPosition(), position) < Vector2.Distance(targetGameObject.GetPosition(), position)))
            {
                targetGameObject = tempTargetObject;
            }
        }
        public override void Update(GameTime gameTime)
        {
            
            base.Update(gameTime);
            // The active timer advances only while the beam is on and the host is deployed.
            if (laser.Active && host.IsDeployed)
            {
                activeTime.Update(gameTime);
                if (activeTime.IsTriggered(true))
                {
                    // The beam switches off when its window elapses but is still positioned and
                    // updated in this frame.
                    laser.Active = false;
                }
                laser.SetRotation(rotation);
                laser.SetPosition(position);
                laser.Update(gameTime);
            }
            
        }
        public override void DrawAdditive(SpriteBatch spriteBatch)
        {
            base.DrawAdditive(spriteBatch);
            // Drawn in the additive pass under the same condition that Update uses.
            if (laser.Active && host.IsDeployed)
            {
                laser.Draw(spriteBatch);
            }
        }
    }
}

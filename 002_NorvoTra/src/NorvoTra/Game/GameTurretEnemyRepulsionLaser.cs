/*
 * A turret that does not aim. It starts at a random angle and spins in a randomly chosen
 * direction, turning a little on each fire event, while its repulsion beam follows its rotation.
 * The beam is on whenever the turret is Active and its host is deployed, and Destroy switches it
 * off.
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
    internal class GameTurretEnemyRepulsionLaser : GameTurret
    {
        private GameBeam laser = new GameBeam();
        private SpinDirection direction;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator,content);

            //Load Models Content
            box = content.Load<Texture2D>("turret/laserturret");
            base.Health = 10;
            rateOfFire.MaxTime = 10;

            laser.Initialize(physicsSimulator, content, BeamType.EnemyRepulsionLaser);
            laser.Active = false;

            // Next(0, 2) excludes the upper bound, so it returns 0 or 1 and one of the two cases
            // always sets direction. The starting rotation drawn below lies between 0 and 1.
            switch (RandomManager.Instance.Random.Next(0,2))
            {
                case 0: //left
                    direction = SpinDirection.Left;
                    break;

                case 1: //right
                    direction = SpinDirection.Right;
                    break;
            }

            //make random rotation
            rotation = (float)RandomManager.Instance.Random.NextDouble();
        }

        /// <summary>
        /// Left empty so the turret ignores targets and keeps the heading set by FireEvent.
        /// </summary>
        public override void TurnTo(Vector2 target, float turnSpeed, int error)
        {
            
        }

        public override void FireEvent()
        {
            if (direction == SpinDirection.Left)
            {
                // Each fire event turns the turret by 0.01, so the spin speed follows how often
                // rateOfFire (set to 10 above) lets it fire.
                rotation -= 0.01f;
                
            }
            else if (direction == SpinDirection.Right)
            {
                rotation += 0.01f;
                
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (Active && host.IsDeployed)
            {
                // Switched on every frame rather than once, so the beam comes back as soon as the
                // turret is Active and the host is deployed again.
                laser.Active = true;

                //setup of the laser beam
                laser.SetRotation(rotation);
                laser.SetPosition(position);

                laser.Update(gameTime);
            }
        }

        public override void Destroy()
        {
            base.Destroy();
            // Switched off after the base teardown; Update turns it back on only while the turret
            // is Active.
            laser.Active = false;
        }

        public override void DrawAdditive(SpriteBatch spriteBatch)
        {
            base.DrawAdditive(spriteBatch);
            if (host.IsDeployed && Active)
            {
                laser.Draw(spriteBatch);
            }
        }
    }
}

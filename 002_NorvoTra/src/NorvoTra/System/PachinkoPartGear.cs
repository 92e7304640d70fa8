/*
 * Defines a pachinko gear part that spins in place at a fixed rate. Initialize makes the inherited
 * body dynamic and heavy, adds rotational drag, and pins it to its position with a fixed revolute
 * joint, so it can only rotate. Each Update, after the base update, it sets the angular velocity
 * to 0.4 or −0.4 depending on Clockwise.
 */
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace NorvoTra.System
{
    class PachinkoPartGear : PachinkoPart
    {
        /// <summary>
        /// Selects the sign of the spin that Update applies; positive when set.
        /// </summary>
        bool clockwise;

        #region Properties
        
        public bool Clockwise
        {
            get { return clockwise; }
            set { clockwise = value; }
        }
        #endregion
        
        #region Initialize

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content, Vector2 position, string path)
        {
            base.Initialize(physicsSimulator, content, position, path);

            // The body must be dynamic for the joint and angular velocity to turn it. The large
            // mass makes it hard for other bodies to push it off its spin.
            body.IsStatic = false;
            body.Mass = 2000f;
            body.RotationalDragCoefficient = 20f;

            // The fixed revolute joint pins the body at its starting position, so the gear rotates
            // without moving.
            JointFactory.Instance.CreateFixedRevoluteJoint(physicsSimulator, body, position);
        }

        #endregion

        #region Update

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (clockwise)
            {
                // Set after base.Update on every frame, so this value overrides any spin the
                // physics step gave the gear and keeps the rate constant.
                body.AngularVelocity = 0.4f;
            }
            else
            {
                body.AngularVelocity = -0.4f;
            }
        }

        #endregion
    }
}

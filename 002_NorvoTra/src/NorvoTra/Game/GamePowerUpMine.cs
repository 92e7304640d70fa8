/*
 * A power-up that lays mines. Each time its tick timer triggers, it adds a mine projectile at its
 * own position and spends 10 of objectValue. Initialize loads a teal texture, builds the body and
 * geometry, and sets a tick period of 2000.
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


namespace NorvoTra.Game
{
    internal class GamePowerUpMine : GamePowerUp
    {
        /// <summary>
        /// Power Up affects gametile every tic from update
        /// </summary>
        public override void PowerUpOverTime()
        {
            if (powerUpTicks.IsTriggered(true))
            {
                //create mines
                GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileMine), body.Position, Vector2.Zero);
                // Ten times the cost of an Attack power-up shot, so the same objectValue buys a
                // tenth as many mines.
                objectValue -= 10;
            }
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            box = content.Load<Texture2D>("level/powerUpTeal");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 0.5f);

            powerUpMessage = "Mine Trap";
            Health = 100;

            //set drag values
            body.RotationalDragCoefficient = 1;
            geom.CollisionResponseEnabled = true;

            //attach reference to itself
            geom.Tag = this;

            // Set last, after the body is built; ticks come ten times slower than the Attack
            // power-up's 200.
            powerUpTicks.MaxTime = 2000;
        }
    }
}

/*
 * A turret variant that turns by 0.2 every update and pulses the alpha of its red tint, moving it
 * by one on each fire event between 255 and 50.
 */
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameTurretLights : GameTurret
    {
        Color color = Color.Red;
        float rotationSpeed = 0.2f;
        byte alpha;
        bool down;

        public override void Initialize(FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator, Microsoft.Xna.Framework.Content.ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("turret/turretlight");
            rateOfFire.MaxTime = 200;
            Health = 10;
            range = 1000;
            alpha = 255;
            down = true;
        }

        /// <summary>
        /// Alpha falls from 255 to 50 and climbs back, 205 steps each way, so one full pulse takes
        /// 410 fire events.
        /// </summary>
        public override void FireEvent()
        {
            if (!down)
            {
                alpha++;
            }
            else
            {
                alpha--;
            }

            if (alpha == 255)
            {
                down = true;
            }
            else if (alpha == 50)
            {
                down = false;
            }
            


        }


        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            rotation = rotation + rotationSpeed;

            // Rebuilt each update so the pulsed alpha reaches the tint used for drawing.
            turretColor = new Color(color.R, color.G, color.B, alpha);
        }

      
    }
}

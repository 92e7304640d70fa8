/*
 * Gives the player a speed boost while the power-up runs. Each PowerUpOverTime call pushes the
 * player along its current heading. Every time powerUpTicks triggers, it adds a blue ring effect
 * and lowers objectValue by one, starting from 200.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;

using NorvoTra.System;

namespace NorvoTra.Game
{
    class GamePowerUpFast : GamePowerUp
    {
        public override void PowerUpOverTime()
        {
            speed = GamePlayer.Instance.Body.LinearVelocity;

            // A stationary player has no heading to normalize, so no push is applied until the
            // player moves.
            if (speed.X != 0 || speed.Y != 0)
            {
                speed.Normalize();
                // The push is a fixed force of 1000 in the direction of motion, whatever the
                // current speed.
                GamePlayer.Instance.ApplyForce(speed * 1000);
            }

            if (powerUpTicks.IsTriggered(true))
            {
                ParticleManager.Instance.AddParticleExplosion(GamePlayer.Instance.GetPosition(), ExplosionType.Ring, 300, Color.Blue, false);
                objectValue--;
            }
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("level/powerUpPink");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 0.5f);
            powerUpMessage = "Faster";
            Health = 100;
            objectValue = 200;
            body.RotationalDragCoefficient = 1;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            powerUpTicks.MaxTime = 100;
        }

        private Vector2 speed;
    }
}

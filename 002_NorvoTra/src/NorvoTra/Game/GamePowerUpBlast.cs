/*
 * Adds a power-up that fires bursts of ten player shotgun projectiles in random directions from
 * its body each time its tick timer fires, lowering objectValue by one per burst; Initialize must
 * run first to create the body, geom and timer period.
 */
namespace NorvoTra.Game
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text;
    using FarseerGames.FarseerPhysics;
    using FarseerGames.FarseerPhysics.Dynamics;
    using FarseerGames.FarseerPhysics.Factories;
    using FarseerGames.FarseerPhysics.Collisions;
    using FarseerGames.FarseerPhysics.Mathematics;
    using NorvoTra.System;

    class GamePowerUpBlast : GamePowerUp
    {

        #region Fields
        
        private float shotRotation;
        private Vector2 target;

        #endregion

        #region Methods

        public override void PowerUpOverTime()
        {
            // Only a firing of powerUpTicks lets a burst through, so each firing gives ten shots
            // and a single decrement.
            if (powerUpTicks.IsTriggered(true))
            {
                for (int i = 0; i < 10; i++)
                {
                    // Headings accumulate: each shot adds a random 0 to 359 degrees to the last,
                    // e.g. 30 then 30+200=230, and the angle is never wrapped and carries into the
                    // next burst.
                    shotRotation += MathHelper.ToRadians(RandomManager.Instance.Random.Next(0, 360));
                    target = body.Position + GetVectorFromRadian(shotRotation) * 100f;
                    GameProjectileManager.Instance.AddProjectile(typeof(GameProjectilePlayerShotgun), body.Position, target);
                }
                objectValue--;
            }
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("level/powerUpBeam");
            // The texture is assigned first and the body and geom settings below come only after
            // this call.
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 0.5f);
            powerUpMessage = "Blast";
            Health = 100;
            // Sets the period between bursts for powerUpTicks.
            powerUpTicks.MaxTime = 1000;
            body.RotationalDragCoefficient = 1f;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
        }

        #endregion

    }
}

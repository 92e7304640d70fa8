/*
 * Beam power-up: a physics pickup that carries its own laser turret, which may fire only while the
 * pickup is linked. Initialize loads the pickup body and adds the turret attached to this object.
 * PowerUpOverTime turns firing on and drains objectValue by 3 on each powerUpTicks trigger. Update
 * turns firing off again on every frame while the pickup is not linked.
 */
using NorvoTra.System;
using NorvoTra.Game;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.Game
{
    class GamePowerUpLaser:GamePowerUp
    {
        GameTurretPowerUpLaser turret;
        
        public override void PowerUpOverTime()
        {
            turret.CanFire = true;

            if (powerUpTicks.IsTriggered())
            {
                objectValue -= 3;
            }
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {

            base.Initialize(physicsSimulator, content);

            box = content.Load<Texture2D>("level/powerUpBeam");

            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, .5f);

            powerUpMessage = "Beam";

            Health = 100;
            body.RotationalDragCoefficient = 1f;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;

            turret = (GameTurretPowerUpLaser)GameTurretManager.Instance.AddTurret(typeof(GameTurretPowerUpLaser), this, Vector2.Zero);
            turret.ActiveTime.MaxTime = 2000;
            turret.TrackingTime.MaxTime = 500;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Runs after base.Update, so an unlinked pickup always ends the frame with its turret
            // unable to fire.
            if (!isLinked)
            {
                turret.CanFire = false;
            }
        }
    }
}

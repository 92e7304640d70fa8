/*
 * A light, very bouncy power-up with near-unlimited health that shows its speed through three
 * particle emitters, each covering one speed band. Initialize loads its texture and builds a
 * 0.15-mass polygon body. Update checks the speed bands every frame and sets linear drag by
 * whether the power-up is linked. Connecting it to the player stiffens the spring of the link.
 */
using System;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GamePowerUpSmash : GamePowerUp
    {
        ParticleEmitterExplosion smokeParticleEmitter;
        ParticleEmitterExplosion sparkleParticleEmitter;
        ParticleEmitterExplosion superParticleEmitter;
        public override void ConnectToPlayer()
        {
            // After the base connects, the link's connection is cast to Spring and given stiffness
            // 7 and damping 2; the casts throw InvalidCastException unless it is a Spring.
            base.ConnectToPlayer();

            ((FarseerGames.FarseerPhysics.Dynamics.Springs.Spring)link.Connection).SpringConstant = 7.0f;
            ((FarseerGames.FarseerPhysics.Dynamics.Springs.Spring)link.Connection).DampingConstant = 2.0f;
         }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            box = content.Load<Texture2D>("player/smash");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator,0.15f);
            powerUpMessage = "S.M.A.S.H";
            Health = 1000000;
            body.RotationalDragCoefficient = 0.7f;
            // This drag is replaced on the first Update, which sets 0 while linked and 0.1
            // otherwise.
            body.LinearDragCoefficient = 0.05f; 


            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            // A restitution of 0.95 keeps most of the speed through each bounce.
            geom.RestitutionCoefficient = 0.95f;

            // Each emitter follows this object with no offset and starts off; Update switches them
            // by speed.
            smokeParticleEmitter = (ParticleEmitterExplosion)ParticleManager.Instance.AddParticleEmitter(typeof(ParticleEmitterExplosion));
            smokeParticleEmitter.Setup(this, Vector2.Zero, 80, ExplosionType.Sphere, 500, false, Color.CornflowerBlue);
            smokeParticleEmitter.IsSpewing = false;

            sparkleParticleEmitter = (ParticleEmitterExplosion)ParticleManager.Instance.AddParticleEmitter(typeof(ParticleEmitterExplosion));
            sparkleParticleEmitter.Setup(this, Vector2.Zero, 60, ExplosionType.Crescent, 500, true);
            sparkleParticleEmitter.IsSpewing = false;

            superParticleEmitter = (ParticleEmitterExplosion)ParticleManager.Instance.AddParticleEmitter(typeof(ParticleEmitterExplosion));
            superParticleEmitter.Setup(this, Vector2.Zero, 80, ExplosionType.Ring, 1000, true);
            superParticleEmitter.IsSpewing = false;
			
			powerUpTicks.MaxTime = 1000;

        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Smoke runs when either axis speed is above 400 and both are below 800.
            if (Math.Abs(body.LinearVelocity.X) > 400 || Math.Abs(body.LinearVelocity.Y) > 400)
            {
                if (Math.Abs(body.LinearVelocity.X) < 800 && Math.Abs(body.LinearVelocity.Y) < 800)
                {
                    smokeParticleEmitter.IsSpewing = true;
                }
                else
                {
                    smokeParticleEmitter.IsSpewing = false; ;
                }

            }
            else
            {
                smokeParticleEmitter.IsSpewing = false;
            }

            // Sparkles cover the next band, above 800 and below 1300, so at most one emitter runs
            // at a time. At exactly 800 on an axis, as with velocity (800, 0), smoke and sparkles
            // are both off.
            if (Math.Abs(body.LinearVelocity.X) > 800 || Math.Abs(body.LinearVelocity.Y) > 800)
            {
                if (Math.Abs(body.LinearVelocity.X) < 1300 && Math.Abs(body.LinearVelocity.Y) < 1300)
                {
                    sparkleParticleEmitter.IsSpewing = true;
                }
                else
                {
                    sparkleParticleEmitter.IsSpewing = false; ;
                }

            }
            else
            {
                sparkleParticleEmitter.IsSpewing = false;
            }

            // The ring emitter runs whenever either axis speed is above 1300.
            if (Math.Abs(body.LinearVelocity.X) > 1300 || Math.Abs(body.LinearVelocity.Y) > 1300)
            {
                superParticleEmitter.IsSpewing = true;
            }
            else
            {
                superParticleEmitter.IsSpewing = false;
            }

            if (isLinked)
            {
                body.LinearDragCoefficient = 0f;
            }
            else
            {
                body.LinearDragCoefficient = 0.1f;
            }

         }
        public override void Draw(SpriteBatch spriteBatch)
        {
             base.Draw(spriteBatch);
        }
    }

}

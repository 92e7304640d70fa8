/*
 * Defines an enemy projectile that leaves at 45 degrees to one side of its target line, then
 * straightens out. FireTowards stores the target, adds a 45° or 315° offset to the bearing toward
 * it, and starts the turn timer. When that timer fires, Update removes the offset once and
 * switches the timer off. The missile then travels parallel to the original line to the target.
 * Initialize loads the missile body, attaches a red particle emitter and sets damage and speed.
 */
using System;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameProjectileEnemyCarveShot : GameProjectileObjectEnemy
    {
        /// <summary>
        /// The delay before the shot bends back; this TimePair is built with 500.
        /// </summary>
        private TimePair turnTimer = new TimePair(500);
        private float turnRadian;
        /// <summary>
        /// The current heading in radians. The offset is added at launch and subtracted after the
        /// turn.
        /// </summary>
        private float rotationradians;
        private Vector2 target;
        CarveDirection direction;

        public void setDirection(CarveDirection direction, int timeOffset)
        {
            turnTimer.MaxTime = 500;
            // Next(0, 2) returns 0 or 1, which picks one of the two carve directions at random for
            // the offset computed below.
            direction = (CarveDirection)RandomManager.Instance.Random.Next(0, 2);
            if (direction == CarveDirection.Left)
            {
                turnRadian = MathHelper.ToRadians(315);

            }
            else if (direction == CarveDirection.Right)
            {
                turnRadian = MathHelper.ToRadians(45);
            }
            // This uses the stored target field, which is set by FireTowards.
            rotationradians = (float)GetRadianBetween2Vectors(body.Position, target);
            rotationradians += turnRadian;
            body.Rotation = rotationradians;
            body.LinearVelocity = GetVectorFromRadian(rotationradians) * speed;
        }
        public override void Explode()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Missile, 600, new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150), true);
            Destroy();
        }
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
          
            // Base initialization runs before the missile body and geometry are loaded. The
            // emitter is attached afterwards, so it follows a body that already exists.
            base.Initialize(physicsSimulator, content);
            LoadBodyGeomAndContent("Projectiles/missile", physicsSimulator, content);
        
            ParticleEmitterExplosion emitter = (ParticleEmitterExplosion)ParticleManager.Instance.AddParticleEmitter(typeof(ParticleEmitterExplosion));
            emitter.Setup(this, Vector2.Zero, 100, ExplosionType.X, 500, true, Color.Red);

            damage = 5;
            speed = 200;

        }

        /// <summary>
        /// The bearing is measured from the projectile's position at launch. For example, a target
        /// at bearing θ with Right gives a heading of θ + 45°; Left adds 315°, which equals θ −
        /// 45°.
        /// </summary>
        public override void FireTowards(Vector2 target)
        {
            this.target = target;

            if (direction == CarveDirection.Left)
            {

                turnRadian = MathHelper.ToRadians(315);

            }
            else if (direction == CarveDirection.Right)
            {
                turnRadian = MathHelper.ToRadians(45);
            }
            rotationradians = (float)GetRadianBetween2Vectors(body.Position, target);
            rotationradians += turnRadian;
            body.Rotation = rotationradians;
            body.LinearVelocity = GetVectorFromRadian(rotationradians) * speed;

            // Activating and resetting the timer starts the delay for the single bend in Update.
            turnTimer.Active = true;
            turnTimer.Reset();
        }
        public override void Update(GameTime gameTime)
        {
            turnTimer.Update(gameTime);
            if (turnTimer.IsTriggered(true))
            {
                // Deactivating the timer first means the offset is removed only once per shot.
                turnTimer.Active = false;

                // Subtracting the offset restores the launch bearing instead of aiming again at
                // the target. The shot ends up on a line parallel to the original one, and at the
                // same speed.
                rotationradians -= turnRadian;
                body.Rotation = rotationradians;
                body.LinearVelocity = GetVectorFromRadian(rotationradians) * speed;
            }
        }
    }


}

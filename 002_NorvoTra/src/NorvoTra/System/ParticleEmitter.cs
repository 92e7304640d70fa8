/*
 * Base class for particle emitters that follow a host object. Update keeps the emitter's world
 * position at a fixed offset from the host, turned with the host's rotation, and switches the
 * emitter off once the host is missing or inactive. ParticleEmitterExplosion calls this Update
 * first and then spawns particles from the resulting position, using the interval and lifetime
 * counters kept here.
 */
using System;
using Microsoft.Xna.Framework;
using NorvoTra.Game;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.System
{
    class ParticleEmitter
    {
        /// <summary>
        /// spewInterval defaults to 250; currentSpewInterval and currentLifeTime are running
        /// counters that a subclass adds frame time to.
        /// </summary>
        protected int spewInterval = 250, currentSpewInterval, currentLifeTime;
        protected GameObject host;
        protected Vector2 emitterOffSet;
        protected Vector2 position = Vector2.Zero;
        protected bool isSpewing = true;
        protected Color textureColor = Color.White;
        protected ParticleManager particleManager = ParticleManager.Instance;
        /// <summary>
        /// Starts inactive until a subclass setup or the Active setter turns it on.
        /// </summary>
        protected bool active = false;


        public bool Active
        {
            get
            {
                return active;
            }
            set
            {
                active = value;
            }
        }

        public Color Color
        {
            get { return textureColor; }
            set { textureColor = value; }
        }

        public GameObject Host
        {
            set
            {
                host = value;
            }

            get
            {
                return host;
            }
        }

        public Vector2 EmitterOffSet
        {
            set
            {
                emitterOffSet = value;
            }

            get
            {
                return emitterOffSet;
            }
        }

        public bool IsSpewing
        {
            set
            {
                isSpewing = value;
            }

            get
            {
                return isSpewing;
            }
        }

        public Vector2 Position
        {
            set
            {
                position = value;
            }

            get
            {
                return position;
            }
        }

        public int CurrentLifeTime
        {
            get
            {
                return currentLifeTime;
            }
            set
            {
                currentLifeTime = value;
            }
        }

        public int SpewInterval
        {
            get
            {
                return spewInterval;
            }
            set
            {
                spewInterval = value;
            }
        }
        /// <summary>
        /// Standard 2D rotation of vec by radian; (10,0) rotated by π/2 becomes about (0,10).
        /// </summary>
        public Vector2 RotateVectorByRadian(Vector2 vec, float radian)
        {
            return new Vector2()
            {
                X = vec.X * (float)Math.Cos(radian) - vec.Y * (float)Math.Sin(radian),
                Y = vec.X * (float)Math.Sin(radian) + vec.Y * (float)Math.Cos(radian),
            };
        }

        public virtual void Update(GameTime gameTime)
        {
            // Once the host is missing or inactive the emitter turns itself off, and nothing in
            // this class turns it back on.
            if (host == null || !host.Active)
            {
                Active = false;
            }
            else
            {
                // Rotation keeps the length, and the result is normalized and rescaled to the
                // original offset length; with offset (10,0) and host rotation π/2 the emitter
                // sits at host plus (0,10). A zero offset skips normalizing and places the emitter
                // on the host.
                float distance = Vector2.Distance(Vector2.Zero, emitterOffSet);
                Vector2 vec = RotateVectorByRadian(emitterOffSet, host.GetRotation());

                if (vec.X != 0 || vec.Y != 0)
                {
                    vec.Normalize();
                }
                position = host.GetPosition() + (vec * distance);
            }
        }
    }
}

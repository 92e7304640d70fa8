/*
 * Provides the base type for particles. It holds a millisecond age, alpha, an active flag, a
 * colour and a lifetime, and offers empty virtual lifecycle methods for subclasses to override.
 */
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.System
{
    class Particle
    {
        /// <summary>
        /// This is the age in milliseconds; subclasses compare it with maxLifeTime (500 by default)
        /// to fade out and finish.
        /// </summary>
        protected int currentTime = 0;
        protected byte alphaValue = 255;
        /// <summary>
        /// Subclasses set this to false when their lifetime ends.
        /// </summary>
        protected bool active = true;
        protected int maxLifeTime = 500;

        protected Color textureColor = Color.White;

        public virtual Color Color
        {
            get { return textureColor; }
            set { textureColor = value; }
        }

        public int MaxLifeTime
        {
            get { return maxLifeTime; }
            set { maxLifeTime = value; }
        }

        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        public virtual void Initialize(PhysicsSimulator physicsSimulator, ContentManager content) { }
        
        public virtual void Update(GameTime gameTime) { }
        
        public virtual void Draw(SpriteBatch spriteBatch) { }
        
        public virtual void Destroy() { }
    }
}

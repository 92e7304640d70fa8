/*
 * Base for static level features that carry a Farseer body, draw a tinted sprite and push other
 * game objects around. Position, velocity, force and rotation calls are passed straight to the
 * body. Draw uses the position, random tint and random rotation stored by the four-argument
 * Initialize. ApplyForceToObject is the shared helper subclasses call from their collision
 * handlers. Neither Initialize overload shown here creates body or geom; the subclasses create
 * them in their own Initialize.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;

namespace NorvoTra.Game
{
    /// <summary>
    /// Manages the Celestial Body
    /// </summary>
    public class GameCelestialBody : GameObject
    {
        /// <summary>
        /// Scale passed to each sprite draw, both here and in the gravity subclass.
        /// </summary>
        protected float scale = 1.0f;

        protected Geom geom;
        /// <summary>
        /// Shared with subclasses, which advance and check it in their own Update; the base Update
        /// never touches it.
        /// </summary>
        protected TimePair updateTick = new TimePair(10);
        private Color color;
        private Vector2 position;

        private float baseRotation;

        public override void CollisionGroup(int collisionGroup)
        {
            geom.CollisionGroup = collisionGroup;
        }

        public override void SetPosition(Vector2 position)
        {
            body.Position = position;
        }

        public override void SetLinearVelocity(Vector2 velocity)
        {
            body.LinearVelocity = velocity;
        }

        public override Vector2 GetPosition()
        {
            return body.Position;
        }

        public override void ApplyForce(Vector2 force)
        {
            body.ApplyForce(force);
        }

        public override bool Active
        {
            get
            {
                return base.Active;
            }
            set
            {
                base.Active = value;
            }
        }

        public override int Health
        {
            get { return base.Health; }
            set { base.Health = value; }
        }

        public override int ObjectValue
        {
            get { return base.ObjectValue; }
            set { base.ObjectValue = value; }
        }

        /// <summary>
        /// The base body reacts to no contact and reports false for every collision.
        /// </summary>
        public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            return false;
        }

        public override void Destroy()
        {
        }

        /// <summary>
        /// Gets the rotation of the game object
        /// </summary>
        /// <returns></returns>
        public override float GetRotation()
        {
            return Body.Rotation;
        }

        public override void Initialize(FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator, ContentManager content)
        {
        }

        /// <summary>
        /// Loads the image path and sets an initial position
        /// </summary>
        /// <param name="physicsSimulator"></param>
        /// <param name="content"></param>
        /// <param name="texturePath"></param>
        /// <param name="position"></param>
        public virtual void Initialize(FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator, ContentManager content, String texturePath, Vector2 position)
        {
            //textures set
            box = content.Load<Texture2D>(texturePath);
            // Only this class's Draw reads this field; subclasses draw at body.Position instead.
            this.position = position;
            Random rand = RandomManager.Instance.Random;
            // Random.Next excludes its upper bound, so each channel falls in 50..255 and the tint
            // is never darker than 50 on any channel.
            color = new Color(rand.Next(50, 256), rand.Next(50, 256), rand.Next(50, 256));
            // NextDouble gives a value in [0, 1), used directly as radians, so the sprite starts
            // turned by less than about 57 degrees.
            baseRotation = (float)rand.NextDouble();
            
        }

        /// <summary>
        /// The force is built in four steps: take the direction from this body to the object,
        /// normalise it, rotate it by the given angle, then negate and scale it. The result pulls
        /// the object back toward this body, offset by the angle. Its length equals force whatever
        /// the distance. For example, an object straight to the right gives dir (1,0); after a 15
        /// degree turn and times -500, it gets a push of length 500 aimed 15 degrees off the line
        /// to this body.
        /// </summary>
        protected void ApplyForceToObject(GameObject gameObject, float force, float rotateByDegrees)
        {
            //randomly throw stuff around
            Vector2 dir = gameObject.GetPosition() - body.Position;
            // Normalising a zero-length vector in XNA yields NaN components, so an object exactly
            // at the centre keeps a zero direction.
            if (dir.X != 0 || dir.Y != 0)
            {
                dir.Normalize();
            }

            dir = RotateVectorByRadian(dir, MathHelper.ToRadians(rotateByDegrees));
            dir = dir * -force;

            gameObject.ApplyForce(dir);
        }

        public override void Update(GameTime gameTime)
        {
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The origin is the texture centre, so position marks the middle of the sprite; the
            // halves use integer division.
            spriteBatch.Draw(box, position, null,
                color, baseRotation, new Vector2(box.Width / 2, box.Height / 2),
                scale, SpriteEffects.None, 0f);
        }
    }
}

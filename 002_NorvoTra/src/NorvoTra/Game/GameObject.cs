/*
 * Provides the abstract base for game entities, with shared fields for activity, health, score
 * value, damage, deployment, the physics body and the sprite, a set of abstract lifecycle and
 * physics hooks each subclass must supply, and small angle helpers. The helpers turn positions
 * into headings and headings into unit vectors, which subclasses combine to aim, thrust and
 * scatter shots.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
 

namespace NorvoTra.Game
{
    public abstract class GameObject
    {
        /// <summary>
        /// Entities start active with 100 health and a value of 5 unless a subclass overwrites
        /// these.
        /// </summary>
        protected bool active = true;
        protected int health = 100;
        protected int objectValue = 5;
        protected int damage;
        protected bool isDeployed;
        protected Body body;
        protected Texture2D box;
        protected CollisionEventHandler collisionHandler;


        public abstract bool Collide(Geom geometry1, Geom geometry2, ContactList contactList);
        public abstract void Initialize(PhysicsSimulator physicsSimulator, ContentManager content);
        public abstract void Draw(SpriteBatch spriteBatch);
        public abstract void SetPosition(Vector2 position);
        public abstract void SetLinearVelocity(Vector2 velocity);
        public abstract void Destroy();
        public abstract void CollisionGroup(int collisionGroup);
        public abstract void ApplyForce(Vector2 force);
        public abstract Vector2 GetPosition();
        public abstract void Update(GameTime gameTime);
        public abstract float GetRotation();

        public Texture2D Box
        {
            get { return box; }
        }

        public Body Body
        {
            get { return body; }
            set { body = value; }
        }

        public bool IsDeployed
        {
            get { return isDeployed; }
            set { isDeployed = value; }
        }

        public virtual int ObjectValue
        {
            get { return objectValue; }
            set { objectValue = value; }
        }

        public int Damage
        {
            get { return damage; }
            set { damage = value; }
        }

        public double GetRadianBetween2Vectors(Vector2 v1, Vector2 v2)
        {
            // Atan2 gives the heading from v1 to v2 in radians, between -π and π; v1 (0,0) and v2
            // (0,1) give π/2, and equal points give 0.
            return Math.Atan2(v2.Y - v1.Y, v2.X - v1.X);
        }

        public float GetRadianFromVector(Vector2 vector)
        {
            return (float)Math.Atan2(vector.Y, vector.X);
        }

        public Vector2 GetVectorFromRadian(float radian)
        {
            // Always returns a unit vector, and GetRadianFromVector of the result gives back the
            // angle wrapped into -π to π.
            return new Vector2((float)Math.Cos(radian), (float)Math.Sin(radian));
        }

        public Vector2 RotateVectorByRadian(Vector2 vec, float radian)
        {
            // Applies the 2D rotation matrix, which keeps the length; rotating (1,0) by π/2 gives
            // about (0,1).
            return new Vector2
            {
                X = (vec.X * (float)Math.Cos(radian) - vec.Y * (float)Math.Sin(radian)),
                Y = (vec.X * (float)Math.Sin(radian) + vec.Y * (float)Math.Cos(radian))
            };
        }

        public virtual bool Active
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

        public virtual int Health
        {
            get
            {
                return health;
            }
            set
            {
                // Stores any value as given, with no clamping, so health can go below zero.
                health = value;
            }
        }
    }
}

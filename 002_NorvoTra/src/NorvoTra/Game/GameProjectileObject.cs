/*
 * Shared physics projectile: it owns a circular body and geometry, an optional link and a draw
 * tint. A subclass calls Initialize, which prepares the link, and then LoadBodyGeomAndContent.
 * That method creates the body and geometry once and on later calls only re-enables them, so an
 * instance can be reused. FireTowards sets the heading and velocity, the physics simulator moves
 * the body, Collide decides each contact, and Destroy parks and disables the body until the next
 * load.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using NorvoTra.System;

namespace NorvoTra.Game
{
    internal class GameProjectileObject:GameObject
    {
        private const int edge = 6;
        private const int collisionGroup = 0;
        /// <summary>
        /// Radius of both the body and the geometry. It is read only when the body is first
        /// created, so changing it later does not resize a reused projectile.
        /// </summary>
        protected int radius = 9;
        /// <summary>
        /// Launch speed; FireTowards multiplies the heading by it.
        /// </summary>
        protected int speed = 100;
        protected Color textureColor = Color.White;
        protected GameLink link = new GameLink();
        protected Vector2 constantforce;
        protected Geom geom;
        /// <summary>
        /// Set after the first creation. Later loads re-enable the existing physics objects instead
        /// of creating new ones and new event subscriptions.
        /// </summary>
        protected bool initialized;

        public void Unlink()
        {
            link.Unlink();
        }

        public bool IsLinked
        {
            get { return link.Active; }
        }

        public float Mass
        {
            get
            {
                return body.Mass;
            }
            set
            {
                body.Mass = value;
            }
        }

        public void SetProjectileMultiplier(float multiplier)
        {
            // The cast truncates toward zero: damage 30 with multiplier 1.25 gives 37.5, which is
            // stored as 37.
            damage = (int)(damage * multiplier);
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            link.Initialize(physicsSimulator, content);
        }

       
        public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
          
            // Returning false tells the physics engine to ignore the contact; subclasses replace
            // this with their own rules.
            return false;
        }

        protected virtual void LoadBodyGeomAndContent(string texturePath, PhysicsSimulator physicsSimulator, ContentManager content)
        {
            // On reuse the texturePath argument is ignored, so a reused instance keeps the texture
            // from its first load.
            if (initialized)
            {
                Active = true;
                body.Enabled = true;
                geom.CollisionEnabled = true;
                body.ResetDynamics();

            }

            else
            {
                initialized = true;
                body = BodyFactory.Instance.CreateCircleBody(physicsSimulator, radius, .1f);
                body.IgnoreGravity = true;
                geom = GeomFactory.Instance.CreateCircleGeom(physicsSimulator, body, radius, edge);
                geom.CollisionResponseEnabled = true;
                geom.Tag = this;
                geom.CollisionGroup = collisionGroup;
                // Collide and the inherited collisionHandler are both subscribed here. This branch
                // runs once per instance, so reuse never adds duplicate handlers.
                geom.OnCollision += new CollisionEventHandler(Collide);
                geom.OnCollision += collisionHandler;

                box = content.Load<Texture2D>(texturePath);
            }

        }

        public virtual void FireTowards(Vector2 target)
        {
            float rotation = (float)GetRadianBetween2Vectors(body.Position, target);
            body.Rotation = rotation;
            constantforce = GetVectorFromRadian(rotation) * speed;
            // Moves the body one heading vector forward from where it is before the velocity is
            // set.
            body.Position += GetVectorFromRadian(rotation);
            body.LinearVelocity = constantforce;
        }

        public virtual void Explode()
        {
            Destroy();
        }

        
        public override void Update(GameTime gameTime)
        {
            link.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Active)
            {
                spriteBatch.Draw(box, body.Position, null, textureColor, body.Rotation, new Vector2(box.Width / 2, box.Height / 2), 1, SpriteEffects.None, 0);
                link.Draw(spriteBatch);
            }
        }

        public override float GetRotation()
        {
            return body.Rotation;
        }

        public override void CollisionGroup(int collisionGroup)
        {
        }

        public override void Destroy()
        {
            Active = false;
            // Parks the body far outside play, stops it, and turns off its physics and contacts.
            // The inactive instance then affects nothing until LoadBodyGeomAndContent brings it
            // back.
            body.Position = new Vector2(-20000, -20000);
            body.ResetDynamics();
            body.Enabled = false;
            geom.CollisionEnabled = false;
            link.Unlink();
        }

        public override void SetPosition(Vector2 position)
        {
            (body as Body).Position = position;
        }

        public override Vector2 GetPosition()
        {
            return (body as Body).Position;
        }

        public override void SetLinearVelocity(Vector2 velocity)
        {
            body.LinearVelocity = velocity;
        }

        public override void ApplyForce(Vector2 force)
        {
            (body as Body).ApplyForce(force);
        }
    }
}

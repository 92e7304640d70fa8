/*
 * A pooled debris body for the physics simulation. Initialize loads a small, medium or large
 * texture, builds a polygon body from it with a size-dependent mass and rotational drag, and
 * leaves it disabled, inactive and non-colliding with a random tint. Recycle switches it on and
 * clears its motion before reuse. While IsTimed is set, Update counts down debrisLife and marks
 * the piece inactive when it fires. Destroy adds an explosion and marks the piece inactive, and
 * Dispose releases the body and geometry.
 */
using System;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class PachinkoBall
    {
        /// <summary>
        /// Defaults to 2000; DebrisLife reads and writes its MaxTime, and the timer only advances
        /// while IsTimed is true.
        /// </summary>
        TimePair debrisLife = new TimePair(2000);
         

        protected FarseerGames.FarseerPhysics.Dynamics.Body body;
        protected FarseerGames.FarseerPhysics.Collisions.Geom geom;
        private bool active = true;

        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        public int DebrisLife
        {
            get { return debrisLife.MaxTime; }
            set
            {
                debrisLife.MaxTime = value;
            }
        }
        protected Texture2D box;

        ContentManager content;
        PhysicsSimulator physicsSimulator;
        Color randomColor;

        bool isTimed;

        public bool IsTimed
        {
            get {
                return isTimed;
            }
            set {
                isTimed = value;
            }
        }
       


        public FarseerGames.FarseerPhysics.Dynamics.Body Body
        {
            get { return body; }
        }

        public float GetRotation()
        {
            return body.Rotation;
            
        }

        public void CreateBodyandGeomWith2DTextureGeom(PhysicsSimulator physicsSimulator)
        {
            // The polygon is traced from the texture's pixels and built with mass 1, which
            // Initialize then overrides for each size.
            uint[] data = new uint[box.Width * box.Height];
            box.GetData<uint>(data);
            Vertices textureVertices = Vertices.CreatePolygon(data, box.Width, box.Height);
            body = FarseerGames.FarseerPhysics.Factories.BodyFactory.Instance.CreatePolygonBody(physicsSimulator, textureVertices, 1f);
            geom = FarseerGames.FarseerPhysics.Factories.GeomFactory.Instance.CreatePolygonGeom(physicsSimulator, body, textureVertices, 0f);
        }
        public void Initialize(PhysicsSimulator physicsSimulator, ContentManager content, PachinkoBallType debrisType)
        {
            this.content = content;

            this.physicsSimulator = physicsSimulator;
            // On a first call with any value outside the three cases, geom stays null and the
            // lines after the switch throw NullReferenceException.
            switch (debrisType)
            {
                case PachinkoBallType.Small:
                    box = content.Load<Texture2D>("level/debrisSmall");
                    CreateBodyandGeomWith2DTextureGeom(physicsSimulator);
                    body.Mass = 0.3f;
                    body.RotationalDragCoefficient = 0.5f;
                    break;
                case PachinkoBallType.Medium:
                    box = content.Load<Texture2D>("level/debrisMedium");
                    CreateBodyandGeomWith2DTextureGeom(physicsSimulator);
                    body.Mass = 0.5f;
                    body.RotationalDragCoefficient = 0.7f;
                    break;
                case PachinkoBallType.Large:
                    box = content.Load<Texture2D>("level/debrisLarge");
                    CreateBodyandGeomWith2DTextureGeom(physicsSimulator);
                    body.Mass = 0.7f;
                    body.RotationalDragCoefficient = 1.0f;
                    break;
            }
            geom.CollisionResponseEnabled = false;

            // New pieces start switched off, so an idle pooled piece neither moves nor collides
            // until Recycle.
            body.Enabled = false;

            Active = false;

            geom.OnCollision += new FarseerGames.FarseerPhysics.Collisions.CollisionEventHandler(Collide);

            // The upper bound of Next is exclusive, so each channel is 0 to 255; the tint is
            // picked once per Initialize and kept across recycles.
            randomColor = new Color(RandomManager.Instance.Random.Next(0, 256), RandomManager.Instance.Random.Next(0, 256), RandomManager.Instance.Random.Next(0, 256));

        }

        public void Recycle()
        {
            Active = true;

            body.Enabled = true;
            geom.CollisionResponseEnabled = true;
            // ResetDynamics clears the velocity and force left from a previous use, so set
            // velocity after Recycle, not before.
            body.ResetDynamics();

 
        }
        public void SetPosition(Vector2 position)
        {
            body.Position = position;
        }

      

        public void SetLinearVelocity(Vector2 velocity)
        {
            body.LinearVelocity = velocity;
        }

        public Vector2 GetPosition()
        {
            return body.Position;
        }

        public void Draw(SpriteBatch spriteBatch,byte fade)
        {

            // The fade argument becomes the alpha, while the random tint's colour channels stay
            // fixed.
            spriteBatch.Draw(box, body.Position, null, new Color(randomColor.R,randomColor.G,randomColor.B,fade), body.Rotation, new Vector2(box.Width/2,box.Height/2), 1, SpriteEffects.None, 0f);
        }

        public void Update(GameTime gameTime)
        {

            if (isTimed)
            {
                debrisLife.Update(gameTime);
                // Only timed pieces count down; an untimed piece stays active until Destroy runs
                // or Active is set false.
                if (debrisLife.IsTriggered(true))
                {
                    Active = false;
                }
            }
        }

        public void CollisionGroup(int collisionGroup)
        {
            geom.CollisionGroup = collisionGroup;
        }


        public void Destroy()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Sphere, 600, Color.White, true);
            
            Active = false;
        }


        public void Dispose()
        {
            // The null checks let Dispose run on a piece whose body or geometry was never created.
            if (body != null)
            {
                body.Dispose();
            }

            if (geom != null)
            {
                geom.Dispose();
            }
        }

        

        public void ApplyForce(Vector2 force)
        {
            body.ApplyForce(force);
        }




        public bool Collide(FarseerGames.FarseerPhysics.Collisions.Geom geometry1,
                                   FarseerGames.FarseerPhysics.Collisions.Geom geometry2,
                                   FarseerGames.FarseerPhysics.Collisions.ContactList contactList)
        {
            // Always accepts, so collision response depends only on CollisionResponseEnabled,
            // which Recycle turns on.
            return true;
        }
    }
}

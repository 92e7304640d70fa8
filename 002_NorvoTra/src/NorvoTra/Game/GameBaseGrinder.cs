/*
 * A spinning physics grinder whose collision polygon is traced from its texture. Initialize loads
 * the texture and builds a mass-10 body, and it must run before anything uses the body or
 * geometry; Update then forces a fixed spin whose direction follows GrindLeft. Collide lets it
 * pass through the player and several other object types, pushes against the rest and takes 100
 * health from enemies when a shared damage timer has triggered. Destroy spawns three explosions
 * before disabling and disposing the physics objects, and ConntecToBody pins it to another body
 * with a revolute joint.
 */
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics;
using NorvoTra.System;

namespace NorvoTra.Game
{
    public class GameBaseGrinder : GameObject
    {

        protected ContentManager content;

        protected FarseerGames.FarseerPhysics.Collisions.Geom geom;

        protected float rotationRadians, deltaRotation,distance;

        protected PhysicsSimulator physicsSimulator;


        protected Color textureColor = Color.White;
        protected byte visibilityAlpha = 255;

        protected float scale = 1.0f;

        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        public override float GetRotation()
        {
            return body.Rotation;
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

        

        public override void CollisionGroup(int collisionGroup)
        {
            geom.CollisionGroup = collisionGroup;
        }



        public override void ApplyForce(Vector2 force)
        {
            body.ApplyForce(force);
        }

        private bool grindLeft = true;

        public bool GrindLeft
        {
            get { return grindLeft; }
            set { grindLeft = value; }
        }

        /// <summary>
        /// One timer for all enemies: Update advances it and Collide deals damage only when it
        /// reports a trigger, so hits are limited across every enemy together, not per enemy.
        /// </summary>
        TimePair grinderDamage = new TimePair(500);

        public override int Health
        {
            get { return health; }
            set
            {

                health = value;
            }
        }



        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.physicsSimulator = physicsSimulator;
            this.content = content;

            box = content.Load<Texture2D>("player/grinder");



            // Must follow the texture load, because the collision polygon is traced from the
            // pixels of box.
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator,10.0f);

            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 1.0f;

            geom.CollisionResponseEnabled = true;
            // Tagging the geometry with this object lets collision handlers recognise a grinder by
            // its type.
            geom.Tag = this;
        }

        public virtual void CreateBodyandGeomWith2DTextureGeom(PhysicsSimulator physicsSimulator,float mass)
        {
            uint[] data = new uint[box.Width * box.Height];
            box.GetData<uint>(data);
            // Every pixel is read as a packed uint so the polygon follows the texture's shape
            // rather than its bounding rectangle.
            Vertices textureVertices = Vertices.CreatePolygon(data, box.Width, box.Height);
            body = FarseerGames.FarseerPhysics.Factories.BodyFactory.Instance.CreatePolygonBody(physicsSimulator, textureVertices, mass);
            geom = FarseerGames.FarseerPhysics.Factories.GeomFactory.Instance.CreatePolygonGeom(physicsSimulator, body, textureVertices, 0.0f);

            geom.OnCollision += new FarseerGames.FarseerPhysics.Collisions.CollisionEventHandler(Collide);
            geom.OnCollision += this.collisionHandler;

           
        }


        public virtual void TurnTo(Vector2 target, float turnSpeed)
        {
            rotationRadians = (float)GetRadianBetween2Vectors(body.Position, target);
            
            // WrapAngle keeps the difference within plus or minus pi so the turn takes the short
            // way, and the clamp caps one call at turnSpeed degrees. For example, facing 0 with
            // the target at 350 degrees, the difference wraps to -10 degrees and, with turnSpeed
            // 5, the body turns by -5 degrees.
            deltaRotation = MathHelper.WrapAngle(rotationRadians - body.Rotation);
            body.Rotation += MathHelper.Clamp(deltaRotation, -MathHelper.ToRadians(turnSpeed), MathHelper.ToRadians(turnSpeed));
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The origin is the texture centre, so the sprite is centred on the body position and
            // rotates about it.
            spriteBatch.Draw(box, body.Position, null, textureColor, body.Rotation, new Vector2(box.Width / 2, box.Height / 2), scale, SpriteEffects.None, 0f);
        }

        public override void Update(GameTime gameTime)
        {

           
            grinderDamage.Update(gameTime);
         
            
            // Rebuilt each update so a change to visibilityAlpha shows on the next draw.
            textureColor = new Color(textureColor.R, textureColor.G, textureColor.B, visibilityAlpha);

            // Angular velocity is overwritten every update, so spin picked up from collisions does
            // not last: -4 when grinding left, 4 otherwise.
            if (grindLeft == true)
            {
                body.AngularVelocity = -4.0f;
            }
            else
            {
                body.AngularVelocity = 4.0f;

            }

        }

        


        
        public override void Destroy()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Enemy, 600, Color.White, true);

            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion, 400, Color.White, true);


            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Sphere, 800, Color.White, true);

            

            // The explosions read body.Position, so they are spawned before CleanDestroy disposes
            // the body.
            CleanDestroy();
        }

        public virtual void CleanDestroy()
        {
            

            Active = false;
            body.Enabled = false;
            body.Dispose();
            geom.Dispose();
        }

        public override bool Collide(FarseerGames.FarseerPhysics.Collisions.Geom geometry1,
                                   FarseerGames.FarseerPhysics.Collisions.Geom geometry2,
                                   FarseerGames.FarseerPhysics.Collisions.ContactList contactList)
        {


            // Returning false lets the grinder pass through these objects. The player, grinders
            // and the base are matched by exact type, and power-ups and player projectiles by
            // their direct base type, so a deeper subclass of any of them does not match.
            if (geometry2.Tag.GetType() == typeof(GamePlayer) || geometry2.Tag.GetType() == typeof(GameBaseGrinder) ||
                geometry2.Tag.GetType().BaseType == typeof(GamePowerUp) || geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectPlayer)
                || geometry2.Tag.GetType() == typeof(GameBase))
            {

                return false;

            }
            else
            {
                // Enemies lose 100 health only when the shared timer has triggered, and they still
                // get a physical collision response either way.
                if (geometry2.Tag.GetType().BaseType == typeof(GameEnemyObject))
                {
                    //enemy
                    if (grinderDamage.IsTriggered(true) == true)
                    {
                        ((GameEnemyObject)geometry2.Tag).Health = ((GameEnemyObject)geometry2.Tag).Health - 100;
                    }


                }
                else if (geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectEnemy))
                {
                    // Turncoat enemy projectiles pass through; other enemy projectiles collide.
                    if (((GameProjectileObjectEnemy)geometry2.Tag).TurnCoat == true)
                    {
                        return false;
                    }
                }
                return true;
            }
        }


        public void ConntecToBody(Body body1)
        {
            // The joint's anchor is the grinder's current position, so place the grinder before
            // connecting it.
            FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateRevoluteJoint(physicsSimulator, body1, this.body, body.Position);

        }
    }
}

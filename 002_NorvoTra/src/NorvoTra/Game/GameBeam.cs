/*
 * Models a beam weapon as a rotated physics sensor whose shape is traced from its texture, and
 * applies each beam type's effect when it touches tagged game objects. Callers build it through
 * the Initialize overload taking a BeamType, which loads that type's texture and damage and then
 * creates the body and geom; the two-argument Initialize does nothing. SetPosition reads the
 * current rotation, so SetRotation has to come first when both change. Collide runs on each
 * contact and paces damage with one shared ticker that only Update advances.
 */
using System;
using System.Linq;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics.Factories;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameBeam : GameObject
    {
        ContentManager content;

        /// <summary>
        /// Assigned only in CreateBodyandGeomWith2DTextureGeom, and its Tag is set to this beam
        /// during Initialize.
        /// </summary>
        protected Geom geom;

        protected GameEnemyManager gameEnemyManager = GameEnemyManager.Instance;
        /// <summary>
        /// One ticker gates every damage and explode branch in Collide, so different targets
        /// touched by the same beam share the same pacing; it advances only in Update.
        /// </summary>
        TimePair damageTicker = new TimePair(300);

        BeamType beam;
        GameObject host;
        /// <summary>
        /// Scratch vector reused by applyForceOnForeignObject on each call.
        /// </summary>
        Vector2 force;

        public GameObject Host
        {
            get
            {
                return host;
            }
            set
            {
                host = value;
            }
        }

        /// <summary>
        /// The Beam type
        /// </summary>
        public BeamType Beam
        {
            get
            {
                return beam;
            }
            set
            {
                beam = value;
            }
        }

        /// <summary>
        /// Returns whether the beam is active
        /// </summary>
        public override bool Active
        {
           
            // Collision and simulation are switched together with the base flag, so an inactive
            // beam neither reports contacts nor moves. geom is assigned only by the BeamType
            // Initialize, so setting this before that call fails with a null reference.
            set
            {
                base.Active = value;
                geom.CollisionEnabled = value;
                body.Enabled = value;
            }
           
        }

        /// <summary>
        /// The Beam range
        /// </summary>
        public float Range
        {
            // The beam's length is the texture width, because the whole texture is drawn and
            // traced along the body's local X axis.
            get
            {
                return box.Width;
            }
        }

        /// <summary>
        /// Returns this beam's rotation
        /// </summary>
        /// <returns></returns>
        public override float GetRotation()
        {
            return body.Rotation;
        }

        /// <summary>
        /// Applies a force on the beam
        /// </summary>
        /// <param name="force"></param>
        public override void ApplyForce(Vector2 force)
        {
            body.ApplyForce(force);
        }

        /// <summary>
        /// Processes the collision of the beam
        /// </summary>
        /// <param name="geometry1"></param>
        /// <param name="geometry2"></param>
        /// <param name="contactList"></param>
        /// <returns></returns>
        public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            //Destroy enemy projectile
            if (geometry2.Tag != null)
            {
                // geometry2 is the other party and its Tag holds its game object. The BaseType
                // comparisons match only direct subclasses of the named class, not the class
                // itself or deeper descendants.
                if (beam == BeamType.BaseLaser || beam == BeamType.PowerUpLaser)
                {
                    if (geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectEnemy))
                    {
                        if (damageTicker.IsTriggered(true))
                        {
                            // A turned projectile returns at once after the ticker fires, skipping
                            // its explosion and every later branch.
                            if (((GameProjectileObjectEnemy)geometry2.Tag).TurnCoat)
                            {
                                return true;
                            }
                            ((GameProjectileObjectEnemy)geometry2.Tag).Explode();
                        }
                    }
                }
            }

            //Damage enemy ship
            if (geometry2.Tag != null)
            {
                if (beam == BeamType.BaseLaser || beam == BeamType.PowerUpLaser)
                {
                    if (geometry2.Tag.GetType().BaseType == typeof(GameEnemyObject))
                    {
                        // Player lasers take Damage off an enemy ship only when the shared ticker
                        // fires.
                        if (damageTicker.IsTriggered(true))
                        {
                            ((GameEnemyObject)geometry2.Tag).Health -= Damage;
                        }
                    }
                }
            }

            //Damage player projectile
            if (geometry2.Tag != null)
            {
                // Enemy beams explode player projectiles on every contact, without consulting the
                // ticker.
                if (beam == BeamType.EnemyLaser || beam == BeamType.EnemyRepulsionLaser || beam == BeamType.EnemyShortAntiPlayerPorjectie)
                {
                    if (geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectPlayer))
                    {
                        ((GameProjectileObjectPlayer)geometry2.Tag).Explode();
                    }
                }
            }

            //Enemy lasers damage ships; repulsion lasers also push them away
            if (geometry2.Tag != null)
            {
                if (beam == BeamType.EnemyLaser || beam == BeamType.EnemyRepulsionLaser)
                {
                    // GameGumDrop is tested with is, so its subclasses match too; GamePowerUp
                    // needs a direct subclass, while GameBase and GamePlayer must be the exact
                    // types.
                    if (geometry2.Tag is GameGumDrop || geometry2.Tag.GetType().BaseType == typeof(GamePowerUp) || geometry2.Tag.GetType() == typeof(GameBase)
                        || geometry2.Tag.GetType() == typeof(GamePlayer))
                    {
                        if (damageTicker.IsTriggered(true))
                        {
                            ((GameObject)geometry2.Tag).Health -= Damage;
                        }

                        // A plain enemy laser stops here. Only the repulsion laser goes on to
                        // apply a force, and it applies that force on every contact, even when the
                        // ticker has not fired.
                        if (beam == BeamType.EnemyLaser)
                        {
                            return true;
                        }

                        applyForceOnForeignObject(-2000, (GameObject)geometry2.Tag);
                    }
                }
            }

            //Debris collector pulls objects in
            if (geometry2.Tag != null)
            {
                // Only the base debris collector has a branch; the player and enemy debris
                // collector types reach the final return true with no effect in Collide.
                if (beam == BeamType.BaseDebrisCollector)
                {
                    if (geometry2.Tag is GameGumDrop || geometry2.Tag.GetType().BaseType == typeof(GameEnemyObject))
                    {
                        applyForceOnForeignObject(800, (GameObject)geometry2.Tag);
                    }

                    // Returns false for any contact with a tagged object, whether or not it
                    // matched, while every other path ends in true.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Anchor point used by the last push or pull; recomputed on each call.
        /// </summary>
        Vector2 realPos;

        /// <summary>
        /// Applies a force along the line from GetRealPosition to the object, scaled by
        /// forceOnObject: positive points away from that anchor and negative toward it. With the
        /// object at (100,0) and the anchor at (0,0), 800 gives (800,0) and -2000 gives (-2000,0).
        /// </summary>
        private void applyForceOnForeignObject(float forceOnObject, GameObject gameObject)
        {
            realPos = GetRealPosition();

            force = gameObject.GetPosition() - realPos;
            // When the object sits exactly on the anchor the direction has zero length, so
            // normalizing is skipped and the force stays zero.
            if (force.X != 0 || force.Y != 0)
            {
                force.Normalize();
            }

            force *= forceOnObject;
            gameObject.ApplyForce(force);
        }

        public override void CollisionGroup(int collisionGroup)
        {
            geom.CollisionGroup = collisionGroup;
        }

        /// <summary>
        /// Returns zero always
        /// </summary>
        /// <returns></returns>
        public override Vector2 GetPosition()
        {
            // Reports the origin rather than the body's center; GetRealPosition is the method that
            // yields a world-space point on the beam's line.
            return Vector2.Zero;
        }

        /// <summary>
        /// Has no effect on the beam
        /// </summary>
        /// <param name="velocity"></param>
        public override void SetLinearVelocity(Vector2 velocity)
        {
        
        }

        /// <summary>
        /// Moves a full texture width from the body's center along the facing vector. If
        /// GetVectorFromRadian gives (1,0), the width is 200 and the center is (500,0), vec becomes
        /// (-100,0) and the result is (500,0) - (-200,0) = (700,0).
        /// </summary>
        public Vector2 GetRealPosition()
        {
            Vector2 vec = GetVectorFromRadian(body.Rotation);
            vec *= -(box.Width / 2);
            return body.Position - (vec * 2);
        }

        /// <summary>
        /// Sets this beam's position in place of base so as to appear to be shooting from the base
        /// </summary>
        /// <param name="position"></param>
        public override void SetPosition(Vector2 position)
        {
            // Puts the center half a width along the current facing so one end of the beam sits at
            // position; with facing (1,0), width 200 and position (400,0), the center lands at
            // (500,0).
            Vector2 vec = GetVectorFromRadian(body.Rotation);
            //Not -, has to match with the relative distance from the beam's origin (i.e. left of center)
            vec *= (box.Width / 2);
            body.Position = position + vec;
        }

        /// <summary>
        /// Sets this beam's relative Rotation
        /// </summary>
        /// <param name="radian"></param>
        public void SetRotation(float radian)
        {
            body.Rotation = radian;
        }

        /// <summary>
        /// Destroys this beam
        /// </summary>
        public override void Destroy()
        {
            // Active is cleared first, while geom and body still exist, because its setter touches
            // both.
            Active = false;
            geom.Dispose();
            body.Dispose();
        }

        /// <summary>
        /// Draws this beam
        /// </summary>
        /// <param name="spriteBatch"></param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Drawn around the texture center, which matches the body's center and rotation.
            spriteBatch.Draw(box, body.Position, null, Color.White, body.Rotation, new Vector2(box.Width / 2, box.Height / 2), 1, SpriteEffects.None, 0);
        }

        private void CreateBodyandGeomWith2DTextureGeom(PhysicsSimulator physicsSimulator)
        {
            // Every pixel is read so Vertices.CreatePolygon can trace the outline, making the
            // physics shape follow the image.
            uint[] data = new uint[box.Width * box.Height];
            box.GetData(data);

            Vertices vertices = Vertices.CreatePolygon(data, box.Width, box.Height);

            body = BodyFactory.Instance.CreatePolygonBody(physicsSimulator, vertices, 1);
            geom = GeomFactory.Instance.CreatePolygonGeom(physicsSimulator, body, vertices, 0);

            // Both Collide and the inherited collisionHandler are attached, Collide first.
            geom.OnCollision += Collide;
            geom.OnCollision += collisionHandler;
        }

        /// <summary>
        /// Does nothing; the beam is initialized through the overload taking a BeamType
        /// </summary>
        /// <param name="physicsSimulator"></param>
        /// <param name="content"></param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {

        
        }

        /// <summary>
        /// Initializes the beam with the passed in BeamType as it's content and stats
        /// </summary>
        /// <param name="physicsSimulator"></param>
        /// <param name="content"></param>
        /// <param name="beam"></param>
        public void Initialize(PhysicsSimulator physicsSimulator, ContentManager content, BeamType beam)
        {
            this.content = content;

            this.beam = beam;

            // Each case sets the texture and Damage; BaseLaser keeps whatever Damage it already
            // had. The physics setup below reads box's size and pixels, so a BeamType with no case
            // here cannot be initialized.
            switch (beam)
            {
                case BeamType.BaseDebrisCollector:
                    box = content.Load<Texture2D>("Projectiles/debrisbeamBase");
                    Damage = 10;
                    break;
                case BeamType.BaseLaser:
                    box = content.Load<Texture2D>("Projectiles/saber");
                    break;
                case BeamType.PowerUpLaser:
                    box = content.Load<Texture2D>("Projectiles/saber");
                    Damage = 50;
                    break;
                case BeamType.PlayerDebrisCollector:
                    box = content.Load<Texture2D>("Projectiles/debrisbeamPlayer");
                    Damage = 10;
                    break;
                case BeamType.EnemyDebrisCollector:
                    box = content.Load<Texture2D>("Projectiles/debrisbeamPlayer");
                    Damage = 10;
                    break;
                case BeamType.EnemyLaser:
                    box = content.Load<Texture2D>("Projectiles/saberEnemy");
                    Damage = 4;
                    break;
                case BeamType.EnemyRepulsionLaser:
                    box = content.Load<Texture2D>("Projectiles/repulsionEnemy");
                    Damage = 5;
                    break;
                case BeamType.EnemyShortAntiPlayerPorjectie:
                    box = content.Load<Texture2D>("Projectiles/saberEnemyShort");
                    Damage = 10;
                    break;
            }

            CreateBodyandGeomWith2DTextureGeom(physicsSimulator);

            // Gravity is ignored, and the geom is a sensor tagged with this beam so other handlers
            // can cast Tag back to it.
            body.IgnoreGravity = true;

            geom.CollisionResponseEnabled = true;
            geom.Tag = this;

            geom.IsSensor = true;
        }

        /// <summary>
        /// Updates this beam's data
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            // Only the ticker advances here; placement comes solely from SetPosition and
            // SetRotation.
            damageTicker.Update(gameTime);
        }
    }
}

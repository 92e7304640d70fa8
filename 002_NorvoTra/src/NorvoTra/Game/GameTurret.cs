/*
 * Turret mounted on a host object. Each Update it follows the host, sitting at its offset rotated
 * by the host's rotation, and asks SetTarget for a target. It then turns toward the target by a
 * capped angle and, when its fire timer triggers, shoots along its current heading if the target
 * is close enough. Subclasses change behaviour through SetTarget, FireTowards, FireEvent and
 * DrawAdditive, and set their texture and ranges after calling the base Initialize. Position comes
 * only from the host; the velocity, force and collision-group calls do nothing.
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
using NorvoTra.System;

namespace NorvoTra.Game
{
    internal class GameTurret : GameObject
    {
        protected GameProjectileManager gameProjectileManager = GameProjectileManager.Instance;
        /// <summary>
        /// Fire timer checked in Update; its trigger both calls FireEvent and gates a shot.
        /// </summary>
        protected TimePair rateOfFire = new TimePair(2000);
        protected bool canFire = true;
        protected Vector2 position;
        protected float rotation;
        protected float turretTurnSpeed = 0.5f;
        /// <summary>
        /// A shot needs the target within both firingRange and range, so the smaller limit applies;
        /// with the defaults that is range, 300.
        /// </summary>
        protected float firingRange = 1500;
        protected float range = 300;
        protected Color turretColor = Color.White;
        protected GameObject targetGameObject;
        protected float scale = 1;  
        protected bool canRotate = true;
        protected ContentManager content;
        protected bool visible = true;
        /// <summary>
        /// Offset from the host in the host's unrotated frame, stored with X and Y swapped by
        /// SetHost.
        /// </summary>
        protected Vector2 turretOffSet;
        protected GameObject host;
        protected float distanceFromTarget;
        protected float rotationRadians;
        protected float deltaRotation;
        protected Vector2 targetPosition;
        /// <summary>
        /// Aim jitter width in whole degrees; the default of 0 adds no jitter.
        /// </summary>
        protected int targetingError;

        //===================================
        //=========Getters/Setters============
        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }


        public bool CanRotate
        {
            get { return canRotate; }
            set { canRotate = value; }
        }

        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        public Color TurretColor
        {
            get { return turretColor; }
            set { turretColor = value; }
        }

        public TimePair RateOfFire
        {
            get { return rateOfFire; }
            set { rateOfFire = value; }
        }

        public bool CanFire
        {
            get { return canFire; }
            set { canFire = value; }
        }

        public GameObject Host
        {
            get { return host; }
            set { host = value; }
        }

        public override float GetRotation()
        {
            return rotation;
        }

        public Vector2 TurretOffSet
        {
            get { return turretOffSet; }
            set { turretOffSet = value; }
        }

        public GameObject TargetGameObject
        {
            get { return targetGameObject; }
            set { targetGameObject = value; }
        }



        public virtual void TurnTo(Vector2 target, float turnSpeed, int error)
        {
            rotationRadians = (float)GetRadianBetween2Vectors(position, target);
            // WrapAngle brings the difference into the range minus pi to pi so the turret turns
            // the short way, even though rotation itself is never wrapped. Random.Next excludes
            // its upper bound, so a targetingError of 10 adds between -5 and 4 degrees.
            deltaRotation = MathHelper.WrapAngle(rotationRadians - rotation)
                + MathHelper.ToRadians(RandomManager.Instance.Random.Next(-targetingError / 2, targetingError / 2));
            // Limits each call to turnSpeed degrees; at 0.5, a 90 degree turn takes 180 updates.
            rotation += MathHelper.Clamp(deltaRotation, -MathHelper.ToRadians(turnSpeed),
                MathHelper.ToRadians(turnSpeed)); 
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            // Resets state so a reused turret starts visible, able to fire and with a fresh timer;
            // host and target are left as they were.
            this.content = content;
            Health = 10;
            active = true;
            visible = true;
            scale = 1;
            canFire = true;
            rateOfFire.Reset();

        }

        public virtual void FireTowards(Vector2 target)
        {
            // Default shot; subclasses replace it with their own projectile or a beam.
            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileBaseBullet), position, target);
        }

        public virtual void FireEvent()
        { }

        public virtual void DrawAdditive(SpriteBatch spriteBatch)
        { }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Requires a non-null host. Nothing is drawn while the host is not deployed or the
            // turret is hidden.
            if (host.IsDeployed && visible)
            {
                spriteBatch.Draw(box, position, null, turretColor, rotation, new Vector2(box.Width / 2, box.Height / 2), scale, SpriteEffects.None, 0);
                
            }
        }

       public override void Update(GameTime gameTime)
        {
          
           // A turret whose host is missing or inactive deactivates itself.
           if (host == null || !host.Active)
           {
             Active = false;
             return;
           }

            // While the host is undeployed, the turret does not move, aim or advance its timer.
            if (!host.IsDeployed)
                return;

            SetTarget();

         
            // Keeps the offset's length while turning its direction with the host. A zero offset
            // skips normalising and places the turret on the host's position.
            float distanceFromCenter = Vector2.Distance(Vector2.Zero, turretOffSet);
            Vector2 relativeFacingVector = RotateVectorByRadian(turretOffSet, host.GetRotation());
            if (relativeFacingVector.X != 0 || relativeFacingVector.Y != 0)
            {
                relativeFacingVector.Normalize();
            }
            position = host.GetPosition() + relativeFacingVector * distanceFromCenter;

            if (targetGameObject != null)
            {
                distanceFromTarget = Vector2.Distance(position, targetGameObject.GetPosition());
            }
            else
            {
                // With no target, a distance just past firingRange makes the firing check below
                // fail.
                distanceFromTarget = firingRange + 1;
            }
            //point towards the enemy
            if (targetGameObject != null && targetGameObject.Active && canRotate)
            {
                PointTowards(targetGameObject.GetPosition());
            }


            
            //=======================================================================
            //========= Fire the turret
           

            rateOfFire.Update(gameTime);

            // FireEvent runs on the trigger even when there is no target or canFire is false.
            if (rateOfFire.IsTriggered(false))
                FireEvent();

            if (rateOfFire.IsTriggered(true) && canFire && distanceFromTarget <= firingRange && targetGameObject!= null
                && targetGameObject.Active && (Vector2.Distance(targetGameObject.GetPosition(),position) < range))
            {
                // Aims along the current heading, not at the target, so a turret that is still
                // turning can miss. The aim point is one heading vector ahead of the turret.
                targetPosition = GetVectorFromRadian(rotation);                
      
                targetPosition += position;
                FireTowards(targetPosition);
            }

        }

       public virtual void SetTarget()
       { }

       public virtual void PointTowards(Vector2 target)
      {
          TurnTo(target, turretTurnSpeed, targetingError);
      }

       public override void Destroy()
       {
           Active = false;
       }

       public override void SetPosition(Vector2 position)
       {
           this.position = position;
       }

       public virtual void SetHost(GameObject host, Vector2 offset)
       {
           this.host = host;
           // Swaps X and Y, so an offset of (10, 20) is stored as (20, 10).
           this.turretOffSet.X = offset.Y;
           this.turretOffSet.Y = offset.X;
       }

       public override void SetLinearVelocity(Vector2 velocity)
       {
       }

       public override Vector2 GetPosition()
       {
           return position;
       }

       public override void CollisionGroup(int collisionGroup)
       {
           
       }

       public override void ApplyForce(Vector2 force)
       {
     
       }

       public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
       {
          
           return true;
       }
    }
}

using System;
using System.Linq;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameGumDrop : GameObject
    {
        protected Geom geom;
        protected GameTime gameTime;

        protected ContentManager content;
        protected PhysicsSimulator physicsSimulator;

        protected bool isLinked = false;
        protected bool isSmoking = false;
        protected bool isHarvested = false;

        protected ParticleEmitterExplosion smokeParticleEmitter;

        public bool IsHarvested
        {
            get { return isHarvested; }
            set { isHarvested = value; }
        }

        public bool IsSmoking
        {
            get { return isSmoking; }
            set { isSmoking = value; }
        }

        public bool IsLinked
        {
            get { return link.Active; }
        }

        protected GameLink link = new GameLink();

        protected int collisionGroup = 192820;

        float scale = 1.0f;

        /// <summary>
        /// This is the maximum value of this gumdrop cog.
        /// </summary>
        protected int maxObjectValue = 100;

        /// <summary>
        /// easy way to only allow collisions after an amount of time
        /// </summary>
        protected TimePair collisionAvoidance = new TimePair(250);

        /// <summary>
        /// this is the amount of time taht the gumdrop can balance the amount of hits it can withstand before destriyingitself
        /// </summary>
        protected TimePair smashTime = new TimePair(1000);

        protected GameEnemyManager gameEnemyManager = GameEnemyManager.Instance;

        /// <summary>
        /// this will get the rotation of the gumdrop
        /// </summary>
        /// <returns></returns>
        public override float GetRotation()
        {
            return body.Rotation;
        }

        /// <summary>
        /// this is the virtual part where the inherited gumdrops will be able to set their own geometry requirements
        /// this is because this gumdrop won't have a texture
        /// </summary>
        public virtual void LoadGumDropGeometry()
        {
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            this.physicsSimulator = physicsSimulator;

            //default
            isLinked = false;
            isHarvested = false;
            collisionGroup = 192820;
            scale = 1.0f;
            objectValue = maxObjectValue;
            collisionAvoidance.Reset();
            collisionAvoidance.Active = true;
            active = true;

            link.Initialize(physicsSimulator, content);

            LoadGumDropGeometry();

            smokeParticleEmitter.IsSpewing = isSmoking;
            smokeParticleEmitter.SpewInterval = 60;

            body.RotationalDragCoefficient = 1;
            body.Enabled = true;
            geom.RestitutionCoefficient = 1;
            geom.CollisionResponseEnabled = false;
            geom.Tag = this;
        }

        protected bool intialized = false;
        /// <summary>
        /// This will create the body and geometry for the gumdrop cog
        /// </summary>
        /// <param name="physicsSimulator">pass in the physics simulator</param>
        /// <param name="mass">the mass in kg of this gumdrop</param>
        public void CreateBodyandGeomWith2DTextureGeom(PhysicsSimulator physicsSimulator, float mass)
        {
            //run this only once per object creation
            if (intialized)
                return;
            else
                intialized = true;

            uint[] data = null;

            data = new uint[box.Width * box.Height];
            box.GetData(data);

            Vertices collisionTexture = Vertices.CreatePolygon(data, box.Width, box.Height);
            body = BodyFactory.Instance.CreatePolygonBody(physicsSimulator, collisionTexture, mass);
            geom = GeomFactory.Instance.CreatePolygonGeom(physicsSimulator, body, collisionTexture, 0);

            geom.OnCollision += new CollisionEventHandler(Collide);
            geom.OnCollision += collisionHandler;
        }

        /// <summary>
        /// this will make the gumdrop go in a random direction
        /// </summary>
        public void RandomDirection(Random rand)
        {
            float newRotation = MathHelper.ToRadians(rand.Next(0, 360));
            Vector2 direction = GetVectorFromRadian(newRotation);
            //move it away from the spawning point that represents the gumdrops container
            body.Position += (direction * 30);
            body.LinearVelocity = direction * 200;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            //draw the texture
            spriteBatch.Draw(box, body.Position, null, 
                                    Color.White, body.Rotation,
                                    new Vector2(box.Width / 2, 
                                                box.Height / 2),
                                                scale, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Draw additive stuff
        /// </summary>
        /// <param name="spriteBatch"></param>
        public virtual void DrawAdditive(SpriteBatch spriteBatch)
        {
            link.Draw(spriteBatch);
        }

        public override void Update(GameTime gameTime)
        {
            this.gameTime = gameTime;

            //update link
            link.Update(gameTime);

            //increment my smsh time
            smashTime.Update(gameTime);

            collisionAvoidance.Update(gameTime);
            if (collisionAvoidance.IsTriggered(true))
            {
                collisionAvoidance.Active = false;
                geom.CollisionResponseEnabled = true;
            }

            //if im dead die
            if (Health <= 0)
                Active = false;

            //if the jet or boss or enemy is dead or no more enemy, then let go
            if (GamePlayer.Instance.Active == false ||
                (GamePlayer.Instance.IsDeployed == false && isLinked == true))
                Unlink();

            //update the smoke
            //check if the velocity is above 200, if it is, set smoking to true
            if (Math.Abs(body.LinearVelocity.X) > 200 || Math.Abs(body.LinearVelocity.Y) > 200)
            {
                isSmoking = true;
                smokeParticleEmitter.IsSpewing = true;
            }
            else
            {
                isSmoking = false;
                smokeParticleEmitter.IsSpewing = false;
            }
        }

        public override void CollisionGroup(int collisionGroup)
        {
            geom.CollisionGroup = collisionGroup;
        }

        /// <summary>
        /// allows you to move it from position
        /// </summary>
        /// <param name="position"></param>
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

        public virtual void Collected()
        {
            AudioManager.Instance.Play("Sound/GD_CollectGumDrop");
            //remove me and my link from the game
            CleanDestroy();
        }

        public virtual void GumDropBreakUp()
        {
        }

        public override void Destroy()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Big, 600, Color.White, true);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion, 200, Color.White, true);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Dust, 1000, Color.White, true);
            AudioManager.Instance.Play("Sound/GD_Explosion3");

            CleanDestroy();
        }

        public void CleanDestroy()
        {
            Active = false;
            isSmoking = false;
            Unlink();
            body.Enabled = false;
            geom.CollisionResponseEnabled = false;
        }

        public void Unlink()
        {
            link.Unlink();
            isLinked = false;
        }

        public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            //ignor some sensors
            if (geometry2.Tag == null)
                return true;

            if (geometry2.Tag.GetType() == typeof(GameBorder))
                return true;

            //if we have a projectile,
            //link to the shooter
            //remove the projectile
            //onyl if you're not connected
            else if (geometry2.Tag.GetType() == typeof(GameProjectileGumDropBullet)) //bullet form the jet
            {
                if (isLinked == false)
                {
                    link.CreateConnection(this, GamePlayer.Instance, true, false);
                    isLinked = true;

                    //remove the projectile
                    ((GameProjectileObject)geometry2.Tag).Destroy();
                    return true;
                }
                else
                    return false;
            }
            else if (geometry2.Tag.GetType() == typeof(GameProjectileBaseGumDropBullet)) //bullet from the base
            {
                if (isLinked == false)
                {
                    link.CreateConnection(this, GameBase.Instance, true, false);
                    isLinked = true;

                    //remove the projectile
                    ((GameProjectileObject)geometry2.Tag).Destroy();
                    return true;
                }
                else
                    return false;
            }
            else if(geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectEnemy))
            {
                //check if the enemy can  turn me to their side
                //if they can do that, return false
                //otherwise damage only
                if(isLinked == true && ( (GameProjectileObjectEnemy)(geometry2.Tag)).TurnCoat == true)
                    return false;

                Health -= ((GameObject)geometry2.Tag).Damage;
                return true;
            }
            else if (geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectPlayer))
            {
                //only take damage when not linked
                if (isLinked == false)
                {
                    Health -= ((GameObject)geometry2.Tag).Damage;
                    return true;
                }
                else
                    return false;
            }
            //when i collided with the grinder, awawrd the appropirate amount of points and make my value 0
            else if (geometry2.Tag.GetType() == typeof(GameBaseGrinder))
            {
                if (isHarvested == false)
                {
                    //increse my value 20% if I'm stuck in a network
                    int pointsAdded = objectValue;

                    //calculate the actual points added
                    if (isLinked == true)
                    {
                        pointsAdded = (int)(pointsAdded * 1.20f);
                        GameHUDManager.Instance.AddTextPopUp(body.Position, pointsAdded.ToString() + "(20% bonus)", Color.SkyBlue, 2000, 1.5f);
                    }
                    else
                    {
                        GameHUDManager.Instance.AddTextPopUp(body.Position, pointsAdded.ToString(), Color.SkyBlue, 2000, 1.5f);
                    }

                    //add the debree count to the player because the grinder only awkwards the pplayers for debree collected
                    GamePlayer.Instance.AddDebrisCount(pointsAdded);

                    //increse the score manger
                    GameScoreManager.Instance.Score += pointsAdded;
                    GameScoreManager.Instance.GumDropCollected();

                    //the gum drop has already been harvested and it will no longer add to the player
                    isHarvested = true;
                    Collected();
                }
            }
            //now we need to check if we hit something else, like an outter wall or another gum drop
            else if (geometry2.Tag is GameGumDrop || geometry2.Tag.GetType().BaseType == typeof(GamePowerUp))
            {
                //we'll take some damage based on how hard the prefered body bounced off
                float damageScale = 0;
                foreach (Contact contact in contactList)
                {
                    if (contact.Separation < -3)
                        damageScale += -contact.Separation;
                }

                int damage = (int)MathHelper.Clamp((10 * damageScale), 0, 200);
                Health -= damage;

                if (smashTime.IsTriggered(true))
                {
                    if (damage > 100)
                    {
                        Camera.Instance.Shake(200, 4);
                        AudioManager.Instance.Play("Sound/GD_Smash");
                        ParticleManager.Instance.AddParticleExplosion(((GameObject)geometry2.Tag).GetPosition(), ExplosionType.Missile, 400, Color.White, true);
                    }
                    else
                    {
                        ParticleManager.Instance.AddParticleExplosion(((GameObject)geometry2.Tag).GetPosition(), ExplosionType.Spark, 400, Color.Gray, true);

                    }
                }
            }
            else if (geometry2.Tag.GetType() == typeof(GameBeam))
            {
                GameBeam beam = (GameBeam)geometry2.Tag;
                //check for laser
                //then check if they should destroy themselves bu the value of the beam
                if (beam.Beam == BeamType.BaseLaser || beam.Beam == BeamType.PowerUpLaser)
                {
                    Health -= beam.Damage;
                    return true;
                }



                if (beam.Beam == BeamType.BaseDebrisCollector)
                {
                    return false;
                }
                else if (isHarvested == false && beam.Beam == BeamType.EnemyDebrisCollector)
                {
                    Collected();
                    isHarvested = true;
                    beam.Host.ObjectValue += (objectValue / 3);
                }
              }
            
            return true;
        }

    }
}

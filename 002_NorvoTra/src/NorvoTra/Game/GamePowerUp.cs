/*
 * A physics pickup that drifts toward the linked enemy or a given point. A GameLink attaches it to
 * the player when a gum drop bullet hits it, and it is destroyed when its ObjectValue runs out.
 * Subclasses load the texture after the base Initialize, then call
 * CreateBodyandGeomWith2DTextureGeom, and override PowerUpPerShot or PowerUpOverTime for their
 * effect. Update handles health, unlinking and destruction, Collide decides how each contact
 * partner is treated, and Draw dims the sprite as value drains.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;


namespace NorvoTra.Game
{
    class GamePowerUp : GameObject
    {
        protected Geom geom;
        protected GameTime gameTime;
        protected ContentManager content;

        protected PhysicsSimulator physicsSimulator;
        protected GameLink link = new GameLink();
        protected bool isLinked;
        protected string powerUpMessage = "";

        protected float scale = 1.0f;

        protected int maxObjectValue = 100;

        protected NorvoTra.System.TimePair powerUpTicks = new NorvoTra.System.TimePair(1000);

        private bool isInitialized = false;
        protected GameEnemyManager gameEnemyManager = GameEnemyManager.Instance;

        private GameEnemyObject enemyTarget;

        private float rotationRadians = 0;

        /// <summary>
        /// Reads the link's own state, which can differ from the isLinked field used by MoveSmash
        /// and Collide.
        /// </summary>
        public bool IsLinked
        {
            get { return link.Active; }

        }

        public override float GetRotation()
        {
            return body.Rotation;
        }

        public override int ObjectValue
        {
            get
            {
                return base.ObjectValue;
            }
            // Clamps negative values by re-entering the setter with 0.
            set
            {
                base.ObjectValue = value;

                if (base.ObjectValue < 0)
                {
                    ObjectValue = 0;
                }
            }
        }

        /// <summary>
        /// When unlinked, it steers toward the enemy the manager reports as linked, or toward
        /// position when there is none; when linked, the position argument is not used.
        /// </summary>
        public void MoveSmash(Vector2 position)
        {
            if (!isLinked)
            {
                enemyTarget = gameEnemyManager.GetLinkedEnemy();

                if (enemyTarget == null)
                {
                    MoveCloser(position);
                }
                else
                {
                    MoveCloser(enemyTarget.GetPosition());
                }
            }
            else
            {
                MoveAroundPlayer(position);
            }
        }

        private void MoveCloser(Vector2 position)
        {
            rotationRadians = (float)GetRadianBetween2Vectors(body.Position, position);
            ApplyForce(GetVectorFromRadian(rotationRadians) * 300);
        }

        private void MoveAroundPlayer(Vector2 position)
        {
            // Despite its name, this is the power-up's own velocity. The force of 75 keeps it
            // moving in its current direction, and a body at rest gets no force, which also avoids
            // normalising a zero vector.
            Vector2 playerLinearVelocity = body.LinearVelocity;

            if (playerLinearVelocity.X != 0 || playerLinearVelocity.Y != 0)
            {
                playerLinearVelocity.Normalize();
                body.ApplyForce(playerLinearVelocity * 75);
            }
        }

        public virtual void PowerUpPerShot(GameProjectileObjectPlayer projectile)
        {

        }

        public virtual void PowerUpOverTime()
        {

        }

        /// <summary>
        /// Creates no body; the subclass must supply box and call
        /// CreateBodyandGeomWith2DTextureGeom afterwards. Value starts at maxObjectValue, which is
        /// 100 unless changed.
        /// </summary>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            this.physicsSimulator = physicsSimulator;
            isLinked = false;

            scale = 1f;
            objectValue = maxObjectValue;

            link.Initialize(physicsSimulator, content);

            IsDeployed = true;
        }

        public void CreateBodyandGeomWith2DTextureGeom(PhysicsSimulator physicsSimulator, float mass)
        {
            // The flag means the body and geom are built at most once per instance, so a second
            // Initialize keeps the first body.
            if (isInitialized)
            {
                return;
            }

            isInitialized = true;

            uint[] data = new uint[box.Width * box.Height];
            box.GetData(data);
            // The polygon outline is traced from the texture's pixel data, so the collision shape
            // follows the sprite.
            Vertices vertices = Vertices.CreatePolygon(data, box.Width, box.Height);

            body = BodyFactory.Instance.CreatePolygonBody(physicsSimulator, vertices, mass);
            geom = GeomFactory.Instance.CreatePolygonGeom(physicsSimulator, body, vertices, 0);

            geom.OnCollision += new CollisionEventHandler(Collide);

            geom.OnCollision += collisionHandler;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // All three colour channels scale by remaining value: 50 of 100 gives (127, 127, 127),
            // so the sprite darkens toward black as value drains.
            spriteBatch.Draw(box, body.Position, null, new Color((byte)(255 * ((float)objectValue / (float)maxObjectValue)),
                                (byte)(255 * ((float)objectValue / (float)maxObjectValue)), (byte)(255 * ((float)objectValue / (float)maxObjectValue))),
                                    body.Rotation, new Vector2(box.Width / 2, box.Height / 2), scale, SpriteEffects.None, 0f);
        }

        public virtual void DrawAdditive(SpriteBatch spriteBatch)
        {
            link.Draw(spriteBatch);
        }

        public override void Update(GameTime gameTime)
        {
            this.gameTime = gameTime;
            link.Update(gameTime);
            powerUpTicks.Update(gameTime);

            if (Health <= 0)
            {
                Active = false;
            }

            // Unlinks when the player is inactive, or when this power-up is linked while the
            // player is not deployed.
            if (!GamePlayer.Instance.Active || (!GamePlayer.Instance.IsDeployed && isLinked))
            {
                Unlink();
            }

            // Destroy runs once value reaches zero or below.
            if (ObjectValue <= 0)
            {
                Destroy();
            }
        }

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

        public override void Destroy()
        {
            System.ParticleManager.Instance.AddParticleExplosion(body.Position, NorvoTra.System.ExplosionType.Big, 600,
                                                                    Color.White, true);
            System.AudioManager.Instance.Play(@"Sound/GD_Explosion3");
            CleanDestroy();
        }

        /// <summary>
        /// Deactivates, unlinks and disables collisions before disposing body and geom. Unlike
        /// Destroy, it adds no explosion or sound.
        /// </summary>
        public void CleanDestroy()
        {
            Active = false;
            Unlink();
            body.Enabled = false;
            geom.CollisionEnabled = false;
            body.Dispose();
            geom.Dispose();
        }

        public virtual void Unlink()
        {
            link.Unlink();
            isLinked = false;
        }

        public virtual void ConnectToPlayer()
        {
            isLinked = true;
            link.CreateConnection(this, GamePlayer.Instance, true, false);
            link.BeadActive = true;
        }


        /// <summary>
        /// Returns true for a null tag, borders, a first hit by a gum drop bullet, non-turncoat
        /// enemy projectiles and any unlisted type. Returns false for the base, the player, repeat
        /// gum drop bullet hits, turncoat enemy projectiles, and direct subclasses of
        /// GameProjectileObjectPlayer and GamePowerUp.
        /// </summary>
        public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            if (geometry2.Tag == null)
            {
                return true;
            }

            if (geometry2.Tag.GetType() == typeof(GameBorder))
            {
                return true;
            }

            if (geometry2.Tag.GetType() == typeof(GameBase) || geometry2.Tag.GetType() == typeof(GamePlayer))
            {
                return false;
            }

            if (geometry2.Tag.GetType() == typeof(GameProjectileGumDropBullet))
            {
                // A gum drop bullet links the power-up only once; after that, further bullets are
                // not destroyed and nothing happens.
                if (!isLinked)
                {
                    ConnectToPlayer();
                    GameHUDManager.Instance.AddTextPopUp(GamePlayer.Instance.GetPosition(), powerUpMessage, Color.White, 1500, 2.0f);
                    System.ParticleManager.Instance.AddParticleExplosion(body.Position, NorvoTra.System.ExplosionType.Ring, 500,
                                                                            Color.White, true);
                    ((GameProjectileGumDropBullet)geometry2.Tag).Destroy();

                    return true;
                }

                return false;
            }

            if (geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectEnemy))
            {
                if (!((GameProjectileObjectEnemy)geometry2.Tag).TurnCoat)
                {
                    // The damage comes from the projectile's own Damage value; reaching zero
                    // health deactivates the power-up at the next Update.
                    Health -= ((GameObject)geometry2.Tag).Damage;

                    return true;
                }

                return false;
            }

            if (geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectPlayer) || geometry2.Tag.GetType().BaseType == typeof(GamePowerUp))
            {
                return false;
            }

            return true;
        }
    }
}

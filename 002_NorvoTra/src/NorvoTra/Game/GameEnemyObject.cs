/*
 * Serves as the base for enemy ships. It builds a Farseer polygon body from the texture's pixels
 * and runs a warp-in sequence (Deploy, then WarpInUpdate, then Enable) during which physics and
 * collisions stay off. It flashes the sprite when health drops. Collide resolves contacts by the
 * type of the other geom's Tag, deciding both damage and whether the contact responds physically.
 * Gum drop bullets tie the enemy to the player or the base through a GameLink. Subclasses load a
 * texture, set stats and shipName, build the body, then call base.Initialize, and they call
 * base.Update at the end of their own Update.
 */
using System;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;

namespace NorvoTra.Game
{
    public class GameEnemyObject : GameObject
    {
        protected Color textureColor = Color.White;
        protected ContentManager content;
        protected Geom geom;
        /// <summary>
        /// The warp-in lasts 1000 ms before Enable makes the ship solid.
        /// </summary>
        private TimePair warpInTime = new TimePair(1000);
        protected int maxHealth = 0;
        protected bool isDeploying = false;
        protected bool canFire = true;
        protected bool canMove = true;
        protected float firingRange = 1500;
        protected GameObject target;
        protected int movementSpeed = 100;
        /// <summary>
        /// This alpha is folded into textureColor on every Update; it ramps up during warp-in and
        /// is set to 255 by Enable.
        /// </summary>
        protected byte visibilityAlpha;
        protected float scale;
        protected int maxEnemyHealth = 0;
        protected int distanceFromEnemy = 100;
        protected float rotationRadians;
        protected float deltaRotation;
        protected float distance;
        protected GameEnemyManager gameEnemyManager = GameEnemyManager.Instance;
        protected bool isLinked = false;
        private GameObject enemy;
        private GameLink link = new GameLink();
        /// <summary>
        /// Sets how long the blue hit flash lasts, in milliseconds.
        /// </summary>
        private TimePair hitTime = new TimePair(100);
        /// <summary>
        /// A cooldown of 100 ms between smash damage applications from rams.
        /// </summary>
        private TimePair smashTime = new TimePair(100);
        /// <summary>
        /// A cooldown of 500 ms between glancing-blow popups and sounds.
        /// </summary>
        private TimePair glanceTime = new TimePair(500);

        private static string smashString = "Smash Attack";
        private static string glanceString = "Glancing Blow";
        private bool enemyHit = false;
        /// <summary>
        /// Guards body creation so a reused enemy keeps its existing body and geom when Initialize
        /// runs again.
        /// </summary>
        private bool initialized = false;
        protected string shipName = "ship";
        /// <summary>
        /// Built during Initialize, so it reflects shipName and objectValue as they were at that
        /// point.
        /// </summary>
        private string destroyedNormal;

        public bool IsLinked
        {
            // Reads the link's own state, not the isLinked field that Collide, DrawAdditive and
            // Update use.
            get { return link.Active; }
        }

        public int MaxEnemyHealth
        {
            get { return maxEnemyHealth; }
            set { maxEnemyHealth = value; }
        }

        public GameObject Target
        {
            get { return target; }
            set { target = value; }
        }

        public bool CanMove
        {
            get { return canMove; }
            set { canMove = value; }
        }

        public bool CanFire
        {
            get { return canFire; }
            set { canFire = value; }
        }

        public bool IsDeploying
        {
            get { return isDeploying; }
            set { isDeploying = value; }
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

        /// <summary>
        /// All movement forces go through here, so setting canMove to false freezes thrust without
        /// touching the body.
        /// </summary>
        public override void ApplyForce(Vector2 force)
        {
            if (canMove)
            {
                body.ApplyForce(force);
            }
        }

        public override int Health
        {
            get
            {
                return health;
            }
            set
            {
                // Only a decrease counts as a hit, so initial assignment from zero or healing does
                // not trigger the flash.
                if (health > value)
                {
                    EnemyHit();
                }
                health = value;
            }
        }

        /// <summary>
        /// Disables an existing body and geom so the enemy stays inert until warp-in calls Enable.
        /// It also resets the deployment state for reuse.
        /// </summary>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            if (body != null)
            {
                body.Enabled = false;
            }
            if (geom != null)
            {
                geom.CollisionEnabled = false;
            }
            // Subclasses must set Health before calling this, or the recorded maximum will be
            // stale.
            maxEnemyHealth = Health;
            scale = 0;
            visibilityAlpha = 0;
            active = true;
            isDeployed = false;
            isDeploying = false;
            // Points are ten times objectValue, so a value of 300 gives "Destroyed Carrier Frigate
            // 3000 pts".
            int normalPoints = objectValue * 10;
            var sb = new global::System.Text.StringBuilder();
            sb.Append("Destroyed ");
            sb.Append(shipName);
            sb.Append(" ");
            sb.Append(normalPoints.ToString());
            sb.Append(" pts");

            destroyedNormal = sb.ToString();

            link.Initialize(physicsSimulator, content);
        }

        /// <summary>
        /// Both current and maximum health are scaled and truncated to int; for example, 1500 *
        /// 1.25 gives 1875, and 300 * 0.33 gives 99.
        /// </summary>
        public virtual void SetEnemyHealthMultiplier(float multiplier)
        {
            health = (int)(health * multiplier);
            maxHealth = (int)(maxHealth * multiplier);
        }

        /// <summary>
        /// Looks up the nearest other enemy. Within distanceFromEnemy (100 by default), it pushes
        /// with -movementSpeed along the angle computed from this ship's position to that enemy's.
        /// </summary>
        protected virtual void AvoidEnemies()
        {
            enemy = GameEnemyManager.Instance.FindNearestEnemy(body.Position, this, out distance);
            if (enemy != null && distance < distanceFromEnemy)
            {
                rotationRadians = (float)GetRadianBetween2Vectors(body.Position, enemy.GetPosition());
                ApplyForce(GetVectorFromRadian(rotationRadians) * -movementSpeed);
            }
        }

        /// <summary>
        /// Makes the ship solid and fully visible; this is the end state of the warp-in.
        /// </summary>
        protected void Enable()
        {
            body.Enabled = true;
            geom.CollisionEnabled = true;
            isDeployed = true;
            visibilityAlpha = 255;
            scale = 1;
        }

        public virtual void WarpInUpdate(GameTime gameTime)
        {
            if (isDeploying && !IsDeployed)
            {
                warpInTime.Update(gameTime);
                // The scale follows a sine of total game time, swinging between -1 and 1 with a
                // period of about 1.05 s while warping.
                scale = (float)(Math.Sin(gameTime.TotalGameTime.TotalSeconds * 6));
                // Byte arithmetic: at 60 updates per second the 1000 ms warp adds about 120 before
                // Enable sets it to 255.
                visibilityAlpha += 2;

                if (warpInTime.IsTriggered(true))
                {
                    if (body != null)
                    {
                        Enable();
                    }
                    ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Warp, 500, Color.White, true);
                }
            }
        }

        /// <summary>
        /// Traces a polygon from the texture's pixel data, so box must already be loaded. Both
        /// Collide and collisionHandler are attached to the geom's collision event.
        /// </summary>
        public virtual void CreateBodyandGeomWith2DTextureGeom(PhysicsSimulator physicsSimulator, float mass)
        {
            if (initialized)
            {
                return;
            }
            else
            {
                initialized = true;
            }

            uint[] data = new uint[box.Width * box.Height];
            box.GetData(data);
            Vertices verts;
            verts = Vertices.CreatePolygon(data, box.Width, box.Height);
            body = BodyFactory.Instance.CreatePolygonBody(physicsSimulator, verts, mass);
            geom = GeomFactory.Instance.CreatePolygonGeom(physicsSimulator, body, verts, 0);
            geom.OnCollision += new CollisionEventHandler(Collide);
            geom.OnCollision += collisionHandler;
        }

        /// <summary>
        /// WrapAngle keeps the difference in [-pi, pi], so the ship turns the short way. The step
        /// is clamped to turnSpeed degrees per call; for example, 0.4 turns about 0.007 radians per
        /// update.
        /// </summary>
        protected void TurnTo(Vector2 target, float turnSpeed)
        {
            rotationRadians = (float)GetRadianBetween2Vectors(body.Position, target);
            deltaRotation = MathHelper.WrapAngle(rotationRadians - body.Rotation);
            body.Rotation += MathHelper.Clamp(deltaRotation, -MathHelper.ToRadians(turnSpeed), MathHelper.ToRadians(turnSpeed));
        }

        /// <summary>
        /// Same as TurnTo but aimed 180 degrees from the target, turning the ship's heading away
        /// from it.
        /// </summary>
        protected void TurnAway(Vector2 target, float turnSpeed)
        {
            rotationRadians = (float)GetRadianBetween2Vectors(body.Position, target);
            rotationRadians += MathHelper.ToRadians(180);
            deltaRotation = MathHelper.WrapAngle(rotationRadians - body.Rotation);
            body.Rotation += MathHelper.Clamp(deltaRotation, -MathHelper.ToRadians(turnSpeed), MathHelper.ToRadians(turnSpeed));
        }

        /// <summary>
        /// Only the first call starts deployment and plays the warp effect; Update then drives
        /// WarpInUpdate until Enable.
        /// </summary>
        public virtual void Deploy()
        {
            if (!isDeploying)
            {
                isDeploying = true;
                ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Warp, 1000, Color.White, true);
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Drawn around the texture centre with the warp-in scale, so the sprite stays
            // invisible until Initialize's zero scale changes.
            spriteBatch.Draw(box, body.Position, null, textureColor, body.Rotation, new Vector2(box.Width / 2, box.Height / 2), scale, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// The link is drawn only while isLinked is set.
        /// </summary>
        public virtual void DrawAdditive(SpriteBatch spriteBatch)
        {
            if (isLinked)
            {
                link.Draw(spriteBatch);
            }
        }

        protected void EnemyHit()
        {
            enemyHit = true;
        }

        /// <summary>
        /// The smash and glance cooldowns advance every frame. The flash holds CornflowerBlue until
        /// the 100 ms hit timer fires, then returns to white.
        /// </summary>
        protected void ProcessGettingHit(GameTime gameTime)
        {
            smashTime.Update(gameTime);
            glanceTime.Update(gameTime);
            if (enemyHit)
            {
                hitTime.Update(gameTime);
                textureColor = Color.CornflowerBlue;
                if (hitTime.IsTriggered(true))
                {
                    textureColor = Color.White;
                    enemyHit = false;
                }
            }
        }

        /// <summary>
        /// The order matters: warp-in first, then the death check, which returns before link, flash
        /// and alpha updates.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (IsDeploying && !IsDeployed)
            {
                WarpInUpdate(gameTime);
            }
            if (Health <= 0)
            {
                Destroy();
                return;
            }
            link.Update(gameTime);
            ProcessGettingHit(gameTime);
            // Alpha is applied after the flash colour is chosen, so a warping ship flashes at its
            // current transparency.
            textureColor = new Color(textureColor.R, textureColor.G, textureColor.B, visibilityAlpha);

            // Drops the link when the player is gone or undeployed while this enemy is linked.
            if (GamePlayer.Instance.Active == false || (GamePlayer.Instance.IsDeployed == false && isLinked == true))
            {
                Unlink();
            }
        }

        public virtual void DestroyEffects()
        {
            AudioManager.Instance.Play("Sound/GD_Explosion4");
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Enemy, 600, Color.White, true);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion, 400, Color.White, true);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Sphere, 800, Color.White, true);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Dust, 1500, Color.White, true);
            Camera.Instance.Shake(500, 4);
        }

        /// <summary>
        /// Awards objectValue * 10 points (300 becomes 3000, matching destroyedNormal), shows the
        /// popup and effects, then deactivates.
        /// </summary>
        public override void Destroy()
        {
            int normalPoints = objectValue * 10;
            GameScoreManager.Instance.Score += normalPoints;
            GameScoreManager.Instance.EnemyKilled();
            GameHUDManager.Instance.AddTextPopUp(body.Position, destroyedNormal, Color.Gold, 2000, 1.5f);
            DestroyEffects();
            CleanDestroy();
        }

        /// <summary>
        /// Deactivates and unlinks without awarding score or playing effects.
        /// </summary>
        public virtual void CleanDestroy()
        {
            Active = false;
            body.Enabled = false;
            Unlink();
        }

        public void Unlink()
        {
            link.Unlink();
            isLinked = false;
        }

        protected virtual void LinkEffects()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Ring, 200, Color.White, true);
        }

        protected virtual void CollideWithPlayer()
        {

        }

        protected virtual void CollideWithBase()
        {

        }

        /// <summary>
        /// The return value tells Farseer whether this contact gets a physical response: false lets
        /// the objects pass through.
        /// </summary>
        public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            // Fields and turrets never respond. The BaseType checks here and below match only
            // direct subclasses of the named types.
            if (geometry2.Tag.GetType() == typeof(GameField) || geometry2.Tag.GetType().BaseType == typeof(GameTurret))
            {
                return false;
            }

            // The player's gum drop bullet links this enemy to the player once; later hits pass
            // through.
            if (geometry2.Tag.GetType() == typeof(GameProjectileGumDropBullet))
            {
                if (!isLinked)
                {
                    isLinked = true;
                    link.CreateConnection(this, GamePlayer.Instance, false, false);
                    LinkEffects();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (geometry2.Tag.GetType() == typeof(GameProjectileBaseGumDropBullet))
            {
                // The base's gum drop bullet links this enemy to the base, using the extra 50 and
                // 20 connection arguments.
                if (!isLinked)
                {

                    isLinked = true;
                    link.CreateConnection(this, GameBase.Instance, false, false, 50, 20);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (geometry2.Tag is GameGumDrop || geometry2.Tag.GetType().BaseType == typeof(GamePowerUp))
            {
                // Only contacts deeper than 1.5 count toward the penetration total, and the rammer
                // loses 1 health per unit of it.
                float accumulatedPenetration = 0;
                foreach (Contact c in contactList)
                {
                    if (c.Separation < -1.5f)
                    {
                        accumulatedPenetration += (-c.Separation);
                    }
                }
                ((GameObject)geometry2.Tag).Health -= (int)(1 * accumulatedPenetration);

                if (smashTime.IsTriggered(true))
                {
                    // Smash damage is 80 per penetration unit, clamped to 0..500 and applied at
                    // most once per 100 ms. For example, separations of -2 and -1 give a total of
                    // 2 (the -1 is too shallow), so 160 damage is a smash worth 200 bonus points.
                    // A total of 1 gives 80 damage, which may show a glancing blow.
                    int smashDamage = (int)MathHelper.Clamp(80 * accumulatedPenetration, 0, 500);
                    Health -= smashDamage;
                    if (smashDamage > 100)
                    {
                        GameScoreManager.Instance.Score += 200;
                        GameScoreManager.Instance.Smashed();
                        GameHUDManager.Instance.AddTextPopUp(((GameObject)geometry2.Tag).GetPosition(), smashString, Color.Gold, 1500, 1.5f);
                        Camera.Instance.Shake(200, 4);
                        GameInputManager.Instance.AddRumble(0.8f, 200);
                        AudioManager.Instance.Play("Sound/GD_SmashBig");
                        ParticleManager.Instance.AddParticleExplosion(((GameObject)geometry2.Tag).GetPosition(), ExplosionType.SuperExplosion, 200, Color.White, true);
                        ParticleManager.Instance.AddParticleExplosion(((GameObject)geometry2.Tag).GetPosition(), ExplosionType.Missile, 400, Color.White, true);
                    }
                    else if (glanceTime.IsTriggered(true))
                    {
                        GameHUDManager.Instance.AddTextPopUp(((GameObject)geometry2.Tag).GetPosition(), glanceString, Color.Red, 1000, 1.5f);
                        AudioManager.Instance.Play("Sound/GD_Smash");
                        ParticleManager.Instance.AddParticleExplosion(((GameObject)geometry2.Tag).GetPosition(), ExplosionType.Missile, 400, Color.White, true);
                    }
                }
            }
            else if (geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectPlayer))
            {
                // Linked enemies take 10% more from player shots, truncated; for example, 25
                // damage becomes 27.
                if (isLinked)
                {
                    Health -= (int)(((GameObject)geometry2.Tag).Damage * 1.1f);
                }
                else
                {
                    Health -= ((GameObject)geometry2.Tag).Damage;
                }
                return true;
            }
            else if (geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectEnemy))
            {
                // Enemy projectiles only collide after they have turned coat.
                if (((GameProjectileObjectEnemy)geometry2.Tag).TurnCoat)
                {
                    return true;
                }
                return false;
            }
            else if (geometry2.Tag.GetType().BaseType == typeof(GameEnemyObject))
            {
                // Other enemies pass through each other; separation comes from AvoidEnemies
                // instead.
                return false;
            }
            else if (geometry2.Tag.GetType() == typeof(GamePlayer))
            {
                // Hits the player hook and then falls through to a normal collision response.
                CollideWithPlayer();
            }
            else if (geometry2.Tag.GetType() == typeof(GameBase))
            {
                // Hits the base hook and then falls through to a normal collision response.
                CollideWithBase();
            }

            return true;
        }
    }
}

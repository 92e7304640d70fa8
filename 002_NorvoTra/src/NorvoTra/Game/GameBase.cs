/*
 * Runs the player's home base as one shared physics object that warps in, fights, heals the docked
 * player and warps out when the level is won. Update drives everything each frame. It advances the
 * warp-in and warp-out animations and the hit flash, then, only while deployed, runs health,
 * power-up dispensing, grinders, movement toward the current order's target and wall avoidance.
 * Initialize must run first, because it builds the body and geom that almost every other method
 * dereferences. EnableBase resets the state and calls Deploy, which starts the warp-in. Flags such
 * as baseHit and gumDropDeployed are set here and consumed once by the read-and-clear query
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using NorvoTra.System;
using NorvoTra.Game;

namespace NorvoTra.Game
{
    //All items that contain a logic of being, can interact, and detect collitions
    //will be child classes of GameObject.
    class GameBase : GameObject
    {
        /// <summary>
        /// One shared base, created when the type is first used; Initialize still has to be called
        /// before the body exists.
        /// </summary>
        private static readonly GameBase instance = new GameBase();

        public static GameBase Instance
        {
            get { return instance; }
        }

        private FarseerGames.FarseerPhysics.Collisions.Geom geom;
        private ContentManager content;
        private GameInputManager input;
        private PhysicsSimulator physicsSimulator;
        private ParticleManager particleManager = ParticleManager.Instance;
        private List<GameTurret> turrets = new List<GameTurret>();
        private GameObject targetObject;
        /// <summary>
        /// Gap between releasing queued power-ups, so several queued at once come out one per
        /// trigger instead of all together.
        /// </summary>
        private TimePair powerUpDeploymentTime = new TimePair(1000);
        private Vector2 startPosition = new Vector2(0, 0);
        private bool invulnerable = false;
        /// <summary>
        /// Force magnitude used for thrust, wall pushes (times 1.5) and enemy avoidance.
        /// </summary>
        float movementSpeed = 1000;
        private int maxHealth = 500;
        private bool playerWon = false;
        protected bool isLinked = false;

        public bool IsLinked
        {
            get { return isLinked; }
            set { isLinked = value; }
        }
        private float rotationRadians = 0f;
        private Vector2 target;
        private float deltaRotation;
        /// <summary>
        /// Maximum turn per update, so the base swings toward targets gradually instead of
        /// snapping.
        /// </summary>
        private float rotationSpeed = MathHelper.ToRadians(0.65f);
        private TimePair moveTicker = new TimePair(2000);
        private bool baseCanMove = false;
        private TimePair warpTime = new TimePair(1500);
        private bool isDeploying = false;
        private bool isLeaving = false;
        private bool launchPlayer = false;
        /// <summary>
        /// Shared by the base sprite, turrets and grinders; it grows from 0 to 1 on warp-in and
        /// shrinks back on warp-out.
        /// </summary>
        private float scale = 0f;
        private byte visibilityAlpha = 0;
        private TimePair powerUpReleaseTime = new TimePair(30000);
        private int powerUpReleaseCount = 0;
        private TimePair messageSinceLastTimeAttacked = new TimePair(60000);
        private bool baseHit = false;
        private TimePair playerHealTicker = new TimePair(1000);
        private bool gumDropDeployed = false;
        private BaseOrders baseOrders = BaseOrders.Stop;
        private int powerUpDeploymentCount = 0;
        /// <summary>
        /// How close the base stops short of its target; set per order in UpdateBaseMovement.
        /// </summary>
        private float holdDistance = 100;
        private GameLink gameLink = new GameLink();
        private TimePair hitTime = new TimePair(200);
        private Color baseColor = Color.White;

        /// <summary>
        /// Debris multiple that triggers a power-up; 0 turns off both the debris-based and the
        /// timed release in UpdatePowerUpDispensing.
        /// </summary>
        public int PowerUpReleaseCount
        {
            get { return powerUpReleaseCount; }
            set { powerUpReleaseCount = value; }
        }
        private List<GameBaseGrinder> grinders = new List<GameBaseGrinder>();



        public List<GameTurret> TurretList
        {
            get { return turrets; }
            set { turrets = value; }
        }

        public int MaxHealth
        {
            get { return maxHealth; }
        }
        /// <summary>
        /// Any decrease is reported as damage and flags a hit before the invulnerability check, so
        /// the red flash and score still happen while invulnerable; only the stored value is
        /// protected. Increases are capped at maxHealth, e.g. 480 + 50 stores 500.
        /// </summary>
        public override int Health
        {
            get { return base.health; }
            set
            {
                if ((base.health > value))
                {
                    GameScoreManager.Instance.DamageReceived(base.health - value);
                    BaseHit();
                }
                if (invulnerable)
                    return;
                base.health = value;
                if (base.health > maxHealth)
                    base.health = maxHealth;
            }
        }
        public bool PlayerWon
        {
            get { return playerWon; }
            set { playerWon = value; }
        }

        public FarseerGames.FarseerPhysics.Dynamics.Body BaseBody
        {
            get { return body; }
            set { body = value; }
        }
        public FarseerGames.FarseerPhysics.Collisions.Geom BaseGeom
        {
            get { return geom; }
            set { geom = value; }
        }

        public override void SetPosition(Vector2 position)
        {
            body.Position = position;
        }

        public override float GetRotation()
        {
            return body.Rotation;
        }

        public override void SetLinearVelocity(Vector2 velocity)
        {
            body.LinearVelocity = velocity;
        }

        public override void Destroy()
        {
        }

        public override void CollisionGroup(int collisionGroup)
        {
        }

        public override Vector2 GetPosition()
        {
            return body.Position;
        }

        public BaseOrders BaseOrders
        {
            get { return baseOrders; }
        }
        /// <summary>
        /// Read-and-clear: returns true once per power-up queued by UpdatePowerUpDispensing, then
        /// false until the next one.
        /// </summary>
        public bool IsPowerUpDeployed()
        {
            if (gumDropDeployed)
            {
                gumDropDeployed = false;
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Read-and-clear on the same flag that ProcessGettingHit uses to run the red flash.
        /// </summary>
        public bool IsBaseHit()
        {
            if (baseHit)
            {
                baseHit = false;
                return true;
            }
            else
            {
                return false;
            }
        }
        protected void BaseHit()
        {
            baseHit = true;
        }
        /// <summary>
        /// While a hit is pending, the base is tinted red and hitTime runs; when it triggers, the
        /// tint returns to white and the flag clears, so each hit gives one short flash.
        /// </summary>
        protected void ProcessGettingHit(GameTime gameTime)
        {
            if (baseHit)
            {
                hitTime.Update(gameTime);
                baseColor = Color.Red;
                if (hitTime.IsTriggered(true))
                {
                    baseColor = Color.White;
                    baseHit = false;
                }
            }
        }

        /// <summary>
        /// Docking means the player is within 100 units of the base centre, measured strictly.
        /// </summary>
        public bool IsPlayerInDockingAreaOfBase()
        {
            if (Vector2.Distance(body.Position, GamePlayer.Instance.GetPosition()) < 100)
                return true;
            else
                return false;
        }
        public bool IsPlayerBeingHealed()
        {
            if (IsPlayerInDockingAreaOfBase() && GamePlayer.Instance.Health < GamePlayer.Instance.MaxHealth)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Starts the warp-in only once; WarpInUpdate does the actual fade-in until the base is
        /// deployed.
        /// </summary>
        public void Deploy()
        {
            if (!isDeploying)
            {

                isDeploying = true;

                particleManager.AddParticleExplosion(body.Position, ExplosionType.Warp, 1000, Color.White, true);
            }
        }
        /// <summary>
        /// Begins the warp-out only after the level is won and the base is deployed. It parks the
        /// player on the base, freezes its controls and physics and drops its links, then restarts
        /// warpTime so WarpOutUpdate times the exit from now.
        /// </summary>
        private void PlayerWin()
        {
            if (GameLevelManager.Instance.PlayerWon && !isLeaving && isDeployed)
            {
                isLeaving = true;
                particleManager.AddParticleExplosion(body.Position, ExplosionType.Warp, 1000, Color.White, true);
                GamePlayer.Instance.PlayerBody.Position = body.Position;
                GamePlayer.Instance.DisableControls();
                GamePlayer.Instance.Body.Enabled = false;
                GamePlayer.Instance.ReleaseAllLinks();
                warpTime.Reset();
            }
        }
        /// <summary>
        /// Each call grows scale by 0.02 and alpha by 2, so scale reaches 1 after 50 calls and
        /// alpha reaches 255 after 128; whichever is unfinished is snapped to full when warpTime
        /// triggers. Physics and collision turn on only at that point.
        /// </summary>
        public void WarpInUpdate(GameTime gameTime)
        {
            if (isDeploying && !IsDeployed)
            {

                warpTime.Update(gameTime);

                scale = Math.Min(scale + 0.02f, 1);
                visibilityAlpha = (byte)Math.Min(visibilityAlpha + 2, 255);
                if (warpTime.IsTriggered(true) && body != null)
                {
                    body.Enabled = true;
                    geom.CollisionEnabled = true;
                    launchPlayer = true;
                    isDeploying = false;
                    isDeployed = true;
                    visibilityAlpha = 255;
                    scale = 1f;

                }
                foreach (GameTurret turret in turrets)
                {
                    turret.Scale = scale;
                }
            }
            // Handled in the same call that finished the warp, so the player launches and the
            // orders switch to Attack the moment the base becomes solid.
            if (launchPlayer)
            {
                launchPlayer = false;
                GameHUDManager.Instance.AddTextPopUp(body.Position, "Destroy All Enemies", Color.AliceBlue, 2500, 3f);
                GamePlayer.Instance.LaunchPlayer();
                baseOrders = BaseOrders.Attack;
            }

        }
        /// <summary>
        /// Mirror of the warp-in: the base, the player and the turrets all shrink and fade
        /// together, and turrets are told not to fire on every call. When warpTime triggers, both
        /// base and player are disabled and playerWon is set, which is what the rest of the game
        /// reads as the finished win.
        /// </summary>
        public void WarpOutUpdate(GameTime gameTime)
        {
            if (isLeaving && IsDeployed)
            {

                warpTime.Update(gameTime);
                scale = Math.Max(scale - 0.02f, 0);
                visibilityAlpha = (byte)Math.Max(visibilityAlpha - 2, 0);
                GamePlayer.Instance.Scale = scale;
                if (warpTime.IsTriggered(true))
                {
                    if (body != null)
                    {
                        body.Enabled = false;
                        geom.CollisionEnabled = false;
                        isDeployed = false;
                        visibilityAlpha = 0;
                        scale = 0f;
                        DisableBase();
                        GamePlayer.Instance.DisablePlayer();
                        playerWon = true;
                    }
                    particleManager.AddParticleExplosion(body.Position, ExplosionType.Warp, 500, Color.White, true);
                }
                foreach (GameTurret turret in turrets)
                {
                    turret.Scale = scale;
                    turret.CanFire = false;
                }
            }
        }

        /// <summary>
        /// Clearing the target forces UpdateBaseMovement to pick one for the new order on its next
        /// run. The modulo wraps the last order back to the first enum value, so repeated calls
        /// cycle through every order.
        /// </summary>
        public void CycleBaseOrders()
        {
            targetObject = null;

            baseOrders = (BaseOrders)(((int)baseOrders + 1) % (int)BaseOrders.TotalNumber);
        }

        /// <summary>
        /// Builds the collision polygon from the texture's pixel data, so box must already be
        /// loaded, as Initialize does. Both Collide and the inherited collisionHandler are
        /// attached, and both run on every contact.
        /// </summary>
        public void CreateBodyandGeomWith2DTextureGeom(PhysicsSimulator physicsSimulator)
        {
            uint[] data = new uint[box.Width * box.Height];
            box.GetData<uint>(data);
            Vertices textureVertices = FarseerGames.FarseerPhysics.Collisions.Vertices.CreatePolygon(data, box.Width, box.Height);
            body = FarseerGames.FarseerPhysics.Factories.BodyFactory.Instance.CreatePolygonBody(physicsSimulator, textureVertices, 45);
            geom = FarseerGames.FarseerPhysics.Factories.GeomFactory.Instance.CreatePolygonGeom(physicsSimulator, body, textureVertices, 0f);
            geom.OnCollision += new FarseerGames.FarseerPhysics.Collisions.CollisionEventHandler(Collide);
            geom.OnCollision += collisionHandler;

        }

        /// <summary>
        /// Attaches four grinders at fixed offsets from the base's current position, in two pairs
        /// mirrored across the base's horizontal axis: (+52,∓23) and (+80,−48/+50). Within each
        /// pair the grind direction is opposite. The list is cleared rather than destroyed here, so
        /// DestroyGrinders must have run first, as DisableBase does.
        /// </summary>
        public void CreateGrinders()
        {
            grinders.Clear();

            GameBaseGrinder tempGrinder = new GameBaseGrinder();
            tempGrinder.Initialize(physicsSimulator, content);
            tempGrinder.SetPosition(new Vector2(body.Position.X + 52, body.Position.Y - 23));
            tempGrinder.ConntecToBody(body);
            tempGrinder.GrindLeft = true;
            grinders.Add(tempGrinder);

            tempGrinder = new GameBaseGrinder();
            tempGrinder.Initialize(physicsSimulator, content);
            tempGrinder.SetPosition(new Vector2(body.Position.X + 80, body.Position.Y - 48));
            tempGrinder.ConntecToBody(body);
            tempGrinder.GrindLeft = false;
            grinders.Add(tempGrinder);

            tempGrinder = new GameBaseGrinder();
            tempGrinder.Initialize(physicsSimulator, content);
            tempGrinder.SetPosition(new Vector2(body.Position.X + 52, body.Position.Y + 23));
            tempGrinder.ConntecToBody(body);
            tempGrinder.GrindLeft = false;
            grinders.Add(tempGrinder);

            tempGrinder = new GameBaseGrinder();
            tempGrinder.Initialize(physicsSimulator, content);
            tempGrinder.SetPosition(new Vector2(body.Position.X + 80, body.Position.Y + 50));
            tempGrinder.ConntecToBody(body);
            tempGrinder.GrindLeft = true;
            grinders.Add(tempGrinder);
        }

        /// <summary>
        /// Destroys each grinder but leaves them in the list until CreateGrinders clears it.
        /// </summary>
        public void DestroyGrinders()
        {
            foreach (GameBaseGrinder grinder in grinders)
            {
                grinder.CleanDestroy();
            }
        }

        public void UpdateGrinders(GameTime gameTime)
        {
            foreach (GameBaseGrinder grinder in grinders)
            {
                grinder.Update(gameTime);
            }
        }

        /// <summary>
        /// Scale is set after drawing, so a grinder shows the base's scale from the previous frame.
        /// </summary>
        public void DrawGrinders(SpriteBatch spriteBatch)
        {
            foreach (GameBaseGrinder grinder in grinders)
            {
                grinder.Draw(spriteBatch);
                grinder.Scale = scale;
            }
        }

        /// <summary>
        /// Stops the body dead and tears down links and grinders; it is used both on death and at
        /// the end of the warp-out.
        /// </summary>
        public void DisableBase()
        {
            body.Enabled = false;
            body.LinearVelocity = Vector2.Zero;
            IsDeployed = false;
            Unlink();
            DestroyGrinders();
        }
        /// <summary>
        /// Resets everything a fresh deployment needs, including full health, Stop orders and zero
        /// scale so the warp-in grows from nothing, then starts the warp via Deploy and rebuilds
        /// the grinders. Deploy does nothing if a warp-in is already running.
        /// </summary>
        public void EnableBase()
        {
            body.Enabled = true;
            body.ApplyAngularImpulse(1f);
            baseColor = Color.White;
            Active = true;
            health = maxHealth;
            scale = 0f;
            isLeaving = false;

            playerWon = false;
            launchPlayer = false;
            baseOrders = BaseOrders.Stop;
            messageSinceLastTimeAttacked.CurrentTime = messageSinceLastTimeAttacked.MaxTime;
            powerUpReleaseTime.Reset();
            Deploy();
            CreateGrinders();
        }
        /// <summary>
        /// The level is treated as centred on the origin, so each edge is at ±half the level size.
        /// With a level 4000 wide, the push starts at X ≥ 1850 or X ≤ −1850. Near a corner both
        /// axes push, and each push is movementSpeed × 1.5 = 1500.
        /// </summary>
        private void AvoidWalls()
        {
            float wallSize = 150f;
            Vector2 tempForce = new Vector2();
            if (Body.Position.X >= GameLevelManager.Instance.MapDetails.LevelSize.X / 2 - wallSize)
            {
                tempForce.X -= movementSpeed;
            }
            if (Body.Position.X <= -GameLevelManager.Instance.MapDetails.LevelSize.X / 2 + wallSize)
            {
                tempForce.X += movementSpeed;
            }
            if (Body.Position.Y >= GameLevelManager.Instance.MapDetails.LevelSize.Y / 2 - wallSize)
            {
                tempForce.Y -= movementSpeed;
            }
            if (Body.Position.Y <= -GameLevelManager.Instance.MapDetails.LevelSize.Y / 2 + wallSize)
            {
                tempForce.Y += movementSpeed;
            }
            // Near a wall the base retargets the player, so it heads back toward the play area
            // instead of into the wall.
            if (tempForce.X != 0 || tempForce.Y != 0)
            {
                targetObject = GamePlayer.Instance;
            }
            ApplyForce(tempForce * 1.5f);
        }
        /// <summary>
        /// Acts only when the nearest enemy is within 600 units. It thrusts along the angle that
        /// GetRadianBetween2Vectors gives from the base to that enemy, at full movementSpeed.
        /// </summary>
        private void AvoidEnemies()
        {
            float closestEnemy;
            float buffer = 600;
            GameEnemyObject tempEnemy = GameEnemyManager.Instance.FindNearestEnemy(body.Position, null, out closestEnemy);
            if (tempEnemy != null && closestEnemy < buffer)
            {
                rotationRadians = (float)GetRadianBetween2Vectors(body.Position, tempEnemy.GetPosition());
                ApplyForce(GetVectorFromRadian(rotationRadians) * movementSpeed);
            }
        }
        /// <summary>
        /// Returning false makes Farseer ignore the contact. Enemy projectiles hurt the base and
        /// collide, except turncoat ones, which pass through. Power-ups, player projectiles, the
        /// player and grinders pass through without effect. Projectile and power-up checks compare
        /// the tag's immediate base type, so only direct subclasses match.
        /// </summary>
        public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            if (geometry2.Tag != null && geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectEnemy))
            {
                if (!((GameProjectileObjectEnemy)geometry2.Tag).TurnCoat)
                {
                    Health -= ((GameObject)geometry2.Tag).Damage;
                    return true;
                }
                else
                    return false;
            }
            else if (geometry2.Tag != null && (geometry2.Tag.GetType().BaseType == typeof(GamePowerUp) ||
                geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectPlayer) ||
                geometry2.Tag.GetType() == typeof(GamePlayer) ||
                geometry2.Tag.GetType() == typeof(GameBaseGrinder)))
                return false;
            
            return true;
        }
        /// <summary>
        /// Must run before Update or Draw, because it creates the body and geom they use. Collision
        /// group 1 stops contacts with other geoms in that group. The Tag lets other objects'
        /// collision handlers recognise the base.
        /// </summary>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            
            this.input = GameInputManager.Instance;
            this.content = content;
            this.physicsSimulator = physicsSimulator;
            box = content.Load<Texture2D>(@"Player/Base");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator);
            body.LinearDragCoefficient = 15.5f;
            body.RotationalDragCoefficient = 40f;
            body.IgnoreGravity = true;
            body.Mass = 45;
            geom.CollisionResponseEnabled = true;
            geom.CollisionGroup = 1;
            playerHealTicker.Reset();
            gameLink.Initialize(physicsSimulator, content);
            geom.Tag = this;
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (!Active)
                return;

            DrawGrinders(spriteBatch);

            // Drawn around the texture centre, so body.Position is the sprite's middle; alpha
            // comes from the warp fade, and the tint comes from the hit flash.
            spriteBatch.Draw(box, body.Position,
                        null,
                        new Color(baseColor.R, baseColor.G, baseColor.B, visibilityAlpha),
                        body.Rotation,
                        new Vector2(box.Width / 2, box.Height / 2),
                        scale,
                        SpriteEffects.None,
                        0.0f);
            if (isLinked)
                gameLink.Draw(spriteBatch);

        }
        public override void ApplyForce(Vector2 force)
        {
            body.ApplyForce(force);
        }
        /// <summary>
        /// F2 toggles invulnerability on the key's press edge only, so holding it does not flip
        /// every frame.
        /// </summary>
        private void UpdateHealth(GameTime gameTime)
        {
            if (input.Input.CurrentKeyboardState.IsKeyDown(Keys.F2) &&
                !input.Input.LastKeyboardState.IsKeyDown(Keys.F2))
            {
                if (invulnerable)
                {
                    invulnerable = false;
                }
                else
                {
                    invulnerable = true;
                }
            }
            // On death it scatters 10 explosions at random points within the sprite bounds and
            // drops gum drops scaled by the player's debris count. It then shakes the camera and
            // disables the base. Clearing Active makes this run once.
            if (Health <= 0 && Active)
            {
                Health = 0;
                Random random = new Random();

                for (int i = 0; i < 10; i++)
                {
                    Vector2 tempPosition = body.Position;
                    tempPosition.X += random.Next(-box.Width / 2, box.Width / 2);
                    tempPosition.Y += random.Next(-box.Height / 2, box.Height / 2);
                    particleManager.AddParticleExplosion(tempPosition, ExplosionType.Enemy, 600, Color.White, true);
                }
                GameGumDropManager.Instance.AddGumDropExplosion(Instance.GetPosition(), GamePlayer.Instance.GetDebrisCount());
                Camera.Instance.Shake(1000, 8);
                DisableBase();
                Active = false;
            }
            // While the damaged player is docked, turrets hold fire and the player gains 5 health
            // each time playerHealTicker triggers. During the warp-out this branch is skipped, so
            // WarpOutUpdate's turret shutdown is not undone.
            if (IsPlayerBeingHealed() && !isLeaving)
            {
                playerHealTicker.Update(gameTime);
                SetShipTurretsCanFire(false);
                if (playerHealTicker.IsTriggered(true))
                {
                    GameHUDManager.Instance.AddTextPopUp(body.Position, "Repairing Ship", Color.Green, 700, 1f);
                    GamePlayer.Instance.Health += 5;
                    particleManager.AddParticleExplosion(Instance.GetPosition(), ExplosionType.Ring, 1000, Color.Red, true);
                    particleManager.AddParticleExplosion(Instance.GetPosition(), ExplosionType.Ring, 1200, Color.White, false);
                    particleManager.AddParticleExplosion(Instance.GetPosition(), ExplosionType.Sphere, 800, Color.White, false);
                }
            }
            else if (!isLeaving)
            {
                SetShipTurretsCanFire(true);
            }
        }

        private void SetShipTurretsCanFire(bool status)
        {
            for (int i = 0; i < turrets.Count; i++)
            {
                turrets[i].CanFire = status;
            }
        }

        /// <summary>
        /// Power-ups are queued in powerUpDeploymentCount from two sources and released one per
        /// powerUpDeploymentTime trigger. The first source is the player's debris count hitting a
        /// multiple of powerUpReleaseCount. For example, with a release count of 20, debris 40
        /// queues one and is bumped to 45. The second source is each trigger of powerUpReleaseTime.
        /// </summary>
        private void UpdatePowerUpDispensing(GameTime gameTime)
        {

            if ((GamePlayer.Instance.GetDebrisCount() != 0) && (powerUpReleaseCount != 0) && ((GamePlayer.Instance.GetDebrisCount() % powerUpReleaseCount) == 0))
            {
                GamePlayer.Instance.AddDebrisCount(5);
                powerUpDeploymentCount += 1;
                gumDropDeployed = true;
            }
            if (PowerUpReleaseCount != 0)
            {
                powerUpReleaseTime.Update(gameTime);
                if (powerUpReleaseTime.IsTriggered(true))
                {
                    powerUpDeploymentCount += 1;
                    gumDropDeployed = true;
                }
            }
            if (powerUpDeploymentCount > 0)
            {
                powerUpDeploymentTime.Update(gameTime);
                if (powerUpDeploymentTime.IsTriggered(true))
                {
                    GameGumDropManager.Instance.AddRandomPowerUp(body.Position);
                    GameHUDManager.Instance.AddTextPopUp(body.Position, "Power Up Released", Color.White, 1500, 1f);
                    powerUpDeploymentCount -= 1;
                }
            }
        }

        /// <summary>
        /// A new target is chosen when there is none, it died, the base is stopped, or moveTicker
        /// fires; the Stop order therefore re-evaluates every frame. A null result, such as Attack
        /// with no enemies left, falls back to the player.
        /// </summary>
        private void UpdateBaseMovement(GameTime gameTime)
        {
            moveTicker.Update(gameTime);
            if (targetObject == null || !targetObject.Active || !baseCanMove || moveTicker.IsTriggered(true))
            {
                switch (baseOrders)
                {
                    case BaseOrders.Attack:
                        targetObject = GameEnemyManager.Instance.FindNearestEnemy(body.Position);
                        baseCanMove = true;
                        holdDistance = 50;
                        break;
                    case BaseOrders.Follow:
                        targetObject = GamePlayer.Instance;
                        baseCanMove = true;
                        holdDistance = 100;
                        break;
                    case BaseOrders.Harvest:
                        targetObject = GameGumDropManager.Instance.FindNearestHarvestableGumDrop(body.Position);
                        baseCanMove = true;
                        holdDistance = 0;
                        break;
                    case BaseOrders.Stop:
                        baseCanMove = false;
                        holdDistance = 0;
                        break;
                }
            }
            if (targetObject == null)
            {
                targetObject = GamePlayer.Instance;
            }
            if ((targetObject != null) && baseCanMove)
            {
                target = targetObject.GetPosition();
                rotationRadians = (float)GetRadianBetween2Vectors(body.Position, target);
                // WrapAngle picks the shorter way round. With the clamp at 0.65°, a target 90° off
                // takes about 139 updates to face.
                deltaRotation = MathHelper.WrapAngle(rotationRadians - body.Rotation);
                body.Rotation += MathHelper.Clamp(deltaRotation, -rotationSpeed, rotationSpeed);
                // Thrust is along the current facing, not straight at the target, so the base
                // moves in an arc while turning. It stops pushing once within holdDistance.
                if (Vector2.Distance(target, body.Position) > holdDistance)
                    ApplyForce(GetVectorFromRadian(body.Rotation) * movementSpeed);
            }
        }

        /// <summary>
        /// Order matters: the warp and flash animations run even when the base is not deployed, and
        /// the win check can start the warp-out before the deployed-only logic. AvoidWalls runs
        /// after movement, so its retarget to the player overrides the order's target near edges.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            messageSinceLastTimeAttacked.Update(gameTime);
            WarpInUpdate(gameTime);
            WarpOutUpdate(gameTime);
            gameLink.Update(gameTime);
            ProcessGettingHit(gameTime);
            // Links are dropped when the player dies or is no longer deployed, so the base never
            // stays tied to a missing ship.
            if (!GamePlayer.Instance.Active || (!GamePlayer.Instance.IsDeployed && isLinked))
            {
                Unlink();
            }
            if (GameLevelManager.Instance.PlayerWon && IsPlayerInDockingAreaOfBase())
            {
                PlayerWin();
            }
            if (isDeployed)
            {
                UpdateHealth(gameTime);
                UpdatePowerUpDispensing(gameTime);
                UpdateGrinders(gameTime);
                UpdateBaseMovement(gameTime);
                AvoidWalls();
            }
            else
                return;
        }

        public void Unlink()
        {
            gameLink.Unlink();
            isLinked = false;
        }
    }
}

/*
 * Drives the one player ship: a Farseer body and polygon geom traced from the ship sprite's
 * pixels, steered by mouse and keyboard or gamepad, and drawn as a tinted, rotated sprite. Update
 * is the hub: it advances weapon timers, power-ups, debug keys and queued debris, then the launch
 * delay and the death check, and it reads input only while the ship is active, launched and has
 * controls enabled. Calls go Initialize once, then EnablePlayer to respawn at the base, then
 * LaunchPlayer, and control arrives when launchTime triggers. Collide and the Health setter share
 * one damage path that reports to the score manager and flashes the ship red.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using NorvoTra.System;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;

namespace NorvoTra.Game
{
    class GamePlayer : GameObject
    {
        /// <summary>
        /// The single shared instance lives for the whole program, so EnablePlayer has to reset
        /// health, play time, scale and smashes for each new run.
        /// </summary>
        private static readonly GamePlayer instance;

        ParticleManager particleManager = ParticleManager.Instance;
        Geom geom;
        ContentManager content;
        GameInputManager input;
        PhysicsSimulator physicsSimulator;
        ParticleEmitterLinePlayer particleEmitter;

        float speedModifier = 1.0f;
        int maxHealth = 180;

        float maxSpeed = 1500;
        bool enableControls = true;
        float playerScale = 1.0f;
        Color playerColor = Color.White;
        bool isVisible = true;

        Vector2 screenCenter = new Vector2();


        /// <summary>
        /// Interval timers: each is advanced with Update and polled with IsTriggered(true) to space
        /// out shots, the launch delay, the red hit flash and collision smashes.
        /// </summary>
        TimePair mainWeaponShotFrequency = new TimePair(1000);
        TimePair secondaryWeaponShotFrequency = new TimePair(500);
        TimePair launchTime = new TimePair(1000);
        TimePair hitTime = new TimePair(500);
        TimePair smashTime = new TimePair(1000);
        TimePair missileWeaponShotFrequency = new TimePair(1000);
        /// <summary>
        /// Where Initialize places the body; EnablePlayer later moves it to the base's position.
        /// </summary>
        Vector2 startPosition = new Vector2(512, 384);

        int debrisCount;
        /// <summary>
        /// Debris waiting to be added to debrisCount. Update moves one unit per frame, so
        /// AddDebrisCount(5) shows up over five updates.
        /// </summary>
        int debrisCountQueue;
        float angleOfJoyStick;
        TimeSpan totalTimePlayed;

        /// <summary>
        /// Set by any move or thrust method during the current frame and cleared by Particles, so
        /// the exhaust spews only on frames with movement input.
        /// </summary>
        bool playerInitiatedMovement;
        bool invulnerable;

        /// <summary>
        /// playerHasControl is granted by the launch timer, while enableControls is a separate
        /// on/off switch. Input is read only when both are true.
        /// </summary>
        bool playerHasControl;
        bool playerLaunching;
        bool isCollectingDebris;
        bool playerHit;

        Vector2 playerTarget;

        protected float rotationRadians = 0f;
        protected float deltaRotation = 0f;

        private Microsoft.Xna.Framework.Game game;

        List<GamePowerUpSmash> smashes = new List<GamePowerUpSmash>();


        /// <summary>
        /// Runs once before the class is first used, so Instance is never null, although geom stays
        /// null until Initialize runs.
        /// </summary>
        static GamePlayer() {
            instance = new GamePlayer();
        }

        public static GamePlayer Instance {
            get { return instance; }
        }

        public bool PlayerHasControl
        {
            get { return playerHasControl; }
        }

        public Microsoft.Xna.Framework.Game Game
        {
            get { return game; }
            set { game = value; }
        }

        public int MaxHealth
        {
            get { return maxHealth; }
        }

        public TimeSpan TotalTimePlayed
        {
            get { return totalTimePlayed; }
        }

        public bool IsCollectingDebris
        {
            get { return isCollectingDebris; }
        }

        public int GetDebrisCount()
        {
            return debrisCount;
        }

        /// <summary>
        /// Only queues the amount. Update moves it into debrisCount one unit per frame, and
        /// GetDebrisCount returns that count.
        /// </summary>
        public void AddDebrisCount(int value)
        {
           debrisCountQueue += value;
        }


        public Vector2 PlayerTarget
        {
            get { return playerTarget; }
            set { playerTarget = value; }
        }

        public override int Health
        {
            get { return health; }
            // While invulnerable, every assignment is ignored, including healing. A drop is
            // reported as damage and starts the hit flash, while a rise is only capped. Example:
            // from 180, setting 150 reports 30 damage; setting 200 stores 180.
            set
            {
                if(invulnerable)
                {
                    return;
                }

                //Health was lost prior to recieving the message
                if (health > value)
                {
                    GameScoreManager.Instance.DamageReceived((health - value));
                    PlayerHit();

                }

                health = value;

                if (health > maxHealth)
                {
                    health = maxHealth;
                }
            }
        }

        public float Scale
        {
            get { return playerScale; }
            set { playerScale = value; }
        }

        public Body PlayerBody
        {
            get { return body; }
            set { body = value; }
        }



        public Geom PlayerGeom
        {
            get { return geom;}
            set { geom = value; }
        }

        /// <summary>
        /// Reads and writes the physics body directly, so it needs the body created by Initialize.
        /// </summary>
        public Vector2 Position
        {
            get { return body.Position; }
            set { body.Position = value; }
        }

        public override float GetRotation()
            {
                return body.Rotation;
            }



        /// <summary>
        /// Applies the per-frame effect of each power-up currently linked through the gum drop
        /// manager. gameTime is not used.
        /// </summary>
        private void UpdatePowerUps(GameTime gameTime)
        {
            foreach (GamePowerUp powerUp in GameGumDropManager.Instance.GetListOfLinkedPowerUps())
            {
                powerUp.PowerUpOverTime();
            }
        }

            public override void ApplyForce(Vector2 force)
            {
                body.ApplyForce(force);
            }

            /// <summary>
            /// Must run after box is loaded, because the texture's pixels are read into a uint
            /// array and traced into the polygon used for both body and geom. Initialize then
            /// replaces the mass of 100 given here with 1. Both Collide and collisionHandler are
            /// attached to the geom's collision event.
            /// </summary>
            public void CreateBodyandGeomWith2DTextureGeom(PhysicsSimulator physicsSimulator)
            {

                uint[] data = new uint[box.Width * box.Height];
                //Retrieve the sprites texture data for our height map.
                box.GetData<uint>(data);

                //Create the vertices using the sprite's dimensions and texture data to calculate the edge of the sprite.
                Vertices vertices = Vertices.CreatePolygon(data, box.Width, box.Height);

                //Create a dynamic body.
                body = BodyFactory.Instance.CreatePolygonBody(physicsSimulator, vertices, 100f);

                //Create the geom.
                geom = GeomFactory.Instance.CreatePolygonGeom(physicsSimulator, body, vertices, 0);
                geom.OnCollision += new CollisionEventHandler(Collide);
                geom.OnCollision += collisionHandler;
            }

            /// <summary>
            /// Spawns one gum drop bullet from the ship toward a point 100 units ahead along its
            /// facing and plays its sound, but only when the secondary timer triggers. Holding the
            /// button therefore fires only as often as that timer allows.
            /// </summary>
            private void FireSecondaryWeapon(GameTime gameTime)
            {                
                //Shot Gun Style
                if (secondaryWeaponShotFrequency.IsTriggered(true))
                {
                    Vector2 targetPos = body.Position + GetVectorFromRadian(body.Rotation) * 100;
                    GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileGumDropBullet), body.Position, targetPos);

                    AudioManager.Instance.Play("Sound/GD_Energy_Whip");
                }
            }

            /// <summary>
            /// The main weapon spawns nothing; it calls the active smash power-ups back to the
            /// ship's current position.
            /// </summary>
            private void FireMainWeapon(GameTime gameTime)
            {
                RecallSmash();
            }

            /// <summary>
            /// Pushes along the ship's facing with the same force size as the four fixed-direction
            /// moves, speedModifier × maxSpeed, which is 1500 at the defaults.
            /// </summary>
            private void SingleThruster()
            {
                Vector2 direction = Vector2.Zero;
                direction = GetVectorFromRadian(body.Rotation);
                ApplyForce(direction * speedModifier * maxSpeed);
                playerInitiatedMovement = true;
            }

            /// <summary>
            /// Each of the four moves applies 1500 units of force along one axis at the default
            /// settings. When two run in one frame the forces add, so up plus right gives (1500,
            /// -1500), about 2121 in size.
            /// </summary>
            private void MoveUp()
            {
                Vector2 direction = Vector2.Zero;
                direction.X = 0;
                direction.Y = -1;
                ApplyForce(direction * speedModifier * maxSpeed);
                playerInitiatedMovement = true;
            }

            private void MoveDown()
            {
                Vector2 direction = Vector2.Zero;
                direction.X = 0;
                direction.Y = 1;
                ApplyForce(direction * speedModifier * maxSpeed);
                playerInitiatedMovement = true;
            }

            private void MoveLeft()
            {
                Vector2 direction = Vector2.Zero;
                direction.X = -1;
                direction.Y = 0;
                ApplyForce(direction * speedModifier * maxSpeed);
                playerInitiatedMovement = true;
            }

            private void MoveRight()
            {
                Vector2 direction = Vector2.Zero;
                direction.X = 1;
                direction.Y = 0;
                ApplyForce(direction * speedModifier * maxSpeed);
                playerInitiatedMovement = true;
            }

            /// <summary>
            /// Drops every kind of link the ship holds in one call: gum drops, enemies, the base
            /// and projectiles.
            /// </summary>
            public void ReleaseAllLinks()
            {
                GameGumDropManager.Instance.UnlinkAllGumDrops();
                GameEnemyManager.Instance.UnlinkAllEnemies();
                GameBase.Instance.Unlink();
                GameProjectileManager.Instance.UnlinkAllProjectiles();
            }

            /// <summary>
            /// Moves a cursor with the right stick and aims the ship at it. Stick input is scaled
            /// by 5 per frame and its Y is negated, because stick Y is positive upward while the
            /// cursor is compared in screen space against screenCenter.
            /// </summary>
            private void RelativeGamePadControl()
            {
                Vector2 temp = GamePad.GetState(PlayerProfileManager.Instance.PlayerIndex).ThumbSticks.Right;
                temp.X *= 5;
                temp.Y *= -5;

                GameInputManager.Instance.ContollerCursorPosition += temp;

                //Clemp it to a circle around the ship with a radius of 100
                float distance = Vector2.Distance(screenCenter, GameInputManager.Instance.ContollerCursorPosition);
                // Pulls the cursor back by its overshoot. At 130 units from the centre, diff
                // becomes a 30-unit vector pointing toward the cursor and is subtracted, leaving
                // the cursor exactly 100 away.
                if (distance >= 100)
                {
                    Vector2 diff = GameInputManager.Instance.ContollerCursorPosition - screenCenter;
                    diff.Normalize();
                    diff *= distance - 100;
                    GameInputManager.Instance.ContollerCursorPosition -= diff;
                }

                playerTarget = screenCenter - GameInputManager.Instance.ContollerCursorPosition;

                // This local shadows the angleOfJoyStick field. The angle becomes a point 100
                // units from the body, with the -100 reversing the direction vector, and the ship
                // turns toward that point.
                float angleOfJoyStick = (float)GetRadianBetween2Vectors(GameInputManager.Instance.ContollerCursorPosition, screenCenter);
                playerTarget = body.Position + GetVectorFromRadian(angleOfJoyStick) * -100;


                //Turn
                TurnTo(playerTarget);
            }

            /// <summary>
            /// Aims by the direction of the stick alone, without a cursor.
            /// </summary>
            private void InstantGamePadControl()
            {

                //Converts the thumbstick to an angle for the turn
                Vector2 temp = GamePad.GetState(PlayerIndex.One).ThumbSticks.Right;
                temp.Normalize();

                // A centred stick normalizes to NaN components, for which all four tests are
                // false, so the last angle is kept after the stick is released.
                if (temp.X < 0 || temp.X > 0 || temp.Y < 0 || temp.Y > 0)
                {
                    // acos of Y gives the angle away from straight up, from 0 to 180 degrees. X
                    // picks the side, and then 90 degrees is removed. Example: stick right (1, 0)
                    // gives acos(0) = 90°, and 90° minus 90° = 0°.
                    angleOfJoyStick = (float)Math.Acos(temp.Y);

                    if (temp.X < 0)
                    {
                        angleOfJoyStick = -angleOfJoyStick;
                    }

                    angleOfJoyStick -= MathHelper.ToRadians(90);
                }

                playerTarget = body.Position + GetVectorFromRadian(angleOfJoyStick) * 100;

                //Turn
                TurnTo(playerTarget);
            }

            /// <summary>
            /// B and A act once per press, because each is compared with the last gamepad state.
            /// Triggers and stick axes act on every frame they are held.
            /// </summary>
            private void GamePadControl(GameTime gametime)
            {                
                RelativeGamePadControl();


                //Unlink Gum Drops
                if (input.Input.CurrentGamePadState.IsButtonDown(Buttons.B) &&
                    input.Input.LastGamePadState.IsButtonUp(Buttons.B))
                {
                    ReleaseAllLinks();
                }

                if (input.Input.CurrentGamePadState.IsButtonDown(Buttons.A) &&
                    input.Input.LastGamePadState.IsButtonUp(Buttons.A))
                {
                    GameBase.Instance.CycleBaseOrders();
                }


                //Secondary Weapon
                GamePadTriggers triggers = input.Input.CurrentGamePadState.Triggers;
                // A trigger counts as pressed from 0.2 upward, so light pressure below that fires
                // nothing.
                if (triggers.Right >= .2f)
                {
                    FireSecondaryWeapon(gametime);
                }
                

                //Main Weapon
                if (input.Input.CurrentGamePadState.Triggers.Left >= .2f)
                {
                    FireMainWeapon(gametime);
                }

                //Up Movement
                GamePadThumbSticks thumbs = input.Input.CurrentGamePadState.ThumbSticks;
                // Any nonzero tilt gives full force. The stick's magnitude only decides which of
                // the four moves run, so a diagonal runs two of them.
                if (thumbs.Left.Y > 0)
                {
                    MoveUp();

                }

                //Down Movement
                thumbs = input.Input.CurrentGamePadState.ThumbSticks;
                if (thumbs.Left.Y < 0)
                {
                    MoveDown();

                }

                //Left Movement
                thumbs = input.Input.CurrentGamePadState.ThumbSticks;
                if (thumbs.Left.X < 0)
                {
                    MoveLeft();

                }

                //Right Movement
                if (input.Input.CurrentGamePadState.ThumbSticks.Left.X > 0)
                {
                    MoveRight();
                }
            }

            /// <summary>
            /// Aims using the mouse position relative to the screen centre, then maps the mouse
            /// buttons and the keys.
            /// </summary>
            private void MouseKeyboardControl(GameTime gametime)
            {
                Vector2 direction = new Vector2(input.Input.CurrentMouseState.X, input.Input.CurrentMouseState.Y);

                float angleOfJoyStick = (float)GetRadianBetween2Vectors(direction, screenCenter);
                playerTarget = body.Position + GetVectorFromRadian(angleOfJoyStick) * -100;

                //Turn
                TurnTo(playerTarget);
                // Mouse buttons act on every frame they are held: right recalls smashes each
                // frame, and left fires bullets at the pace of the secondary timer.
                if (input.Input.CurrentMouseState.RightButton == ButtonState.Pressed)
                {
                    FireMainWeapon(gametime);
                }

                if (input.Input.CurrentMouseState.LeftButton == ButtonState.Pressed)
                {
                    FireSecondaryWeapon(gametime);

                };

                //Keyboard
                if (input.Input.CurrentKeyboardState.IsKeyDown(Keys.Space))
                {
                    // Space acts on every held frame. E, below, is compared with the last keyboard
                    // state, so each press cycles the base orders only once.
                    ReleaseAllLinks();
                }

                if (input.Input.CurrentKeyboardState.IsKeyDown(Keys.E) &&
                    input.Input.LastKeyboardState.IsKeyUp(Keys.E))
                {
                    GameBase.Instance.CycleBaseOrders();
                }

                if (input.Input.CurrentKeyboardState.IsKeyDown(Keys.W))
                {
                    MoveUp();
                }

                if (input.Input.CurrentKeyboardState.IsKeyDown(Keys.S))
                {
                    MoveDown();
                }

                if (input.Input.CurrentKeyboardState.IsKeyDown(Keys.A))
                {
                    MoveLeft();
                }

                if (input.Input.CurrentKeyboardState.IsKeyDown(Keys.D))
                {
                    MoveRight();

                }
            }

            /// <summary>
            /// Turns at most 10 degrees per call toward the target. WrapAngle keeps the difference
            /// within -π..π so the ship takes the short way: from -170° to a target at 170°, the
            /// raw 340° becomes -20°, which is clamped to -10°.
            /// </summary>
            private void TurnTo(Vector2 target)
            {
                rotationRadians = (float)GetRadianBetween2Vectors(body.Position, target);

                deltaRotation = MathHelper.WrapAngle(rotationRadians - body.Rotation);
                body.Rotation += MathHelper.Clamp(deltaRotation, -MathHelper.ToRadians(10), MathHelper.ToRadians(10));
            }

            /// <summary>
            /// Starts the red flash that ProcessPlayerGettingHit times, plus a rumble of (0.7, 300)
            /// and the hit sound.
            /// </summary>
            private void PlayerHit()
            {
                playerHit = true;

                GameInputManager.Instance.AddRumble(.7f, 300);

                AudioManager.Instance.Play("Sound/GD_Hit");
            }

            /// <summary>
            /// An enemy projectile, recognised by the direct base class of its type, takes its
            /// Damage from the ship unless TurnCoat is set. Gum drops, power-ups and enemies of
            /// exactly those types cause a smash only when contacts overlap deeply. Every path
            /// returns true.
            /// </summary>
            public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
            {
                //ENEMY PROJECTILES
                if (geometry2.Tag != null && geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectEnemy))
                {
                    GameProjectileObjectEnemy enemyProjectile = (GameProjectileObjectEnemy)geometry2.Tag;
                    if(enemyProjectile.TurnCoat == false)
                    {
                    Health -= ((GameObject)geometry2.Tag).Damage;
                    return true;
                    }
                }
                //EVERYTHING ELSE
                else if(geometry2.Tag != null && (geometry2.Tag.GetType() == typeof(GameGumDrop) ||
                    geometry2.Tag.GetType() == typeof(GamePowerUp) ||
                    geometry2.Tag.GetType() == typeof(GameEnemyObject)))
                {
                    //Calculate the velocity when they collide
                    float velocity = 0;
                    // Only contacts that overlap by more than 2 count. With separations of -3 and
                    // -1.5 the sum is 3, so both objects lose 3 health if smashTime triggers.
                    foreach (Contact contact in contactList)
                    {
                        if (contact.Separation < -2.0f)
                        {
                            velocity += -contact.Separation;
                        }
                    }


                    //If the objects overlap enough, do some damage.

                    if (velocity != 0 && smashTime.IsTriggered(true))
                    {
                        ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Big, 1000, Color.White, true);
                        ((GameObject)geometry2.Tag).Health -= (int)(1 * velocity);
                        Health -= (int)(1 * velocity);
                    }
                }
                return true;
            }

            public override void SetPosition(Vector2 position)
            {
                body.Position = position;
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

            public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
            {


                // The texture must be loaded before the body is built, because its pixels define
                // the collision polygon. The back-buffer centre becomes the origin for aiming.
                box = content.Load<Texture2D>("Player/player");
                screenCenter.X = ResolutionManager.Instance.GraphicsDevice.PresentationParameters.BackBufferWidth / 2;
                screenCenter.Y = ResolutionManager.Instance.GraphicsDevice.PresentationParameters.BackBufferHeight / 2;


                input = GameInputManager.Instance;
                this.content = content;
                this.physicsSimulator = physicsSimulator;
                CreateBodyandGeomWith2DTextureGeom(physicsSimulator);

                //Set up the object in the world
                body.Position = startPosition;
                // A drag of 2 slows the ship once force stops. The mass of 1 replaces the value
                // used at creation.
                body.LinearDragCoefficient = 2;
                body.RotationalDragCoefficient = 2;
                body.IgnoreGravity = true;
                body.Mass = 1;

                //Set up collisions
                geom.CollisionResponseEnabled = true;
                geom.CollisionGroup = 1;
                // Tagging the geom with this object lets other collision handlers recognise the
                // ship.
                geom.Tag = this;

                // Goes through the Health setter, so it is skipped while invulnerable and capped
                // at maxHealth.
                Health = maxHealth;
                debrisCount = 0;
                debrisCountQueue = 0;
            }

            public void DisableControls()
            {
                enableControls = false;
            }

            public void EnableControls()
            {
                enableControls = true;
            }

            /// <summary>
            /// Takes the ship out of play: controls off, links dropped, physics disabled and
            /// stopped, ship hidden, exhaust off. Active is left unchanged; Explode clears it after
            /// calling this.
            /// </summary>
            public void DisablePlayer()
            {



                DisableControls();
                ReleaseAllLinks();
                body.Enabled = false;
                IsDeployed = false;
                body.ResetDynamics();
                body.LinearVelocity = Vector2.Zero;
                playerHasControl = false;
                playerLaunching = false;
                isVisible = false;

                if (particleEmitter != null)
                {
                    particleEmitter.Active = false;
                }

            }

            /// <summary>
            /// Respawns at the base for a new run. Controls stay off and playerLaunching is set, so
            /// LaunchPlayer must follow, and ProcessPlayerLaunch then hands over control.
            /// </summary>
            public void EnablePlayer()
            {
                DisableControls();
                body.Enabled = true;
                Active = true;
                IsDeployed = true;
                playerInitiatedMovement = false;
                body.LinearVelocity = Vector2.Zero;
                body.AngularVelocity = 0;
                // Writes the field directly, bypassing the setter's damage report and its
                // invulnerability check.
                health = maxHealth;
                playerLaunching = true;
                geom.CollisionGroup = 1;
                totalTimePlayed = new TimeSpan();
                playerScale = 1.0f;
                GameInputManager.Instance.ContollerCursorPosition = screenCenter;
                body.Position = GameBase.Instance.GetPosition();

                // A new exhaust emitter is added on each respawn, offset (-15, -2) from the ship
                // and silent until Particles turns it on.
                particleEmitter = (ParticleEmitterLinePlayer)ParticleManager.Instance.AddParticleEmitter(typeof(ParticleEmitterLinePlayer));
                particleEmitter.Setup(this, new Vector2(-15, -2));
                particleEmitter.SpewInterval = 25;
                particleEmitter.IsSpewing = false;


                // Smash power-ups are laid in a row left of the spawn point: the first at x - 10,
                // y - 1, and each next one 20 further left. With SmashCount 3 the x offsets are
                // -10, -30 and -50.
                Vector2 tempPos = body.Position;
                tempPos.X -= 10;
                tempPos.Y -= 1;
                smashes.Clear();
                GamePowerUpSmash smash;
                int count =0;
                while(count < GameLevelManager.Instance.MapDetails.SmashCount){
                    smash = (GamePowerUpSmash)GameGumDropManager.Instance.AddPowerUp(tempPos, new GamePowerUpSmash());
                    smashes.Add(smash);
                    tempPos.X -= 20;
                    count++;
                }
            }

            /// <summary>
            /// Sends each active smash in the list to the ship's current position; null or inactive
            /// entries are skipped.
            /// </summary>
            private void RecallSmash(){
                for(int index =0; index < smashes.Count; index++){
                    if(smashes[index] != null && smashes[index].Active == true){
                        smashes[index].MoveSmash(body.Position);
                    }
                }
            }

            /// <summary>
            /// Hands over the controls, sets the ship moving right at 500, shows the ship and the
            /// reticule, and attaches each smash to the player.
            /// </summary>
            public void LaunchPlayer()
            {

                EnableControls();
                body.LinearVelocity = new Vector2(500, 0);
                GameInputManager.Instance.ContollerCursorPosition = new Vector2(0, 0);
                isVisible = true;
                Reticule.Instance.IsVisible = true;

                for (int index = 0; index<smashes.Count; index++){
                    smashes[index].ConnectToPlayer();
                }

                AudioManager.Instance.Play("Sound/GD_Destroy_All_Enemies");
            }

            /// <summary>
            /// launchTime advances every frame, but control is granted only when it triggers while
            /// a launch is pending. After that, playerLaunching stays false until the next
            /// EnablePlayer.
            /// </summary>
            private void ProcessPlayerLaunch(GameTime gameTime)
            {
                launchTime.Update(gameTime);
                if (launchTime.IsTriggered(true) && playerLaunching)
                {
                    playerHasControl = true;
                    playerLaunching = false;
                }
            }

            /// <summary>
            /// Debug keys, each acting once per press: F3 sets health to zero through the setter,
            /// F1 toggles invulnerability, F4 queues 2000 debris and F5 calls DestroyAllEnemies.
            /// </summary>
            private void Cheats()
            {
                if (input.Input.CurrentKeyboardState.IsKeyDown(Keys.F3) && !input.Input.LastKeyboardState.IsKeyDown(Keys.F3))
                {
                    Health = 0;
                }

                if (input.Input.CurrentKeyboardState.IsKeyDown(Keys.F1) && !input.Input.LastKeyboardState.IsKeyDown(Keys.F1))
                {
                    if (invulnerable == true)
                    {
                        invulnerable = false;
                    }
                    else
                    {
                        invulnerable = true;
                    }
                }

                if (input.Input.CurrentKeyboardState.IsKeyDown(Keys.F4) && !input.Input.LastKeyboardState.IsKeyDown(Keys.F4))
                {
                    AddDebrisCount(2000);
                }

                if (input.Input.CurrentKeyboardState.IsKeyDown(Keys.F5) && !input.Input.LastKeyboardState.IsKeyDown(Keys.F5))
                {
                    //Liquidate everyone!
                    GameEnemyManager.Instance.DestroyAllEnemies();
                }
            }


            /// <summary>
            /// Does nothing while invulnerable. Because Explode clears Active, the explosion
            /// happens only once per death.
            /// </summary>
            private void UpdateHealth()
            {
                if(invulnerable)
                {
                    return;
                }

                if (Health <= 0 && Active == true)
                {
                    Health = 0;
                    Explode();
                }
            }

            /// <summary>
            /// Two particle bursts, a gum drop explosion and a camera shake at the ship, then the
            /// ship is disabled and marked inactive.
            /// </summary>
            private void Explode()
            {
                

                ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Enemy, 600, Color.Blue, true);
                ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion, 1200, Color.Red, true);
                GameGumDropManager.Instance.AddGumDropExplosion(body.Position, 100);
                
                Camera.Instance.Shake(1000, 4);
                DisablePlayer();
                Active = false;
            }

            private void ProcessPlayerGettingHit(GameTime gameTime)
            {
                // smashTime advances here on every frame, hit or not, and Collide depends on it
                // for its smash timing.
                smashTime.Update(gameTime);

                // After PlayerHit, the ship is drawn red until hitTime triggers, then it turns
                // white again.
                if (playerHit)
                {
                    hitTime.Update(gameTime);
                    playerColor = Color.Red;
                    if (hitTime.IsTriggered(true))
                    {
                        playerColor = Color.White;
                        playerHit = false;
                    }
                }
            }

            /// <summary>
            /// Turns the exhaust on only for frames in which a move method ran, then clears the
            /// flag for the next frame.
            /// </summary>
            private void Particles()
            {
                //The angle the player is going
                Vector2 velocity = body.LinearVelocity;
                velocity.Normalize();
                velocity *= -1;

                particleEmitter.IsSpewing = false;
                if (playerInitiatedMovement)
                {
                    particleEmitter.IsSpewing = true;                    
                }

                playerInitiatedMovement = false;
            }
            public override void Draw(SpriteBatch spriteBatch)
            {
                // Draws nothing when the ship is inactive or hidden. The origin at the texture
                // centre makes the sprite rotate about its middle.
                if (Active != true || isVisible == false)
                    return;

                spriteBatch.Draw(box, body.Position, null, playerColor,
                    body.Rotation, new Vector2(box.Width / 2, box.Height / 2), playerScale, SpriteEffects.None, 0);
            }

            /// <summary>
            /// The launch timer and the death check run before input, so the frame that grants
            /// control or kills the ship already acts on that change. The camera follows the body
            /// whenever the ship is active.
            /// </summary>
            public override void Update(GameTime gameTime)
            {
                mainWeaponShotFrequency.Update(gameTime);
                missileWeaponShotFrequency.Update(gameTime);
                secondaryWeaponShotFrequency.Update(gameTime);

                UpdatePowerUps(gameTime);

                Cheats();

                //Update Queued Debri Count onto the current count
                if (debrisCountQueue > 0)
                {
                    // One unit per frame, so a queue of 2000 takes 2000 updates to drain.
                    debrisCount++;
                    debrisCountQueue--;
                }
                //Update timespan object to the elapsed game time of the update function
                totalTimePlayed = totalTimePlayed.Add(gameTime.ElapsedGameTime);

                ProcessPlayerLaunch(gameTime);
                UpdateHealth();
                ProcessPlayerGettingHit(gameTime);

                if (Active == true && playerHasControl == true && enableControls == true)
                {
                    if (GameInputManager.Instance.InputType == InputType.Keyboard)
                    {
                        MouseKeyboardControl(gameTime);
                    }
                    else if (GameInputManager.Instance.InputType == InputType.Controller)
                    {
                        GamePadControl(gameTime);
                    }
                    Particles();
                }
                if (Active == true)
                    Camera.Instance.Position = body.Position;


            }


    }
}

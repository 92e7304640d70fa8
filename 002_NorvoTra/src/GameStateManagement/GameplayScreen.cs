/*
 * Runs one level of play. LoadContent creates a zero-gravity Farseer simulator, gives it to the
 * singleton game managers, and then loads the level named by levelDetails. Each frame, Update
 * advances every manager and steps physics in a fixed order, but only while the screen is active
 * or continueGamePlay is set. When a pause menu is added on top, the screen stops being active and
 * updating stops. Draw renders in six SpriteBatch passes: three background layers under different
 * camera transforms give parallax, then world objects, additive effects and a screen-space HUD.
 */
#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics;

using NorvoTra.Game;

using NorvoTra.System;


#endregion

namespace GameStateManagement
{
    /// <summary>
    /// This screen implements the actual game logic.
    /// </summary>
    class GameplayScreen : GameScreen
    {
        #region Fields
        /// <summary>
        /// Comes from ScreenManager and is used both for clearing and to build this screen's own
        /// SpriteBatch.
        /// </summary>
        protected GraphicsDevice graphics;
        protected ContentManager content;
        protected SpriteBatch spriteBatch;
        protected PhysicsSimulator physicsSimulator;

        protected GamePlayer player;
        protected GameInputManager input;
        /// <summary>
        /// These managers are shared singletons, so this screen only holds references to them and
        /// re-initializes them in LoadContent.
        /// </summary>
        protected GameEnemyManager enemyManager = GameEnemyManager.Instance;
        protected GameProjectileManager projectileManager = GameProjectileManager.Instance;
        protected FontManager fontManager = FontManager.Instance;
        protected ParticleManager particleManager = ParticleManager.Instance;
        protected GameGumDropManager debrisManager = GameGumDropManager.Instance;
        protected GameTurretManager turretManager = GameTurretManager.Instance;
        protected GameHUDManager hudManager = GameHUDManager.Instance;
        protected GameLevelManager gameLevel = GameLevelManager.Instance;
        protected GameCelestialBodyManager gameCelestialBodyManager = GameCelestialBodyManager.Instance;
        protected GameBase homeBase;
        protected Camera camera = Camera.Instance;
        protected GameStarsManager starsManager = GameStarsManager.Instance;

        
        /// <summary>
        /// Passed unchanged to LoadLevel; the parameterless constructor leaves it null.
        /// </summary>
        protected string levelDetails;
        /// <summary>
        /// When true, updates keep running even after another screen has taken focus.
        /// </summary>
        protected bool continueGamePlay = false;//used to continue gameplay even if pause is on
        /// <summary>
        /// Controls only whether the music state manager is updated; DisableGamePlay clears it.
        /// </summary>
        protected bool isGamePlayActive =true;
        #endregion
        #region Initialization
        /// <summary>
        /// Constructor.
        /// </summary>
        public GameplayScreen()
        {
            // Both transitions last two seconds.
            TransitionOnTime = TimeSpan.FromSeconds(2.0);
            TransitionOffTime = TimeSpan.FromSeconds(2.0);
        }

        public GameplayScreen(string levelDetails)
        {
            
            TransitionOnTime = TimeSpan.FromSeconds(2.0);
            TransitionOffTime = TimeSpan.FromSeconds(2.0);
            
            this.levelDetails = levelDetails;
        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {

            // Content is created once, so a repeated LoadContent reuses the same manager.
            if (content == null)
            {
                // The root directory is set after construction, giving the same "Content" root
                // that the menus use.
                content = new ContentManager(ScreenManager.Game.Services);
                content.RootDirectory = "Content";
            }

            Reticule.Instance.IsVisible = true;


            graphics = ScreenManager.GraphicsDevice;
            spriteBatch = ScreenManager.SpriteBatch;

            //  Initialization Managers
            physicsSimulator = new PhysicsSimulator(Vector2.Zero);
            // Two contacts are detected and resolved, as set on the simulator.
            physicsSimulator.MaxContactsToDetect = 2;
            physicsSimulator.MaxContactsToResolve = 2;
             
            
          

            //Setup up game managers
            input = GameInputManager.Instance;
            // The player and home base are singletons, stored here for easier access.
            player = GamePlayer.Instance;
            homeBase = GameBase.Instance; ;

            // Every manager receives the same simulator, so all their bodies live in one physics
            // world and can collide.
            turretManager.Initialize(physicsSimulator, content);
            player.Initialize(physicsSimulator, content);
            homeBase.Initialize(physicsSimulator, content);
            gameLevel.Initialize(physicsSimulator, content,graphics);
            fontManager.Initialize(content);
            particleManager.Initialize(physicsSimulator, content);
            enemyManager.Initialize(physicsSimulator, content);
            projectileManager.Initialize(physicsSimulator, content);
            debrisManager.Initialize(physicsSimulator, content);
            camera.Initialize(graphics);
            // This replaces the ScreenManager batch taken above, so Draw uses a batch owned by
            // this screen.
            spriteBatch = new SpriteBatch(graphics);
            
            //level must be loaded before sets
            gameLevel.LoadLevel(levelDetails);
            
            //Setup GUIs
            hudManager.Initialize(content);

            // This reads gameLevel.MapDetails, which is filled only by the LoadLevel call above.
            gameCelestialBodyManager.Initialize(physicsSimulator, content, gameLevel.MapDetails.CelestialBodies, gameLevel.MapDetails.LevelSize);

            starsManager.Initialize(physicsSimulator, content, new Vector2(3000, 3000), 500);
            // Forces a collection once loading is done, before play begins.
            GC.Collect();
                     

            
            
            // Keeps the time spent loading from being counted as elapsed game time in the first
            // frame.
            ScreenManager.Game.ResetElapsedTime();
        }


        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
            spriteBatch.Dispose();
            
        }
#endregion

        #region Update and Draw

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The base update runs first so IsActive reflects whether a pause menu now covers this
            // screen.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Switched every frame because menus switch it back to the menu reticule.
            Reticule.Instance.SwitchReticule(ReticuleType.Targetting);
            
            // IsActive is false while a pause menu is on top, so the whole simulation freezes
            // unless continueGamePlay is set.
            if (IsActive || continueGamePlay)
            {
                fontManager.Update();
                player.Update(gameTime);
                homeBase.Update(gameTime);
                projectileManager.Update(gameTime);
                enemyManager.Update(gameTime);
                debrisManager.Update(gameTime);
                gameCelestialBodyManager.Update(gameTime);
                // Converts the frame time to seconds: 16 milliseconds gives a step of 0.016. The
                // step runs after the player, enemies and projectiles have updated.
                physicsSimulator.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
                gameLevel.Update(gameTime);
                starsManager.Update(gameTime);
                particleManager.Update(gameTime);
                turretManager.Update(gameTime);
                hudManager.Update(gameTime);
                camera.Update(gameTime);//has to be after all the managers



                // After DisableGamePlay, the world keeps updating but music state changes stop.
                if (isGamePlayActive)
                {
                    GameMusicStateManager.Instance.Update(gameTime);
                }
                
                
            }
           
        }

        /// <summary>
        /// Stops enemies and turrets and removes player control without stopping Update, so
        /// physics, particles and the camera keep running.
        /// </summary>
        protected void DisableGamePlay()
        {
            enemyManager.EnemiesCanFire(false);
            enemyManager.EnemiesCanMove(false);
            turretManager.TurretsCanFire(false);
            player.DisableControls();
            isGamePlayActive = false;
        }

        #region Handle Input


        /// <summary>
        /// Handle hero input.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Both checks below can add a pause menu, which then takes focus and stops updates
            // through IsActive.
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.PauseGame)
            {
                this.ScreenManager.AddScreen(new PauseMenuScreen("normal"));
                
            }

            // turn controller on/off based on if it is active
            if ((GameInputManager.Instance.InputType == InputType.Controller) && (!input.CurrentGamePadState.IsConnected))
            {
                // A disconnected pad while using controller input opens the same pause menu as an
                // explicit pause.
                this.ScreenManager.AddScreen(new PauseMenuScreen("normal"));

            }
          
        }
        #endregion

        /// <summary>
        /// Lets the game screen draw itself.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {

            // Each frame starts from a fully black background.
            graphics.Clear(Color.Black);

            #region far BG
            // Immediate sort mode draws in call order, so the order of calls sets the layering.
            // SaveState restores device state when the batch ends. The far layer uses
            // MoreDelayedTransform, a different camera transform from the world pass.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null, camera.MoreDelayedTransform);
            gameLevel.DrawMainBG(spriteBatch);

            gameCelestialBodyManager.DrawBGCelestialBodies(spriteBatch);
            starsManager.Draw(spriteBatch);
            spriteBatch.End();
            #endregion
            #region medium BG


            // The interactive celestial bodies use the same camera Transform as the world objects,
            // drawn additively.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Additive, null, null, null, null, camera.Transform);

            gameCelestialBodyManager.DrawInteractiveCelestialBodies(spriteBatch);

            spriteBatch.End();
            #endregion
            #region near BG
            // The upper background layer uses DelayedTransform, a third camera transform.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Additive, null, null, null, null, camera.DelayedTransform);
            gameLevel.DrawUpperBG(spriteBatch);
           
            spriteBatch.End();
            #endregion
            // World objects are alpha-blended in this order, so debris is drawn over the player
            // and the player over turrets, the base and enemies.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null, camera.Transform);


            gameLevel.DrawBorder(spriteBatch);
            enemyManager.Draw(spriteBatch);
            homeBase.Draw(spriteBatch);
            turretManager.Draw(spriteBatch);
            player.Draw(spriteBatch);
            debrisManager.Draw(spriteBatch);
            
            spriteBatch.End();
            
            // Additive blend
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Additive, null, null, null, null, camera.Transform);
            // Projectiles, glows and particles are drawn additively after the solid objects, so
            // they brighten what lies under them.
            projectileManager.Draw(spriteBatch);
            enemyManager.DrawAdditive(spriteBatch);
            debrisManager.DrawAdditive(spriteBatch);
            turretManager.DrawAdditive(spriteBatch);
            particleManager.Draw(spriteBatch);
            hudManager.DrawInGameSpace(spriteBatch);

            spriteBatch.End();

            
            // Without a camera transform this pass is in screen space, so the HUD and text stay
            // fixed while the world scrolls.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            hudManager.Draw(spriteBatch);

            fontManager.Draw(spriteBatch);

            
            spriteBatch.End();
            // The base Draw runs last, after all layers are finished.
            base.Draw(gameTime);
        }


       
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using NorvoTra.System;
using NorvoTra.Game;

namespace NorvoTra.Game
{
    /// <summary>
    /// This is a singleton.  It manages a single level of play for GumDrop Defense.
    /// It acts as a bridge between the main GamePlayScreen class and the underlying
    /// game objects.  It is responsible for keeping track of messages, winning and losing
    /// conditions, and providing debug helpers.  For the source code for GumDrop Defense to 
    /// run, this class must be in place and must have a static Instance property defined.
    /// </summary>
    public class GameLevelManager
    {
        private static readonly GameLevelManager instance = new GameLevelManager(); // the only instance

        GameEnemyManager enemyManager = GameEnemyManager.Instance;
        GameProjectileManager projectileManager = GameProjectileManager.Instance;
        GameGumDropManager debrisManager = GameGumDropManager.Instance;
        ParticleManager particleManager = ParticleManager.Instance;
        GameTurretManager turretManager = GameTurretManager.Instance;

        FontManager fontManager = FontManager.Instance;
        GameScoreManager scoreManager = GameScoreManager.Instance;

        private Color baseColor = Color.Black;

        private ContentManager content;
        private PhysicsSimulator physicsSimulator;
        private GameBorder border;
        private TimeSpan timeRemaining;
        private GraphicsDevice graphics;

        SpriteSheet mainBGSheet;
        TileGrid mainLayer;

        SpriteSheet upperBGSheet;
        TileGrid upperLayer;

        GameLoader.MapDetailLoader mapDetails;

        TimePair enemyWaitingTime = new TimePair(5000);
        TimePair inBetweenDeploymentNotification = new TimePair(3000);

        int currentTime = 0;
        int winConditionNumber = 0;

        /// <summary>
        /// The color of the frame based in game base.
        /// </summary>
        public Color BaseColor
        {
            get { return baseColor; }
            set { baseColor = value; }
        }

        public static GameLevelManager Instance
        {
            get { return instance; }
        }

        public GameLoader.MapDetailLoader MapDetails
        {
            get { return mapDetails; }
        }

        public bool PlayerLost
        {
            get
            {
                return !GameBase.Instance.Active || !GamePlayer.Instance.Active;
            }
        }

        public bool PlayerWon
        {
            get
            {
                return CheckIfYouWon();
            }
        }

        public int CurrentTime
        {
            get { return currentTime; }
        }

        /// <summary>
        /// This checks to see if the player has won based on the win conditions set in the level.
        /// </summary>
        /// <returns>True if win condition is met</returns>
        private bool CheckIfYouWon()
        {
            if (mapDetails.WinCondition.StartsWith("Collect"))
            {
                //Collect 1500
                return GamePlayer.Instance.GetDebrisCount() >= winConditionNumber;
            }
            else if (mapDetails.WinCondition.StartsWith("Survive"))
            {
                //Survive 300
                return GamePlayer.Instance.TotalTimePlayed.TotalSeconds >= winConditionNumber;
            }
            else if (mapDetails.WinCondition.Contains("Destroy All Enemies"))
            {
                return GameEnemyManager.Instance.AreAllEnemiesDead;
            }

            return false;
        }

        /// <summary>
        /// This initializes (or reinitializes) the player game base.  That is, this method resets and creates
        /// new turrets for the player.  When new turrets are added to the game it is required that the turrets
        /// be placed into the baseloadout content file. This item is also used when the player starts a new game.
        /// </summary>
        /// <param name="baseLoadOutPath">The path to the item loadout</param>
        private void InitializeBaseTurrets(string baseLoadOutPath)
        {
            List<GameLoader.BaseTurretLoader> turretLoader = content.Load<List<GameLoader.BaseTurretLoader>>(baseLoadOutPath);
            GameTurret gameTurret;
            foreach (GameLoader.BaseTurretLoader loader in turretLoader)
            {
                gameTurret = GameTurretManager.Instance.AddTurret(Type.GetType("NorvoTra.Game." + loader.Type), GameBase.Instance, loader.Position);
                GameBase.Instance.TurretList.Add(gameTurret);
            }
        }

        public void Initialize(PhysicsSimulator physicsSimulator, ContentManager content, GraphicsDevice graphics)
        {
            this.content = content;
            this.physicsSimulator = physicsSimulator;
            this.graphics = graphics;
            inBetweenDeploymentNotification.CurrentTime = inBetweenDeploymentNotification.MaxTime;
        }

        /// <summary>
        /// This method is responsible for loading everything on the screen and resetting everything for a new
        /// game to start.  It loads map details from a content file into the MapDetail object, creates the 
        /// map border, player base, enemies, and sound effects.
        /// </summary>
        /// <param name="levelDetails">The level details data file</param>
        public void LoadLevel(string levelDetails)
        {
            mapDetails = content.Load<GameLoader.MapDetailLoader>(levelDetails);

            InitializeBackgroundTiles(mapDetails.Environment, mapDetails.EnvironmentFront);

            LoadBorder((int)mapDetails.LevelSize.X, (int)mapDetails.LevelSize.Y);
            GameBase.Instance.SetPosition(mapDetails.BaseStartPosition);

            GameBase.Instance.PowerUpReleaseCount = mapDetails.PowerUpReleaseCount;

            ResetGamePlayComponents();

            InitializeBaseTurrets(mapDetails.BaseLoadOut);

            GameEnemyLoaderProcedural enemyLoader = new GameEnemyLoaderProcedural();
            enemyLoader.LoadEnemies(content, mapDetails);

            GameMusicStateManager.Instance.SetMusic(mapDetails.LowBPM, mapDetails.MedBPM, mapDetails.HighBPM);
            
            if (mapDetails.WinCondition.StartsWith("Collect"))
            {
                //Collect 1500
                string[] temp = mapDetails.WinCondition.Split(' ');
                winConditionNumber = int.Parse(temp[1]);
            }
            else if (mapDetails.WinCondition.StartsWith("Survive"))
            {
                //Survive 300
                string[] temp = mapDetails.WinCondition.Split(' ');
                winConditionNumber = int.Parse(temp[1]);
            }
        }

        private void LoadBorder(int width, int height)
        {
            border = GameBorder.Instance;
            border.InitializeGameBorder(width, height, 100, Vector2.Zero);
            border.Load(physicsSimulator, content);
        }

        private void InitializeBackgroundTiles(string environment, string environmentFront)
        {
            Texture2D texture = content.Load<Texture2D>(environment);
            mainBGSheet = new SpriteSheet(texture);
            mainBGSheet.AddSourceSprite((int)TileName.Clouds, new Rectangle(0, 0, 1024, 1024));

            mainLayer = new TileGrid(1024, 1024, 15, 15, Vector2.Zero, mainBGSheet, graphics);

            for (int i = 0; i < 15; i++)
            {
                for (int j = 0; j < 15; j++)
                {
                    mainLayer.SetTile(i, j, (int)TileName.Clouds);
                }
            }

            texture = content.Load<Texture2D>(environmentFront);
            upperBGSheet = new SpriteSheet(texture);
            upperBGSheet.AddSourceSprite((int)TileName.Clouds, new Rectangle(0, 0, 1024, 1024));

            upperLayer = new TileGrid(1024, 1024, 15, 15, Vector2.Zero, upperBGSheet, graphics);

            for (int i = 0; i < 15; i++)
            {
                for (int j = 0; j < 15; j++)
                {
                    upperLayer.SetTile(i, j, (int)TileName.Clouds);
                }
            }
        }

        private void ResetGamePlayComponents()
        {
            projectileManager.ClearProjectiles();
            enemyManager.ClearEnemies();
            debrisManager.ClearGumDrops();

            particleManager.ClearParticles();
            particleManager.ClearEmmiters();

            turretManager.ClearTurrets();
            scoreManager.Load();

            GamePlayer.Instance.DisablePlayer();
            GamePlayer.Instance.EnablePlayer();

            GameBase.Instance.DisableBase();
            GameBase.Instance.EnableBase();

            currentTime = 0;
        }

        public void Destroy()
        {
            
        }

        public void DrawMainBG(SpriteBatch spriteBatch)
        {
            mainLayer.Draw(spriteBatch);
        }

        public void DrawBorder(SpriteBatch spriteBatch)
        {
            border.Draw(spriteBatch);
        }

        public void DrawUpperBG(SpriteBatch spriteBatch)
        {
            upperLayer.Draw(spriteBatch);
        }

       public void Update(GameTime gameTime)
        {
          //update the amount of time that the game has been running
            currentTime += gameTime.ElapsedGameTime.Milliseconds;
          timeRemaining -= gameTime.ElapsedGameTime;
        }
    }
}

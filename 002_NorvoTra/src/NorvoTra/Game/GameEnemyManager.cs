using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using FarseerGames.FarseerPhysics;

namespace NorvoTra.Game
{
    /// <summary>
    /// Used to manipulate enemies
    /// </summary>
    public class GameEnemyManager
    {
        private static readonly GameEnemyManager instance;
        private List<GameEnemyObject> enemies = new List<GameEnemyObject>();
        private List<EnemyToDeploy> enemiesToDeploy = new List<EnemyToDeploy>();
        private List<GameObject> listOfEnemies = new List<GameObject>();
        private FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator;
        private ContentManager content;
        private GameEnemyObject enemy;
        private SmartPool<GameEnemyObject> enemyPool = new SmartPool<GameEnemyObject>();
        private Random rand = new Random();
        private bool isAIEnabled = true;
        private int enemiesKilled = 0;
        private int totalEnemyToDeployThisLevel = 0;
        private float enemyMultiplier = 1;

        /// <summary>
        /// Singleton instance
        /// </summary>
        public static GameEnemyManager Instance
        {
            get { return instance; }
        }

        public int TotalEnemyLeftInThisLevel
        {
            get { return (totalEnemyToDeployThisLevel - enemiesKilled); }
        }

        public int TotalEnemyToDeployThisLevel
        {
            get { return totalEnemyToDeployThisLevel; }
            set { totalEnemyToDeployThisLevel = value; }
        }

        public float EnemyMultiplier
        {
            get { return enemyMultiplier; }
            set { enemyMultiplier = value; }
        }

        public int EnemiesKilled
        {
            get { return enemiesKilled; }
        }

        public bool IsAIEnabled
        {
            get { return isAIEnabled; }
            set { isAIEnabled = value; }
        }

        public List<GameEnemyObject> EnemyList
        {
            get { return enemies; }
            set { enemies = value; }
        }

        public bool AreAllEnemiesDead
        {
            get
            {
                return (enemiesToDeploy.Count == 0
                    && EnemyList.Count == 0);
            }
        }

        static GameEnemyManager()
        {
            instance = new GameEnemyManager();
        }

        /// <summary>
        /// Get an enemy at random
        /// </summary>
        /// <returns></returns>
        public GameObject GetRandomEnemy()
        {
            if (enemies.Count == 0)
            {
                return null;
            }

            return enemies[rand.Next(0, enemies.Count)];
        }

        /// <summary>
        /// Gets a list of enemies that are within the specified radius of the position
        /// </summary>
        /// <param name="position">Position that the search is within</param>
        /// <param name="radius">Radius that the search should use</param>
        /// <returns>List of enemies</returns>
        public List<GameObject> GetListOfEnemiesWithinRadiusOf(Vector2 position, float radius)
        {
            listOfEnemies.Clear();
            float distance = 0;
            for (int i = 0; i < enemies.Count; i++)
            {
                if (enemies[i].IsDeployed)
                {
                    distance = Vector2.Distance(enemies[i].GetPosition(), position);
                    if (distance <= radius)
                    {
                        listOfEnemies.Add(enemies[i]);
                    }
                }
            }

            return listOfEnemies;
        }

        /// <summary>
        /// Gets the list of active enemies
        /// </summary>
        /// <returns></returns>
        public List<GameObject> GetListOfActiveEnemies()
        {
            listOfEnemies.Clear();
            for (int i = 0; i < enemies.Count; i++)
            {
                if (enemies[i].IsDeployed)
                {
                    listOfEnemies.Add(enemies[i]);
                }
            }

            return listOfEnemies;
        }

        /// <summary>
        /// Gets the current linked enemy
        /// </summary>
        /// <returns>GameEnemyObject if found, otherwise null</returns>
        public GameEnemyObject GetLinkedEnemy()
        {
            for (int i = 0; i < enemies.Count; i++)
            {
                if (enemies[i].IsDeployed && enemies[i].IsLinked)
                {
                    return enemies[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the list of enemies that are currently Linked
        /// </summary>
        /// <returns></returns>
        public List<GameObject> GetListOfLinkedEnemies()
        {
            listOfEnemies.Clear();
            for (int i = 0; i < enemies.Count; i++)
            {
                if (enemies[i].IsDeployed && enemies[i].IsLinked)
                {
                    listOfEnemies.Add(enemies[i]);
                }
            }

            return listOfEnemies;
        }

        /// <summary>
        /// Gets a count of the enemies on screen
        /// </summary>
        /// <returns></returns>
        public int GetCountOfActiveEnemies()
        {
            return EnemyList.Count;
        }

        public void DestroyAllEnemies()
        {
            foreach (GameEnemyObject enemy in enemies)
            {
                enemy.Destroy();
            }

            enemiesToDeploy.Clear();
        }

        public void MoveUpEnemyDeployments()
        {
            if (enemiesToDeploy.Count > 0)
            {
                int first = (enemiesToDeploy[0].DeployTime - GameLevelManager.Instance.CurrentTime);
                AddEnemy(enemiesToDeploy[0].EnemyType, enemiesToDeploy[0].Position);
                enemiesToDeploy.RemoveAt(0);
              
                EnemyToDeploy toDeploy;
                for (int i = 0; i < enemiesToDeploy.Count; i++)
                {
                    toDeploy = enemiesToDeploy[i];
                    toDeploy.DeployTime -= (first - (i * (1000)) + RandomManager.Instance.Random.Next(1000,3000));
                    enemiesToDeploy[i] = toDeploy;
                }
            }
        }

        /// <summary>
        /// Will Unlink all enemies that are Linked
        /// </summary>
        public void UnlinkAllEnemies()
        {
            foreach (GameEnemyObject enemy in enemies)
            {
                enemy.Unlink();
            }
        }

        /// <summary>
        /// Locate the nearest enemy from this passed position
        /// </summary>
        /// <param name="position">Position</param>
        /// <returns>GameEnemyObject if found, null otherwise</returns>
        public GameEnemyObject FindNearestEnemy(Vector2 position)
        {
            //sanity check
            if (enemies.Count == 0)
            {
                return null;
            }

            GameEnemyObject closestEnemy = enemies[0];
            float distance = 0;
            float closestValue = float.MaxValue;
            bool validEnemyFound = false;
            for (int i = 0; i < enemies.Count; i++)
            {
                if (enemies[i].IsDeployed)
                {
                    validEnemyFound = true;
                    distance = Vector2.Distance(enemies[i].GetPosition(), position);
                    if (distance < closestValue)
                    {
                        closestValue = distance;
                        closestEnemy = enemies[i];
                    }
                }
            }

            if (validEnemyFound)
            {
                return closestEnemy;
            }

            return null;
        }

        /// <summary>
        /// Locate the nearest enemy from this passed position
        /// </summary>
        /// <param name="position">Position</param>
        /// <param name="distance">distance to closest object</param>
        /// <returns>GameEnemyObject if found, null otherwise</returns>
        public GameEnemyObject FindNearestEnemy(Vector2 position, GameEnemyObject ignoreThisObject, out float distance)
        {
            //sanity check
            if (enemies.Count == 0)
            {
                distance = 0;
                return null;
            }

            GameEnemyObject closestEnemy = enemies[0];
            distance = 0;
            bool validEnemyFound = false;
            float closestValue = float.MaxValue;
            for (int i = 0; i < enemies.Count; i++)
            {
                if (enemies[i].IsDeployed)
                {
                    distance = Vector2.Distance(enemies[i].GetPosition(), position);
                    if (distance < closestValue && ignoreThisObject != enemies[i])
                    {
                        validEnemyFound = true;
                        closestValue = distance;
                        closestEnemy = enemies[i];
                    }
                }
            }

            distance = closestValue;

            if (validEnemyFound)
            {
                return closestEnemy;
            }

            return null;
        }

        public void AddEnemyToDeployList(Type enemyType, Vector2 position, int deployTime)
        {
            enemiesToDeploy.Add(new EnemyToDeploy(enemyType, position, deployTime));
        }

        public GameEnemyObject AddEnemy(Type enemyType, Vector2 position)
        {
            enemy = enemyPool.Fetch(enemyType);
            enemy.Initialize(physicsSimulator, content);
            enemy.SetPosition(position);
            enemy.SetEnemyHealthMultiplier(enemyMultiplier);
            enemy.Deploy();
            enemies.Add(enemy);
            return enemy;
        }

        public void PreLoadEnemyInPool(Type enemyType, int count)
        {
            GameEnemyObject enemy;
            for (int i = 0; i < count; i++)
            {
                enemy = (GameEnemyObject)Activator.CreateInstance(enemyType);
                enemy.Initialize(physicsSimulator, content);
                enemy.CleanDestroy();
                enemyPool.Insert(enemy);
            }
        }

        /// <summary>
        /// Initialize method used to prepare object for game play
        /// </summary>
        /// <param name="physicsSimulator">flat earth physics simulator</param>
        /// <param name="content">Content Manager for the game</param>
        public void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.physicsSimulator = physicsSimulator;
            this.content = content;
            enemiesKilled = 0;
            enemyPool.Clear();
            enemiesToDeploy.Clear();
        }

        /// <summary>
        /// Draw method used to render object to the screen
        /// </summary>
        /// <param name="spriteBatch">Sprite Batch used to make draw calls to the screen</param>
        public void Draw(SpriteBatch spriteBatch)
        {
            foreach (GameEnemyObject enemy in enemies)
            {
                if (enemy.IsDeployed || enemy.IsDeploying)
                {
                    enemy.Draw(spriteBatch);
                }
            }
        }

        public void DrawAdditive(SpriteBatch spriteBatch)
        {
            foreach (GameEnemyObject enemy in enemies)
            {
                if (enemy.IsDeployed || enemy.IsDeploying)
                {
                    enemy.DrawAdditive(spriteBatch);
                }
            }
        }

        /// <summary>
        /// Update method to update any state changes within the object, such as new position
        /// </summary>
        /// <param name="gameTime">Clock value for game time since game started</param>
        public void Update(GameTime gameTime)
        {
            if (!isAIEnabled)
            {
                return;
            }

            #region Deploy Enemies
            //Check for deployments
            for (int i = 0; i < enemiesToDeploy.Count; i++)
            {
                if (enemiesToDeploy[i].DeployTime <= GameLevelManager.Instance.CurrentTime && enemies.Count <= 3)
                {
                    AddEnemy(enemiesToDeploy[i].EnemyType, enemiesToDeploy[i].Position);
                    enemiesToDeploy.RemoveAt(i);
                    i--;
                }
            }
            #endregion

            #region Update Enemies
            //iterate through the enemy objects
            for (int i = 0; i < enemies.Count; i++)
            {
                if (!enemies[i].Active)
                {
                    enemyPool.Insert(enemies[i]);
                    enemies.RemoveAt(i);
                    i--;
                    enemiesKilled++;
                    continue;
                }

                enemies[i].Update(gameTime);
            }
            #endregion
        }

        /// <summary>
        /// Clear the list of enemies 
        /// </summary>
        public void ClearEnemies()
        {
            foreach (GameEnemyObject ship in enemies)
            {
                ship.CleanDestroy();
            }

            enemies.Clear();
        }

        /// <summary>
        /// Tells enemies that they can or cant fire
        /// </summary>
        /// <param name="canFire">true to have enemies fire, false to tell enemies to stop firing.  enemy's AI will reset back to default when fire is enabled.</param>
        public void EnemiesCanFire(bool canFire)
        {
            foreach (GameEnemyObject enemy in enemies)
            {
                enemy.CanFire = canFire;
            }
        }

        /// <summary>
        /// Tells enemies that they can or cant move
        /// </summary>
        /// <param name="canMove">true to have enemies move, false to tell enemies to stop moving.  enemy's AI will reset back to default when moving is enabled.</param>
        public void EnemiesCanMove(bool canMove)
        {
            foreach (GameEnemyObject enemy in enemies)
            {
                enemy.CanMove = canMove;
            }
        }
    }
}

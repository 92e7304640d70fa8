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

using NorvoTra.System;
namespace NorvoTra.Game
{
    /// <summary>
    /// Manages projectiles in the game
    /// </summary>
    class GameProjectileManager
    {
        // stores the game projectile manager singleton
        static readonly GameProjectileManager instance = new GameProjectileManager();

        // the projectiles we have in the game -- maintains a list of references!
        List<GameObject> projectiles = new List<GameObject>();

        // a projectile pool, allows us to smart unload stuff
        SmartPool<GameProjectileObject> projectilePool = new SmartPool<GameProjectileObject>();

        // physics objects
        FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator;

        // the content
        Microsoft.Xna.Framework.Content.ContentManager content;

        // our random generator
        Random rand = new Random();

        // our health multiplier for enemy shots ... mostly for player carve jollies
        float enemyMultiplier = 1.0f;
        public static GameProjectileManager Instance
        {
            get { return instance; }
        }

        public Random RandomGenerator
        {
            get { return rand; }
            set { rand = value; }
        }

        public float EnemyMultiplier
        {
            get { return enemyMultiplier; }
            set { enemyMultiplier = value; }
        }

        /// <summary>
        /// Call before you try add a bunch of new projectiles, unlinks all the projectiles
        /// that are being managed 
        /// </summary>
        public void UnlinkAllProjectiles()
        {
            foreach (GameObject gameObject in projectiles)
            {
                (gameObject as GameProjectileObject).Unlink();
            }
        }

        /// <summary>
        /// Returns projectiles in a given range -- only applies to enemy projectiles!
        /// </summary>
        public List<GameObject> FindEnemyProjectilesWithinRadiusOf(Vector2 position, float radius)
        {
            // stores the list of found projectiles
            List<GameObject> foundProjectiles = new List<GameObject>();

            // find them
            foreach (GameObject gameObject in projectiles)
            {
                if (gameObject.GetType().BaseType == typeof(GameProjectileObjectEnemy) &&
                    Vector2.Distance(gameObject.GetPosition(), position) < radius)
                {
                    foundProjectiles.Add(gameObject);
                }
            }
            
            // return them or a zero sized list
            return foundProjectiles;
        }

        /// <summary>
        /// Returns projectiles in a given range -- only applies to player projectiles!
        /// </summary>
        public List<GameObject> FindPlayerProjectilesWithinRadiusOf(Vector2 position, float radius)
        {
            // stores the list of found projectiles
            List<GameObject> foundProjectiles = new List<GameObject>();

            // find them
            foreach (GameObject gameObject in projectiles)
            {
                if (gameObject.GetType().BaseType == typeof(GameProjectileObjectPlayer) &&
                    Vector2.Distance(gameObject.GetPosition(), position) < radius)
                {
                    foundProjectiles.Add(gameObject);
                }
            }

            // return them or a zero sized list
            return foundProjectiles;
        }

        /// <summary>
        /// Finds the nearest projectile, regardless of type, to a given point
        /// </summary>
        /// <param name="position">Point from whence to start</param>
        /// <param name="distance">Distance to the projectile</param>
        /// <returns>Returns the projectile object, null if not found</returns>
        public GameObject FindNearestProjectile(Vector2 position, out float distance)
        {
            // stuff to return 
            if (projectiles.Count == 0)
            {
                distance = 0;
                return null;
            }

            GameObject nearestProjectile = projectiles[0];
            float nearestDistance = float.MaxValue;
            distance = 0.0f;
            
            for (int count = 0; count < projectiles.Count; count++)
            {
                Vector2 tmpPosition = projectiles[count].GetPosition();
                Vector2.Distance(ref tmpPosition, ref position, out distance);

                if (distance < nearestDistance)
                {
                    nearestDistance = distance;
                    nearestProjectile = projectiles[count];
                }
            }

            distance = nearestDistance;
            return nearestProjectile;
        }

        /// <summary>
        /// Finds the nearest Enemy projectile to a given point
        /// </summary>
        /// <param name="position">Point from whence to start</param>
        /// <param name="distance">Distance to the projectile</param>
        /// <returns>Returns the projectile object, null if not found</returns>
        public GameObject FindNearestEnemyProjectile(Vector2 position, out float distance)
        {
            // stuff to return 
            if (projectiles.Count == 0)
            {
                distance = 0;
                return null;
            }

            // find the first enemy projectile ...
            GameObject nearestProjectile = null;
            foreach (GameObject projectile in projectiles)
            {
                if (projectile.GetType().BaseType == typeof(GameProjectileObjectEnemy))
                {
                    nearestProjectile = projectile;
                }
            }

            // if we didn't find an enemy ... lets go home ...
            if (nearestProjectile == null)
            {
                distance = 0.0f;
                return null;
            }


            float nearestDistance = float.MaxValue;
            distance = 0.0f;

            for (int count = 0; count < projectiles.Count; count++)
            {
                if (projectiles[count].GetType().BaseType != typeof(GameProjectileObjectPlayer))
                {
                    Vector2 tmpPosition = projectiles[count].GetPosition();
                    Vector2.Distance(ref tmpPosition, ref position, out distance);

                    if (distance < nearestDistance)
                    {
                        nearestDistance = distance;
                        nearestProjectile = projectiles[count];
                    }
                }
            }

            distance = nearestDistance;
            return nearestProjectile;
        }

        /// <summary>
        /// Finds the nearest Player projectile to a given point
        /// </summary>
        /// <param name="position">Point from whence to start</param>
        /// <param name="distance">Distance to the projectile</param>
        /// <returns>Returns the projectile object, null if not found</returns>
        public GameObject FindNearestPlayerProjectile(Vector2 position, out float distance)
        {
            // stuff to return 
            if (projectiles.Count == 0)
            {
                distance = 0;
                return null;
            }

            // find the first player projectile ...
            GameObject nearestProjectile = null;
            foreach (GameObject projectile in projectiles)
            {
                if (projectile.GetType().BaseType == typeof(GameProjectileObjectPlayer))
                {
                    nearestProjectile = projectile;
                }
            }

            // no player projectiles, get out
            if (nearestProjectile == null)
            {
                distance = 0.0f;
                return null;
            }


            float nearestDistance = float.MaxValue;
            distance = 0.0f;

            for (int count = 0; count < projectiles.Count; count++)
            {
                if (projectiles[count].GetType().BaseType != typeof(GameProjectileObjectEnemy))
                {
                    Vector2 tmpPosition = projectiles[count].GetPosition();
                    Vector2.Distance(ref tmpPosition, ref position, out distance);

                    if (distance < nearestDistance)
                    {
                        nearestDistance = distance;
                        nearestProjectile = projectiles[count];
                    }
                }
            }

            distance = nearestDistance;
            return nearestProjectile;
        }

        /// <summary>
        /// Returns a list of projectiles ... for shooting at
        /// </summary>
        public List<GameObject> ProjectileList
        {
            get
            {
                return projectiles;
            }
            set
            {
                projectiles = value;
            }
        }

        /// <summary>
        /// Add a projectile based on a projectile type
        /// </summary>
        public GameProjectileObject AddProjectile(Type projectileType, Vector2 position, Vector2 target)
        {
            // add a projectile via the call:
            GameProjectileObject projectile = projectilePool.Fetch(projectileType);
            projectile.Initialize(physicsSimulator, content);
            projectile.SetPosition(position);
            projectile.FireTowards(target);
            projectiles.Add(projectile);

            // set the multiplier accordingly
            if (projectile.GetType().BaseType == typeof(GameProjectileObjectEnemy))
            {
                projectile.SetProjectileMultiplier(enemyMultiplier);
            }
                

            return projectile;
        }

        /// <summary>
        /// Smart pool pre-loader
        /// </summary>
        void PreLoadPool(GameProjectileObject projectile)
        {
            projectile.Initialize(physicsSimulator, content);
            projectile.Destroy();
            projectilePool.Insert(projectile);
        }

        /// <summary>
        /// Stores the simulator and content, and preloads the projectiles
        /// </summary>
        /// <param name="physicsSimulator"></param>
        /// <param name="content"></param>
        public void Initialize(FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator, Microsoft.Xna.Framework.Content.ContentManager content)
        {
            this.physicsSimulator = physicsSimulator;
            this.content = content;

            projectilePool.Clear();

            // preload, whee!
            for (int count = 0; count < 5; count ++)
            {
                GameProjectileObject gameProjectileObject;
                gameProjectileObject = new GameProjectileEnemyAntiPlayer();
                gameProjectileObject.Initialize(physicsSimulator, content);
                gameProjectileObject.Destroy();

                gameProjectileObject = new GameProjectileEnemyBounce();
                gameProjectileObject.Initialize(physicsSimulator, content);
                gameProjectileObject.Destroy();

                gameProjectileObject = new GameProjectileEnemyBurstMissile();
                gameProjectileObject.Initialize(physicsSimulator, content);
                gameProjectileObject.Destroy();

                gameProjectileObject = new GameProjectileEnemyDeflection();
                gameProjectileObject.Initialize(physicsSimulator, content);
                gameProjectileObject.Destroy();

                gameProjectileObject = new GameProjectileEnemyDisk();
                gameProjectileObject.Initialize(physicsSimulator, content);
                gameProjectileObject.Destroy();

                gameProjectileObject = new GameProjectileEnemyHellFireMissile();
                gameProjectileObject.Initialize(physicsSimulator, content);
                gameProjectileObject.Destroy();

                gameProjectileObject = new GameProjectileEnemyPlasma();
                gameProjectileObject.Initialize(physicsSimulator, content);
                gameProjectileObject.Destroy();

                gameProjectileObject = new GameProjectileEnemySludge();
                gameProjectileObject.Initialize(physicsSimulator, content);
                gameProjectileObject.Destroy();

                gameProjectileObject = new GameProjectileEnemyBullet();
                gameProjectileObject.Initialize(physicsSimulator, content);
                gameProjectileObject.Destroy();

                gameProjectileObject = new GameProjectileEnemyShotgun();
                gameProjectileObject.Initialize(physicsSimulator, content);
                gameProjectileObject.Destroy();

                gameProjectileObject = new GameProjectileEnemySwarmMissle();
                gameProjectileObject.Initialize(physicsSimulator, content);
                gameProjectileObject.Destroy();

                gameProjectileObject = new GameProjectileEnemyMissile();
                gameProjectileObject.Initialize(physicsSimulator, content);
                gameProjectileObject.Destroy();

                gameProjectileObject = new GameProjectileEnemyCarveShot();
                gameProjectileObject.Initialize(physicsSimulator, content);
                gameProjectileObject.Destroy();

                gameProjectileObject = new GameProjectileBaseBullet();
                gameProjectileObject.Initialize(physicsSimulator, content);
                gameProjectileObject.Destroy();

                gameProjectileObject = new GameProjectilePlayerShotgun();
                gameProjectileObject.Initialize(physicsSimulator, content);
                gameProjectileObject.Destroy();

                gameProjectileObject = new GameProjectileBaseGumDropBullet();
                gameProjectileObject.Initialize(physicsSimulator, content);
                gameProjectileObject.Destroy();

                gameProjectileObject = new GameProjectileExplosion();
                gameProjectileObject.Initialize(physicsSimulator, content);
                gameProjectileObject.Destroy();

                gameProjectileObject = new GameProjectileGumDropBullet();
                gameProjectileObject.Initialize(physicsSimulator, content);
                gameProjectileObject.Destroy();

                gameProjectileObject = new GameProjectileMine();
                gameProjectileObject.Initialize(physicsSimulator, content);
                gameProjectileObject.Destroy();

                gameProjectileObject = new GameProjectileMissile();
                gameProjectileObject.Initialize(physicsSimulator, content);
                gameProjectileObject.Destroy();

                gameProjectileObject = new GameProjectileMissile();
                gameProjectileObject.Initialize(physicsSimulator, content);
                gameProjectileObject.Destroy();

                gameProjectileObject = new GameProjectileTrailBullet();
                gameProjectileObject.Initialize(physicsSimulator, content);
                gameProjectileObject.Destroy();
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            foreach (GameObject gameObject in projectiles)
            {
                gameObject.Draw(spriteBatch);
            }
        }

        public void Update(GameTime gameTime)
        {
            for (int count = 0; count < projectiles.Count; count ++)
            {
                // unhook if dead
                if (projectiles[count].Active == false)
                {
                    projectilePool.Insert((GameProjectileObject)projectiles[count]);
                    projectiles.RemoveAt(count);
                    count--;
                    continue;
                }

                projectiles[count].Update(gameTime);
            }
        }

        /// <summary>
        /// Clears all projectiles
        /// </summary>
        public void ClearProjectiles()
        {
            // whack projectiles before clearing ..
            foreach (GameProjectileObject projectile in projectiles )
            {
                projectile.Destroy();
            }

            projectiles.Clear();
        }

    }
}

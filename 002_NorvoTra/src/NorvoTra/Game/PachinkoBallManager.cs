using System;
using System.Collections.Generic;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;

namespace NorvoTra.Game
{
    /// <summary>
    /// Manages pachinko Balls
    /// </summary>
    class PachinkoBallManager
    {
        List<PachinkoBall> pachinkoBallList = new List<PachinkoBall>();
        private static readonly PachinkoBallManager instance;
        private PhysicsSimulator physicsSimulator;
        private ContentManager content;

        private Random rand = new Random();

        List<int> debrisValues = new List<int>();

        Stack<PachinkoBall> pool = new Stack<PachinkoBall>();

        static PachinkoBallManager()
        {
            instance = new PachinkoBallManager();
        }

        public static PachinkoBallManager Instance
        {
            get { return instance; }
        }

        #region Public Properties

        public List<int> DebrisValues
        {
            get { return debrisValues; }
        }

        #endregion

        #region Private Methods

        private void LoadPool()
        {
            foreach (PachinkoBall ball in pool)
            {
                ball.Dispose();
            }
            pool.Clear();
            
            //load twenty pachinko balls of random size
            for (int i = 0; i < 20; i++)
            {
                PachinkoBall matter = new PachinkoBall();
                switch(RandomManager.Instance.Random.Next(1,4))
                {
                    case 1:
                        matter.Initialize(physicsSimulator, content, PachinkoBallType.Small);
                        break;
                    case 2:
                        matter.Initialize(physicsSimulator, content, PachinkoBallType.Medium);
                        break;
                    case 3:
                        matter.Initialize(physicsSimulator, content, PachinkoBallType.Large);
                        break;
                    default:
                        matter.Initialize(physicsSimulator, content, PachinkoBallType.Medium);
                        break;
                }
                pool.Push(matter);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Method adds a new Pachinko Ball into the world
        /// Can spawn a timed pachinkoball, which will only last a certain amt of time and then go bye bye
        /// </summary>
        /// <param name="position"></param>
        /// <param name="debrisType"></param>
        /// <param name="time"></param>
        public void AddPachinkoBalls(Vector2 position, PachinkoBallType debrisType, int time)
        {
            PachinkoBall matter = pool.Count > 0 ? pool.Pop() : null;

            if (matter != null && matter.Body != null)
            {
                matter.Recycle();
                matter.SetPosition(position);
                matter.DebrisLife = time;
                matter.IsTimed = true;
                pachinkoBallList.Add(matter);
            }
        }

        public List<PachinkoBall> GetListOfPachinkoBallsWithinRadiusOf(Vector2 position, float radius)
        {
            List<PachinkoBall> toReturn = new List<PachinkoBall>();
            float distance = 0;
            for (int i = 0; i < pachinkoBallList.Count; i++)
            {
                    distance = Vector2.Distance(pachinkoBallList[i].GetPosition(), position);
                    if (distance <= radius)
                    {
                        toReturn.Add(pachinkoBallList[i]);
                    }
            }

            return toReturn;
        }



        /// <summary>
        /// Locate a Pachinko Ball based on the passed position
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public PachinkoBall FindPachinkoBall(Vector2 position)
        {
            //sanity check
            if (pachinkoBallList.Count == 0)
            {
                return null;
            }

            PachinkoBall closestPachinkoBall = pachinkoBallList[0];
            float distance = 0;
            float closestValue = float.MaxValue;
            for (int i = 0; i < pachinkoBallList.Count; i++)
            {
                distance = Vector2.Distance(pachinkoBallList[i].GetPosition(), position);
                if (distance < closestValue)
                {
                    closestValue = distance;
                    closestPachinkoBall = pachinkoBallList[i];
                }
            }

            return closestPachinkoBall;
        }

        public List<PachinkoBall> PachinkoBallList
        {
            get { return pachinkoBallList; }
            set { pachinkoBallList = value; }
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
            LoadPool();
        }

        /// <summary>
        /// Draw method used to render object to the screen
        /// </summary>
        /// <param name="spriteBatch">Sprite Batch used to make draw calls to the screen</param>
        public void Draw(SpriteBatch spriteBatch, byte fade)
        {
            foreach (PachinkoBall pachinkoBall in pachinkoBallList)
            {
                pachinkoBall.Draw(spriteBatch, fade);
            }
        }

        /// <summary>
        /// Update method to update any state changes within the object, such as new position
        /// </summary>
        /// <param name="gameTime">Clock value for game time since game started</param>
        public void Update(GameTime gameTime)
        {
            //iterate through the PachinkoBall objects
            for (int i = 0; i < pachinkoBallList.Count; i++)
            {
                if (!pachinkoBallList[i].Active)
                {
                    pachinkoBallList[i].Destroy();
                    pool.Push(pachinkoBallList[i]);
                    pachinkoBallList.RemoveAt(i);
                    i--;
                    continue;
                }
                
                pachinkoBallList[i].Update(gameTime);
            }
        }

        /// <summary>
        /// Clear the list of PachinkoBalls that are on screen
        /// </summary>
        public void ClearPachinkoBalls()
        {
            foreach (PachinkoBall projectile in pachinkoBallList)
            {
                projectile.Destroy();
            }

            pachinkoBallList.Clear();
        }

        #endregion
    }
}

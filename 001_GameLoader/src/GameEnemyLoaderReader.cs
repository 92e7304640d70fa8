/*
 * Rebuilds one scripted enemy entry: GameEnemyLoaderReader.Read reads a position, an enemy type
 * string and a spawn time integer into a new GameEnemyLoader, which simply holds them for the
 * caller.
 */
#region Using Statements


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

#endregion

namespace GameLoader
{
    public class GameEnemyLoaderReader : ContentTypeReader<GameEnemyLoader>
    {        
        protected override GameEnemyLoader Read(ContentReader input, GameEnemyLoader existingInstance)
        {
            GameEnemyLoader gameEnemyLoader = new GameEnemyLoader();
            // Order is vector, string, integer; it must match the stored entry byte for byte.
            gameEnemyLoader.Position = input.ReadVector2();
            gameEnemyLoader.EnemyType = input.ReadString();   
            gameEnemyLoader.TimeToSpawn = input.ReadInt32();            
            return gameEnemyLoader;
        }

    }

    public class GameEnemyLoader //Class used to represent strings held to load into a stage.
    {
        private Vector2 position;
        private string enemyType;
        /// <summary>
        /// Kept as the raw integer from the stream; units and range are not checked here.
        /// </summary>
        private int timeToSpawn;

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }
        public string EnemyType
        {
            get { return enemyType; }
            set { enemyType = value; }
        }        
        public int TimeToSpawn
        {
            get { return timeToSpawn; }
            set { timeToSpawn = value; }
        }
    }
}

/*
 * Rebuilds one procedural enemy entry: GameEnemyProceduralLoaderReader.Read reads an enemy type
 * string followed by an integer value into a new GameEnemyProceduralLoader.
 */
#region Using Statements


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

#endregion

namespace GameLoader
{
    public class GameEnemyProceduralLoaderReader : ContentTypeReader<GameEnemyProceduralLoader>
    {        
        protected override GameEnemyProceduralLoader Read(ContentReader input, GameEnemyProceduralLoader existingInstance)
        {
            GameEnemyProceduralLoader gameEnemyProceduralLoader = new GameEnemyProceduralLoader();
            gameEnemyProceduralLoader.EnemyType = input.ReadString();
            // Unlike GameEnemyLoader, this entry carries no position or spawn time, only the type
            // and one integer, so the two readers cannot share a layout.
            gameEnemyProceduralLoader.EnemyValue = input.ReadInt32();            
            return gameEnemyProceduralLoader;
        }
    }

    public class GameEnemyProceduralLoader
    {
        private string enemyType;
        private int enemyValue;

        public string EnemyType
        {
            get { return enemyType; }
            set { enemyType = value; }
        }
        public int EnemyValue
        {
            get { return enemyValue; }
            set { enemyValue = value; }
        }

    }
}

/*
 * Builds a level's enemy spawn schedule and gum drop pickups from a map description. LoadEnemies
 * loads the allowed unit types named by the map and spends a growing value budget per wave on
 * random units. It then scatters gum drops until their total value reaches the map's figure.
 * Finally it queues all enemies with GameEnemyManager and preloads three of each allowed type.
 * Random values come from the shared RandomManager throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameLoader;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;

namespace NorvoTra.Game
{
    public class ProceduralLevel
    {
        public MapDetailLoader MapDetails;
        public List<GameEnemyProceduralLoader> AllowedUnits;
    }

    class GameEnemyLoaderProcedural
    {
        private void AddEnemies(List<GameEnemyLoader> enemies)
        {
            GameEnemyManager gameEnemyManager = GameEnemyManager.Instance;
            int timeDelay = 0;

            for (int i = 0; i < enemies.Count; i++)
            {
                timeDelay = enemies[i].TimeToSpawn;
                // Enemy types are resolved by prefixing the namespace, so a name with no matching
                // class makes Type.GetType return null. TimeToSpawn is passed as an absolute delay
                // and is not added to the previous enemy's delay.
                gameEnemyManager.AddEnemyToDeployList(Type.GetType("NorvoTra.Game." + enemies[i].EnemyType), enemies[i].Position, timeDelay);
            }

            gameEnemyManager.TotalEnemyToDeployThisLevel = enemies.Count;
        }

        public void LoadEnemies(ContentManager content, MapDetailLoader mapDetails)
        {
            ProceduralLevel proceduralLevel = LoadProceduralLevelParameters(content, mapDetails);
            List<GameEnemyLoader> enemies = CreateEnemies(proceduralLevel);

            AddGumDropHarvestable(proceduralLevel);
            AddEnemies(enemies);

            // preload the distinct enemy types
            for (int i = 0; i < proceduralLevel.AllowedUnits.Count; i++)
            {
                GameEnemyManager.Instance.PreLoadEnemyInPool(Type.GetType("NorvoTra.Game." + proceduralLevel.AllowedUnits[i].EnemyType), 3);
            }
        }

        private List<GameEnemyLoader> CreateEnemies(ProceduralLevel pL)
        {
            List<GameEnemyLoader> enemies = new List<GameEnemyLoader>();
            int waveValue = pL.MapDetails.WaveValue;
            int lowestValue = GetLowestValue(pL.AllowedUnits);
            int typeNumber = 0;

            // Each wave has its own budget, and leftover value is not carried over. With WaveValue
            // 10, acceleration 5 and spawn rate 1000, waves 0, 1 and 2 get budgets of 10, 15 and
            // 20 and spawn at 0, 1000 and 2000.
            for (int timeOffset = 0; timeOffset < pL.MapDetails.WaveSpawnLimit; timeOffset++)
            {
                // increase the value of the wave each spawn
                waveValue = pL.MapDetails.WaveValue + (timeOffset * pL.MapDetails.WaveValueAcceleration);
                
                // Units are drawn at random and redrawn when too costly, until the remaining
                // budget is below the cheapest value. Example: a budget of 10 with unit values 3
                // and 4 could pick 4, then 4, leaving 2, which ends the wave.
                while(waveValue > 0 && waveValue >= lowestValue)
                {
                    // pick unit type
                    typeNumber = NorvoTra.System.RandomManager.Instance.Random.Next(0, pL.AllowedUnits.Count);

                    // check if a unit is available at the type picked
                    if (pL.AllowedUnits[typeNumber].EnemyValue <= waveValue)
                    {
                        GameEnemyLoader enemy = new GameEnemyLoader();
                        enemy.EnemyType = pL.AllowedUnits[typeNumber].EnemyType;
                        enemy.TimeToSpawn = pL.MapDetails.WaveSpawnRate * timeOffset;
                        enemy.Position = GetRandomPosition(pL.MapDetails.LevelSize);
                        enemies.Add(enemy);

                        waveValue -= pL.AllowedUnits[typeNumber].EnemyValue;
                    }
                }
            }

            return enemies;
        }

        private Vector2 GetRandomPosition(Vector2 mapSize)
        {
            Vector2 p = new Vector2();

            // Keeps a 100-unit margin from each edge: a width of 2000 gives X in [-900, 900).
            p.X = NorvoTra.System.RandomManager.Instance.Random.Next((int)(-mapSize.X/2f) + 100, (int)(mapSize.X/2f) - 100);
            p.Y = NorvoTra.System.RandomManager.Instance.Random.Next((int)(-mapSize.Y / 2f ) + 100, (int)(mapSize.Y / 2f) - 100);

            return p;
        }

        private int GetLowestValue(List<GameEnemyProceduralLoader> list)
        {
            // Reads the first entry, so an empty list throws here.
            int lowestNum = list[0].EnemyValue;

            for (int i = 0; i < list.Count; i++)
            {
                if (lowestNum > list[i].EnemyValue)
                {
                    lowestNum = list[i].EnemyValue;
                }
            }

            return lowestNum;
        }

        private ProceduralLevel LoadProceduralLevelParameters(ContentManager content, MapDetailLoader mapDetails)
        {
            ProceduralLevel pL = new ProceduralLevel();
            pL.MapDetails = mapDetails;
            pL.AllowedUnits = content.Load<List<GameEnemyProceduralLoader>>(mapDetails.AllowedUnitsXml);

            return pL;
        }

        private void AddGumDropHarvestable(ProceduralLevel pL)
        {
            int totalNum = pL.MapDetails.GumDropValue;
            int type = 0;

            while (totalNum > 0)
            {
                // Index 0 of GumDropTypes is never picked, since the lower bound is 1 and the
                // upper bound is exclusive.
                type = NorvoTra.System.RandomManager.Instance.Random.Next(1, GameGumDropManager.Instance.GumDropTypes.Count);
                GameGumDrop gD = GameGumDropManager.Instance.AddGumDrop(GetRandomPosition(pL.MapDetails.LevelSize), GameGumDropManager.Instance.GumDropTypes[type]);
                // The loop stops once the summed ObjectValue reaches the map's GumDropValue, so
                // the last drop may overshoot it.
                totalNum -= gD.ObjectValue;          
            }

            // clear all gumDrops that was spawned near the player
            GameGumDropManager.Instance.ClearGumDropsWithinRadiusOf(GameBase.Instance.GetPosition(), 150);
        }
    }
}

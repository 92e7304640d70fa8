/*
 * Holds one scheduled enemy spawn: which enemy type to create, where it appears, and the deploy
 * time at which it should enter.
 */
using System;
using Microsoft.Xna.Framework;

namespace NorvoTra.Game
{
    struct EnemyToDeploy
    {
        public Type EnemyType;
        public Vector2 Position;
        public int DeployTime;

        public EnemyToDeploy(Type enemyType, Vector2 position, int deployTime)
        {
            EnemyType = enemyType;
            Position = position;
            DeployTime = deployTime;
        }
    }
}

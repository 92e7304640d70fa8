/*
 * Holds one player's saved profile as public fields: name, level progress, unlocked levels, high
 * scores, play statistics and chosen difficulty. It is marked Serializable so the whole object can
 * be written and read as one unit.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using NorvoTra.System;
using GameStateManagement;

namespace NorvoTra.Game
{
    [Serializable]
    public class PlayerProfile
    {
#region Fields

        public string UserName; 
        public string CurrentLevel;
        public int CurrentMapIndex;
        
        public List<bool> UnlockedLevel;
        public List<HighScore> Scores;
        public int EnemiesKilled;

        public int SmashCount;
        public int DamageTaken;
        public int DamageDealt;
        public int TotalTimePlayed;
        public int WinCount;
        public int LossCount;
        public int GumDropCount;
        
        /// <summary>
        /// A newly constructed profile starts on Normal difficulty.
        /// </summary>
        public Difficulty Difficulty = Difficulty.Normal;

#endregion
    }
}

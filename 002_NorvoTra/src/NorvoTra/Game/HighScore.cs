using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using GameStateManagement;
using NorvoTra.System;
namespace NorvoTra.Game
{
    /// <summary>
    /// Stores one entry in the high score table
    /// </summary>
    [Serializable]
    public struct HighScore
    {
        public int Score;           // the score of the this entry
        public string Name;         // the player's name of this entry
        public string level;
    }
}

/*
 * Picks calm, action or hectic music from the number of active enemies. SetMusic stores and
 * preloads the three tracks and starts the calm one. It must run before Update, which indexes the
 * stored paths by the state's integer value.
 */
using System;
using NorvoTra.Game;
using Microsoft.Xna.Framework;

namespace NorvoTra.System
{
    class GameMusicStateManager
    {

        private static readonly GameMusicStateManager instance;
        private MusicState musicState;
        private int enemyCount;
        private string[] musicPaths = new string[3];

        static GameMusicStateManager()
        {
            instance = new GameMusicStateManager();
        }

        public static GameMusicStateManager Instance
        {
            get { return instance; }
        }

        //Sets the tracks for changing music
        public void SetMusic(string calm, string action, string hectic)
        {
            musicPaths[0] = calm;
            musicPaths[1] = action;
            musicPaths[2] = hectic;

            AudioManager.Instance.PreloadWMA(musicPaths[0], musicPaths[1], musicPaths[2]);
            AudioManager.Instance.PlayWMA(calm, true);
        }

        public void Update(GameTime gameTime)
        {
            //Check how many enemies are active
            enemyCount = GameEnemyManager.Instance.GetCountOfActiveEnemies();

            //If there are no enemies on screen
            if (enemyCount == 0)
            {
                musicState = MusicState.Calm;
            }
            else if (enemyCount > 4 && enemyCount < 8)
            {
                //If the music is calm, set the track to action
                if (musicState == MusicState.Calm)
                {
                    // Action is only reached from calm, so 5 to 7 enemies after hectic keep
                    // hectic, and 1 to 4 enemies change nothing; hectic ends only when the count
                    // reaches 0.
                    musicState = MusicState.Action;
                }


            }
            else if (enemyCount >= 8)
            {
                musicState = MusicState.Hectic;
            }

            // Called on every update with the current state's track, whether or not the state
            // changed.
            AudioManager.Instance.PlayWMA(musicPaths[(int)musicState], false);
        }

    }
}

using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Input;

namespace NorvoTra.Game
{
    public class PlayerProfileManager
    {
        public PlayerProfileManager() { }

        static readonly PlayerProfileManager instance = new PlayerProfileManager();
        public static PlayerProfileManager Instance
        {
            get { return instance; }
        }

        string gamerName = "player1";

        StorageDevice device;
        public StorageDevice Device
        {
            get { return device; }
        }

        public PlayerIndex playerIndex;
        public PlayerIndex PlayerIndex
        {
            get {
                return playerIndex;
            } 
            set {
                playerIndex = value;
            }
        }

        // set up our player profile.
        PlayerProfile playerProfile;
        public PlayerProfile CurrentPlayerProfile
        {
            get { return playerProfile; }
        }

        // the score table per level
        Dictionary<String, List<HighScore>> highScores = new Dictionary<string, List<HighScore>>();

        List<string> mapList = new List<string>();
        public string GamerName
        {
            get
            {
                string currentGamerName = "player";
                try
                {
                    currentGamerName = Gamer.SignedInGamers[playerIndex].Gamertag;
                }
                catch (Exception e)
                {
                    currentGamerName = "player";
                }
                return currentGamerName;
            }
        }
       
        public List<string> MapList
        {
            get
            {
                return mapList;
            }
            set
            {
                mapList = value;
            }
        }

        int currentMapIndex;
        public int CurrentMapIndex
        {
            get
            {
                return currentMapIndex;
            }
            set
            {
                currentMapIndex = value;
            }
        }
        public string CurrentMap
        {
            get { return mapList[currentMapIndex]; }
        }

        public string NextMap
        {
            get
            {
                if (currentMapIndex + 1 < mapList.Count)
                {
                    currentMapIndex += 1;
                    return mapList[currentMapIndex];
                }
                return "";
            }
        }



        // make sure that we can allow our player to tell a friend
        // if not, throw up a warning
        public bool CanPlayerTellAFriend()
        {
            SignedInGamer gamer = Gamer.SignedInGamers[playerIndex];
            
            // if it's null, we don't have anyone
            if (gamer == null)
            {
                return false;
            }

            if (!gamer.IsSignedInToLive)
            {
                return false;
            }

            if (gamer.Privileges.AllowCommunication == GamerPrivilegeSetting.Blocked)
            {
                return false;
            }

            // if we get here, we're alright
            return true;
        }

        public bool CanPlayerBuyGame()
        {
            SignedInGamer gamer = Gamer.SignedInGamers[playerIndex];

            // if it's null, we don't have anyone
            if (gamer == null)
            {
                return false;
            }

            if (!gamer.IsSignedInToLive)
            {
                return false;
            }

            return gamer.Privileges.AllowPurchaseContent;
        }

        // when we get here, we'll call this from a victory screen.  IF we're not playing
        // arcade games, we'll look to see if we have any other maps to unlock.
        public bool UnlockNextMap()
        {
            // if we have finished the current map and there is a next one available...
            if ((currentMapIndex + 1) < mapList.Count)
            {
                if ((currentMapIndex + 1) < playerProfile.UnlockedLevel.Count)
                {
                    if (playerProfile.UnlockedLevel[currentMapIndex + 1])
                    {
                        // Just ensure it's unlocked, but results in no new unlock for display purposes
                        playerProfile.UnlockedLevel[currentMapIndex + 1] = true;
                        return false;
                    }
                    else
                    {
                        playerProfile.UnlockedLevel[currentMapIndex + 1] = true;
                        return true;
                    }
                }
            }
            return false;
        }

        public void SetMatchingMapIndex(string mapName)
        {
            for (int i = 0; i < mapList.Count; i++)
            {
                if (MapList[i] == mapName)
                {
                    currentMapIndex = i;
                    return;
                }
            }
        }

        public int SaveHighScore(string level, string name, int score, bool doSave = false)
        {
            // make a new HighScore
            HighScore newHighScore = new HighScore();
            newHighScore.level = level;
            newHighScore.Name = name;
            newHighScore.Score = score;


            // see if our new score deserves a high score
            for (int i = 0; i < highScores[level].Count; i++)
            {
                if (score > highScores[level][i].Score)
                {
                    if (doSave)
                    {
                        // insert our high score
                        highScores[level].Insert(i, newHighScore);

                        // now, drop off the last guy, keeping the best highscore table around
                        if (highScores[level].Count >= 5)
                        {
                            highScores[level].RemoveRange(5, highScores[level].Count - 5);
                        }
                    }

                    // should we serialization our new list?
                    Save();
                    return i + 1;
                }
            }
            return 0;
        }

        public List<HighScore> GetHighScoreTable(String level)
        {
            return highScores[level];
        }

        private void LoadHighScoreTable()
        {
            highScores = new Dictionary<string, List<HighScore>>();

            foreach (HighScore high in playerProfile.Scores)
            {
                if (highScores.ContainsKey(high.level))
                {
                    highScores[high.level].Add(high);
                }
                else
                {
                    List<HighScore> levelScores = new List<HighScore>();
                    levelScores.Add(high);
                    highScores.Add(high.level, levelScores);
                }
            }
        }

        private void GenerateNewHighScoreTable()
        {
            playerProfile.Scores = new List<HighScore>();
            foreach (string levelName in mapList)
            {
                // Make a high score table for that level
                List<HighScore> levelScores = new List<HighScore>();
                for (int j = 0; j < 5; j++)
                {
                    HighScore scorer = new HighScore();
                    scorer.level = levelName;
                    scorer.Name = "player";
                    scorer.Score = 0;
                    levelScores.Add(scorer);
                }

                highScores.Add(levelName, levelScores);
            }
        }

        // serializes our current high score table for later reading
        public void SaveExistingHighScores()
        {
            // wipe out our current high scores
            playerProfile.Scores = new List<HighScore>();

            // go through each list of high scores and make a new list out of them
            foreach (KeyValuePair<string, List<HighScore>> tuple in highScores)
            {
                // get the high score list out of our pair
                foreach (HighScore score in tuple.Value)
                {
                    // add that high score to our list
                    playerProfile.Scores.Add(score);
                }
            }
        }

        public void Inititialize()
        {
            mapList.Add("maps/level1");
            mapList.Add("maps/level2");
            mapList.Add("maps/level3");
            mapList.Add("maps/level4");
            mapList.Add("maps/level5");
            mapList.Add("maps/level6");
            mapList.Add("maps/level7");
            mapList.Add("maps/level8");
            mapList.Add("maps/level9");
            mapList.Add("maps/level10");
            mapList.Add("maps/level11");
            mapList.Add("maps/level12");
            mapList.Add("maps/level13");
            mapList.Add("maps/level14");
            mapList.Add("maps/level15");
            mapList.Add("maps/level16");
            mapList.Add("maps/level17");
            mapList.Add("maps/level18");
            mapList.Add("maps/level19");
            mapList.Add("maps/level20");
            mapList.Add("maps/survival");
            gamerName = "GumDropCelestialFrontier6";
            Load();
        }

        

        private void WriteToStorage()
        {
            // we'll just write stuff to file, no need to ask user to pick a device
            try
            {
                SaveExistingHighScores();


                string fileName = "";
                fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), gamerName + ".xml");

                FileStream stream = File.Open(fileName, FileMode.Create);
                XmlSerializer serializer = new XmlSerializer(typeof(PlayerProfile));

                serializer.Serialize(stream, playerProfile);

                stream.Close();
            }
            catch (Exception e)
            {

            }
        }

        #region Device Selection
        // SAVING

        
        /// <summary>
        /// Determines if the savegame was disconnected, requiring the player to select
        /// a new one.
        /// 
        /// Ideally, run this boolean after you attempt to save the game.
        /// </summary>
        bool informedStorageDisconnected;
        public bool DidStorageDisconnect
        {
            get
            {
                if (attemptedLoad && device != null)
                {
                    if (!device.IsConnected && !informedStorageDisconnected)
                    {
                        informedStorageDisconnected = true;
                        return true;
                    }
                    else if (device.IsConnected)
                    {
                        return false;
                    }

                }
                return false;

            }
        }

        public void ConfirmStorageDevice(object sender, EventArgs e)
        {
            GetStorageDevice();
        }

        bool attemptedLoad;

        public bool FinishedStorageCallBack()
        {
            return attemptedLoad;
        }


        void StorageCompletedCallback(IAsyncResult result)
        {
            device = Guide.EndShowStorageDeviceSelector(result);
            attemptedLoad = true;

            if (device != null)
            {
                informedStorageDisconnected = false;
            }
        }

        /// <summary>
        /// Gets a storage device from the gamer
        /// </summary>
        public void GetStorageDevice()
        {
            if (device != null && !device.IsConnected)
            {
                device = null;
                attemptedLoad = false;
            }
        }

        #endregion

        public void Load()
        {
            try
            {
                playerProfile = new PlayerProfile();
                highScores = new Dictionary<string, List<HighScore>>();

                //get our player profile
                string fileName = "";
                fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), gamerName + ".xml");

                if (!File.Exists(fileName))
                {
                    playerProfile = new PlayerProfile();

                    GenerateNewHighScoreTable();

                    playerProfile.UnlockedLevel = new List<bool>();

                    playerProfile.UnlockedLevel.Add(true);

                    for (int i = 0; i < mapList.Count - 1; i++)
                    {
                        playerProfile.UnlockedLevel.Add(false);
                    }
                }
                else
                {
                    using (FileStream stream = File.Open(fileName, FileMode.OpenOrCreate, FileAccess.Read))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(PlayerProfile));

                        playerProfile = (PlayerProfile)serializer.Deserialize(stream);
                    }

                    LoadHighScoreTable();

                    CurrentMapIndex = playerProfile.CurrentMapIndex;
                }
            }
            catch (Exception e)
            {
                playerProfile = new PlayerProfile();

                GenerateNewHighScoreTable();

                playerProfile.UnlockedLevel = new List<bool>();

                playerProfile.UnlockedLevel.Add(true);

                for (int i = 0; i < mapList.Count - 1; i++)
                {
                    playerProfile.UnlockedLevel.Add(false);
                }
            }
        }

        // write out our xml
        public void Save()
        {
            WriteToStorage();
        }

    }
}

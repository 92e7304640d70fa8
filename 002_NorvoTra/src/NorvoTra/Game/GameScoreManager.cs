/*
 * Counts per-session statistics in a shared instance, adds them to the current player profile,
 * saves it, and computes a defense grade from damage taken. Load zeroes the counters at the start
 * of a session. The event methods increment them during play. SaveResults and CalculateGrades read
 * them at the end.
 */
using System;
using Microsoft.Xna.Framework;

namespace NorvoTra.Game
{
    class GameScoreManager
    {
        static readonly GameScoreManager instance;

        int score;
        int healthReceived;
        int damageReceived;
        int enemiesKilled;
        int smashCount;
        int winCount;
        int lossCount;
        int gumDropCollected;
        float defensePercentage;

        static GameScoreManager()
        {
            instance = new GameScoreManager();
        }

        public static GameScoreManager Instance
        {
            get
            {
                return instance;
            }
        }

        public float DefensePercentage
        {
            get { return defensePercentage; }
        }

        public int Score
        {
            get { return score; }
            set { score = value; }
        }

        /// <summary>
        /// defensePercentage is not touched here; CalculateGrades overwrites it.
        /// </summary>
        public void Load()
        {
            enemiesKilled = 0;
            smashCount = 0;
            score = 0;
            winCount = 0;
            lossCount = 0;
            gumDropCollected = 0;
            healthReceived = 0;
            damageReceived = 0;
        }

        Random rand = new Random();

        public void GumDropCollected()
        {
            gumDropCollected++;
        }

        public void Lost()
        {
            lossCount++;
        }

        public void Win()
        {
            winCount++;
        }

        public void Smashed()
        {
            smashCount++;
        }

        public void EnemyKilled()
        {
            enemiesKilled++;
        }

        public void HealthReceived(int health)
        {
            healthReceived += health;
        }

        public void DamageReceived(int damage)
        {
            damageReceived += damage;
        }

        /// <summary>
        /// Adds the counters to the profile totals, so calling it twice in one session counts them
        /// twice. Elapsed time is divided by 1000 before it is added: a CurrentTime of 125000 adds
        /// 125. healthReceived is not written to the profile.
        /// </summary>
        public void SaveResults()
        {
            PlayerProfileManager.Instance.CurrentPlayerProfile.DamageTaken += damageReceived;
            PlayerProfileManager.Instance.CurrentPlayerProfile.EnemiesKilled += enemiesKilled;
            PlayerProfileManager.Instance.CurrentPlayerProfile.SmashCount += smashCount;
            PlayerProfileManager.Instance.CurrentPlayerProfile.LossCount += lossCount;
            PlayerProfileManager.Instance.CurrentPlayerProfile.WinCount += winCount;
            PlayerProfileManager.Instance.CurrentPlayerProfile.GumDropCount += gumDropCollected;
            PlayerProfileManager.Instance.CurrentPlayerProfile.TotalTimePlayed += GameLevelManager.Instance.CurrentTime / 1000;
            PlayerProfileManager.Instance.Save();
        }

        public void CalculateGrades()
        {
            // With no damage the grade is a full 1, and the health totals are not read.
            if (damageReceived == 0)
            {
                defensePercentage = 1;
                return;
            }
            float maxTotal = GamePlayer.Instance.MaxHealth + GameBase.Instance.MaxHealth;
            // For example, a player max of 100 and a base max of 400 give 500, and 125 damage then
            // yields 0.75. Damage above the total gives a negative value, such as -0.2 for 600.
            defensePercentage = (maxTotal - damageReceived) / maxTotal;
        }
    }
}

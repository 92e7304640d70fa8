/*
 * Builds and refreshes the in-game heads-up display through one shared instance. Initialize must
 * run first: it stores the content manager, works out anchor positions from the screen resolution,
 * sets up the base and ship health bars, and creates twenty enemy finders plus a pool of text
 * pop-ups. Update runs each frame. It feeds current health into the bars, writes score and
 * objective text through FontManager, ages and recycles pop-ups, and points finders at active
 * enemies. DrawInGameSpace renders pop-ups and finders, and Draw renders the two bars.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using FarseerGames.FarseerPhysics;

using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameHUDManager
    {
        #region Singleton
        /// <summary>
        /// The static constructor sets the shared completion message that is shown once the level
        /// is won.
        /// </summary>
        static GameHUDManager()
        {
            objectiveComplete = "Objective Complete: Return to the Base";
        }

        private static readonly GameHUDManager instance = new GameHUDManager();

        public static GameHUDManager Instance
        {
            get { return instance; }
        }
        #endregion

        /// <summary>
        /// Takes a free TextPopUp from the pool, or gets a new one from the pool's fallback when
        /// none is free. It reinitializes the pop-up so no state from an earlier use carries over.
        /// The pop-up is drawn until its time runs out, and then Update returns it to the pool.
        /// </summary>
        public void AddTextPopUp(Vector2 position, string text, Color color, int time, float scale)
        {
            scoreTemp = textPopUpPool.Fetch(typeof(TextPopUp));
            scoreTemp.Initialize(content, position, text, color, time, scale);
            textPopUps.Add(scoreTemp);
        }

        public void Initialize(ContentManager content)
        {
            this.content = content;

            resolution = new Vector2(ResolutionManager.Instance.ScreenWidth, ResolutionManager.Instance.ScreenHeight);
            textPopUps.Clear();

            // Anchors are laid out within the upper 90 percent of the screen height. At 1280 by
            // 720, Y becomes 648, so lowerLeft is (340, 528), upperMiddle is (640, 83) and middle,
            // shifted down below, ends at (640, 374).
            resolution.Y *= .9f;

            lowerLeft = new Vector2(resolution.X / 2 - 300, resolution.Y - 120);
            belowLowerLeft = lowerLeft;
            belowLowerLeft.Y += 110;
            aboveLowerLeft = lowerLeft;
            aboveLowerLeft.X = resolution.X / 2;
            aboveLowerLeft.Y -= 15;

            lowerRight = new Vector2(resolution.X / 2 + 60, resolution.Y - 20);
            belowLowerRight = lowerRight;
            belowLowerRight.Y += 25;

            lowerMiddle = new Vector2(resolution.X / 2, resolution.Y - 10);
            belowLowerMiddle = lowerMiddle;
            belowLowerMiddle.Y += 40;

            // upperRight and upperLeft use fixed pixel coordinates that do not follow the
            // resolution, so the two health bars keep the same place on any screen size.
            upperRight = new Vector2(740, 60);
            upperLeft = new Vector2(70, 60);
            belowUpperLeft = upperLeft;
            belowBelowUpperLeft = upperLeft;
            belowUpperLeft.Y += 50;
            belowUpperLeft.X -= 40;

            upperMiddle = new Vector2(resolution.X / 2, 83);
            belowUpperMiddle = upperMiddle;
            belowUpperMiddle.Y += 25;
            rightUpperLeft = upperLeft;
            rightUpperLeft.X += 60;
            rightUpperLeft.Y -= 30;
            belowRightUpperLeft = upperLeft;
            belowRightUpperLeft.X += 60;
            belowRightUpperLeft.Y += 20;

            middle = new Vector2(resolution.X / 2, resolution.Y / 2);
            belowMiddle1 = new Vector2(resolution.X / 2, resolution.Y / 2);
            belowMiddle2 = new Vector2(resolution.X / 2, resolution.Y / 2);
            belowMiddle3 = new Vector2(resolution.X / 2, resolution.Y / 2);
            belowMiddle2.X -= 100;
            belowMiddle3.X -= 100;
            middle.Y += 50;
            belowMiddle1.Y += 120;
            belowMiddle2.Y += 170;
            belowMiddle3.Y += 230;

            // Bar maximums are read from GameBase and GamePlayer at this point, so those instances
            // need their max health set before this call.
            baseHealth.Initialize(content, "HUD/baseGenericBar", GameBase.Instance.MaxHealth, localizationManager.Text["hudBase"], upperLeft, "HUD/baseLife");
            playerHealth.Initialize(content, "HUD/baseGenericBar", GamePlayer.Instance.MaxHealth, localizationManager.Text["hudShip"], upperRight, "HUD/shipLife");

            baseFinder.Initialize(content, Color.Blue);

            objectiveInTheMiddleTime.Active = true;
            objectiveInTheMiddleTime.Reset();
            gameObjectFinders.Clear();
            // Seeds the pool with twenty pop-ups. The finder list, cleared above, gets twenty red
            // finders, which caps how many enemies can be marked at once.
            for (int i = 0; i < 20; i++)
            {
                textPopUpPool.Insert(new TextPopUp());
            }
            for (int i = 0; i < 20; i++)
            {
                GameObjectFinder finder = new GameObjectFinder();
                finder.Initialize(content, Color.Red);
                gameObjectFinders.Add(finder);
            }
            objectiveToPrint = "";
        }

        public void DrawInGameSpace(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < textPopUps.Count; i++)
            {
                textPopUps[i].Draw(spriteBatch);
            }
            baseFinder.Draw(spriteBatch);
            foreach (GameObjectFinder gameObjectFinder in gameObjectFinders)
            {
                gameObjectFinder.Draw(spriteBatch);
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            baseHealth.Draw(spriteBatch);
            playerHealth.Draw(spriteBatch);
        }

        public void Update(GameTime gameTime)
        {
            screenWidth = ResolutionManager.Instance.ScreenWidth / 2;
            baseHealth.Update(gameTime, GameBase.Instance.Health);
            playerHealth.Update(gameTime, GamePlayer.Instance.Health);
            // The score string is rebuilt only when the score changes. previousScore starts at -1,
            // so the first Update always builds it.
            if (previousScore != GameScoreManager.Instance.Score)
            {
                scoreText = localizationManager.Text["hudScore"] + GameScoreManager.Instance.Score;
                previousScore = GameScoreManager.Instance.Score;
            }
            FontManager.Instance.DisplayGameText(scoreText, belowUpperMiddle, 1, Justification.Center, Color.White);

            if (!GameLevelManager.Instance.PlayerWon)
            {
                // The objective text is likewise rebuilt only when the count of remaining enemies
                // changes.
                if (previousObjective != GameEnemyManager.Instance.TotalEnemyLeftInThisLevel)
                {
                    previousObjective = GameEnemyManager.Instance.TotalEnemyLeftInThisLevel;
                    objectiveToPrint = "Destroy " + GameEnemyManager.Instance.TotalEnemyLeftInThisLevel.ToString() + " Enemies";
                }
                FontManager.Instance.DisplayGameText(objectiveToPrint, upperMiddle, 1, Justification.Center, Color.White);

                if (GameBase.Instance.IsPlayerBeingHealed())
                {
                    FontManager.Instance.DisplayGameText("Ship being repaired. Power diverted away from turrets", middle, 1, Justification.Center, Color.White);
                }
            }
            else if (GameLevelManager.Instance.PlayerWon)
            {
                FontManager.Instance.DisplayGameText(objectiveComplete, middle, 1, Justification.Center, Color.White);
            }

            // Expired pop-ups go back to the pool and are removed in place. Stepping i back keeps
            // the element that slides into slot i from being skipped.
            for (int i = 0; i < textPopUps.Count; i++)
            {
                textPopUps[i].Update(gameTime);
                if (textPopUps[i].TimeOver)
                {
                    textPopUpPool.Insert(textPopUps[i]);
                    textPopUps.RemoveAt(i);
                    i--;
                }
            }

            baseFinder.Update(gameTime, GameBase.Instance);

            // Finders are handed out in the order of the active-enemy list, one per enemy, until
            // all twenty are used. The loop also stops when the player is inactive or the base
            // reports a win. Finders left over are not updated this frame.
            int counter = 0;
            foreach (GameObject gameObject in GameEnemyManager.Instance.GetListOfActiveEnemies())
            {
                if (counter >= gameObjectFinders.Count || !GamePlayer.Instance.Active || GameBase.Instance.PlayerWon)
                {
                    break;
                }
                gameObjectFinders[counter].Update(gameTime, gameObject);
                counter++;
            }
        }

        #region Variables
        private ContentManager content;

        private int screenWidth;

        private Vector2 lowerLeft;
        private Vector2 belowLowerLeft;
        private Vector2 lowerRight;
        private Vector2 belowLowerRight;
        private Vector2 lowerMiddle;
        private Vector2 belowLowerMiddle;

        private Vector2 upperMiddle;
        private Vector2 belowUpperMiddle;
        private Vector2 upperLeft;
        private Vector2 upperRight;

        private Vector2 middle;
        private Vector2 belowMiddle1;
        private Vector2 belowMiddle2;
        private Vector2 belowMiddle3;

        private Vector2 belowUpperLeft;
        private Vector2 belowUpperRight;
        private Vector2 belowBelowUpperLeft;
        private Vector2 rightUpperLeft;
        private Vector2 belowRightUpperLeft;

        private Vector2 aboveLowerLeft;

        private Vector2 resolution;

        private InformationBar baseHealth = new InformationBar();
        private InformationBar playerHealth = new InformationBar();

        private List<GameObjectFinder> gameObjectFinders = new List<GameObjectFinder>();
        private GameObjectFinder baseFinder = new GameObjectFinder();

        private TimePair objectiveInTheMiddleTime = new TimePair(10000);

        LocalizationManager localizationManager = LocalizationManager.Instance;

        static string objectiveComplete;

        private List<TextPopUp> textPopUps = new List<TextPopUp>();
        private SmartPool<TextPopUp> textPopUpPool = new SmartPool<TextPopUp>();
        TextPopUp scoreTemp;

        string objectiveToPrint = "";
        string scoreText;

        /// <summary>
        /// -1 means nothing is cached yet, so the first comparison in Update always differs.
        /// </summary>
        int previousScore = -1;
        int previousObjective = -1;

        #endregion
    }
}

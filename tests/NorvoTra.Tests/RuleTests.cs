using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GameLoader;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using NorvoTra.Game;
using Xunit;

namespace NorvoTra.Tests
{
    /// <summary> The rules that the jobs rest on, each through the game's own managers and screens. </summary>
    public class RuleTests
    {
        GameDriver game = GameDriver.Instance;

        [Fact]
        public void ContentDataComesBackAsWrittenThroughTheGameLoaderReaders()
        {
            game.MainMenu();
            game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.UnlockedLevel[4] = true);
            game.Accept("Drift");
            // GameLevelManager.LoadLevel("maps/level5") has run under the launch screen
            MapDetailLoader map = game.Do(() => GameLevelManager.Instance.MapDetails);
            Assert.Equal(new Vector2(2500, 2500), map.LevelSize);
            Assert.Equal("Collect 10", map.WinCondition);
            Assert.Equal("Sound/Music/high", map.HighBPM);
            Assert.Equal(3, map.SmashCount);

            List<BaseTurretLoader> loadOut = game.Do(() => game.Game.Content.Load<List<BaseTurretLoader>>(map.BaseLoadOut));
            Assert.Equal(new[] { "GameTurretPlayerShotgun", "GameTurretBaseDebrisBeam" }, loadOut.Select(t => t.Type));
            Assert.Equal(loadOut.Select(t => t.Type), game.Do(() => GameTurretManager.Instance.TurretList.Where(t => t.Host == GameBase.Instance).Select(t => t.GetType().Name).ToList()));
            Assert.Equal(new Vector2(60, -50), loadOut[1].Position);
            List<GameEnemyProceduralLoader> units = game.Do(() => game.Game.Content.Load<List<GameEnemyProceduralLoader>>(map.AllowedUnitsXml));
            Assert.Equal("GameEnemyTank", units[2].EnemyType);
            Assert.Equal(3, units[2].EnemyValue);
            List<CelestialBodiesLoader> bodies = game.Do(() => game.Game.Content.Load<List<CelestialBodiesLoader>>(map.CelestialBodies));
            Assert.Equal("level/gravitySpiral2", bodies.Single().Path);
            Assert.Equal("sludge", bodies.Single().Type);
        }

        [Fact]
        public void ScreensTransitionOnAndExitingRemovesThemAfterTransitionOff()
        {
            game.MainMenu();
            CreditsMenuScreen credits = game.Do(() => new CreditsMenuScreen());
            game.Do(() => game.Screens.AddScreen(credits));
            Assert.Equal(ScreenState.TransitionOn, game.Do(() => credits.ScreenState));
            game.UntilTop<CreditsMenuScreen>();
            Assert.Equal(255, game.Do(() => credits.TransitionAlpha));

            game.Do(() => credits.ExitScreen());
            game.Frames(1);
            Assert.Equal(ScreenState.TransitionOff, game.Do(() => credits.ScreenState));
            game.Until(() => !game.Screens.GetScreens().Contains(credits));
            game.UntilTop<MainMenuScreen>();
        }

        [Fact]
        public void AnEnemyShotThatHitsTheShipDamagesIt()
        {
            game.Play("First Contact");
            int health = game.Do(() => GamePlayer.Instance.Health);
            game.Do(() =>
            {
                // away from the base, whose parts stop the shot
                Vector2 ship = new Vector2(-600, 600);
                GamePlayer.Instance.SetPosition(ship);
                GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyBullet), ship + new Vector2(80, 0), ship);
            });
            game.Until(() => GamePlayer.Instance.Health < health, 200);
        }

        [Fact]
        public void TheBaseMissileTurretFiresMissilesThatDamageAnEnemy()
        {
            game.Play("First Contact");
            // F5 clears the level's own enemies and E stops the base: one target for the missiles, out of the shotgun's reach
            game.Press(Keys.F5);
            game.Until(() => GameEnemyManager.Instance.AreAllEnemiesDead);
            game.Press(Keys.E);
            Assert.Equal(BaseOrders.Stop, game.Do(() => GameBase.Instance.BaseOrders));
            GameEnemyObject enemy = game.Do(() =>
            {
                GameTurretManager.Instance.AddTurret(typeof(GameTurretBaseMissile), GameBase.Instance, new Vector2(0, 60));
                return GameEnemyManager.Instance.AddEnemy(typeof(GameEnemySoldier), GameBase.Instance.GetPosition() + new Vector2(0, 700));
            });
            game.Until(() => enemy.IsDeployed);
            int health = game.Do(() => enemy.Health);
            game.Until(() => GameProjectileManager.Instance.ProjectileList.Any(p => p is GameProjectileMissile), 400);
            game.Until(() => enemy.Health < health || !enemy.Active, 600);
        }

        [Fact]
        public void TheBorderKeepsTheShipInTheGameArea()
        {
            game.Play("First Contact");
            game.Press(540, Keys.D);
            Assert.InRange(game.Do(() => GamePlayer.Instance.GetPosition().X), 0, game.Do(() => GameBorder.Instance.PlayableArea.Right));
        }

        [Fact]
        public void AGumDropHitByTheShipsShotFollowsTheShipOnItsSpring()
        {
            game.Play("First Contact");
            GameGumDrop drop = game.Do(() =>
            {
                // away from the base, whose parts stop the shot
                Vector2 ship = new Vector2(-600, 600);
                GamePlayer.Instance.SetPosition(ship);
                GameGumDrop gumDrop = GameGumDropManager.Instance.AddGumDrop(ship + new Vector2(150, 0), GameGumDropManager.Instance.GumDropTypes[1]);
                GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileGumDropBullet), ship + new Vector2(40, 0), ship + new Vector2(150, 0));
                return gumDrop;
            });
            game.Until(() => drop.IsLinked, 300);

            game.Do(() => GamePlayer.Instance.SetPosition(drop.GetPosition() + new Vector2(0, -500)));
            game.Until(() => Vector2.Distance(drop.GetPosition(), GamePlayer.Instance.GetPosition()) < 300, 1500);
        }

        [Fact]
        public void ACollectGoalIsWonOnlyWithTheWholeCount()
        {
            game.Play("First Contact");
            // level 1 is "Collect 10": one more gum drop at a time, the goal holds from ten on
            for (int drops = 0; drops < 15; drops++)
            {
                game.Do(() => Assert.Equal(GamePlayer.Instance.GetDebrisCount() >= 10, GameLevelManager.Instance.PlayerWon));
                game.Do(() => GamePlayer.Instance.AddDebrisCount(1));
                game.Frames(2);
            }
            Assert.True(game.Do(() => GameLevelManager.Instance.PlayerWon));
        }

        [Fact]
        public void DestroyAndSurviveGoalsAreWonOnlyOnceMet()
        {
            game.MainMenu();
            game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.UnlockedLevel[2] = PlayerProfileManager.Instance.CurrentPlayerProfile.UnlockedLevel[3] = true);
            // level 3 is "Destroy All Enemies": the waves still to come count until F5 clears them
            game.Play("Defense");
            Assert.False(game.Do(() => GameLevelManager.Instance.PlayerWon));
            game.Press(Keys.F5);
            game.Until(() => GameLevelManager.Instance.PlayerWon, 300);

            // level 4 is "Survive 60": not won a moment before the sixtieth second, won after it
            game.Accept("Open Space");
            game.Click("Launch");
            game.Until(() => GamePlayer.Instance.PlayerHasControl, 3000);
            game.Do(() => typeof(GamePlayer).GetField("totalTimePlayed", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(GamePlayer.Instance, TimeSpan.FromSeconds(59.5)));
            Assert.False(game.Do(() => GameLevelManager.Instance.PlayerWon));
            game.Until(() => GameLevelManager.Instance.PlayerWon, 300);
        }

        [Fact]
        public void LevelsAfterTheTutorialsPlayAsPlainLevels()
        {
            game.MainMenu();
            game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.UnlockedLevel[3] = true);
            Assert.IsType<GameplayScreenLevel>(game.Accept("Open Space"));
        }

        [Fact]
        public void ANextLevelUnlocksOnceAndTheLastMapUnlocksNothing()
        {
            game.MainMenu();
            game.Do(() =>
            {
                PlayerProfileManager profiles = PlayerProfileManager.Instance;
                profiles.CurrentPlayerProfile.UnlockedLevel[6] = false;
                profiles.CurrentMapIndex = 5;
                Assert.True(profiles.UnlockNextMap());
                Assert.True(profiles.CurrentPlayerProfile.UnlockedLevel[6]);
                Assert.False(profiles.UnlockNextMap());
                profiles.CurrentMapIndex = 20;
                Assert.False(profiles.UnlockNextMap());
            });
        }

        [Fact]
        public void HighScoresRankAndOnlyTheTopFiveAreKept()
        {
            game.MainMenu();
            game.Do(() =>
            {
                PlayerProfileManager profiles = PlayerProfileManager.Instance;
                foreach (int score in new[] { 500, 400, 300, 200, 100 })
                    profiles.SaveHighScore("maps/level9", "p" + score, score, true);
                Assert.Equal(3, profiles.SaveHighScore("maps/level9", "probe", 350));
                Assert.Equal(new[] { 500, 400, 300, 200, 100 }, profiles.GetHighScoreTable("maps/level9").Select(h => h.Score));
                Assert.Equal(0, profiles.SaveHighScore("maps/level9", "low", 50, true));
                Assert.Equal(1, profiles.SaveHighScore("maps/level9", "top", 900, true));
                Assert.Equal(new[] { 900, 500, 400, 300, 200 }, profiles.GetHighScoreTable("maps/level9").Select(h => h.Score));
            });
        }

        [Fact]
        public void AMissingOrBrokenProfileStartsAFreshOne()
        {
            game.MainMenu();
            string saved = File.Exists(GameDriver.ProfileFile) ? File.ReadAllText(GameDriver.ProfileFile) : null;
            try
            {
                File.WriteAllText(GameDriver.ProfileFile, "<PlayerProfile><broken");
                game.Do(() => PlayerProfileManager.Instance.Load());
                AssertFresh();
                File.Delete(GameDriver.ProfileFile);
                game.Do(() => PlayerProfileManager.Instance.Load());
                AssertFresh();
            }
            finally
            {
                if (saved != null)
                    File.WriteAllText(GameDriver.ProfileFile, saved);
                game.Do(() => PlayerProfileManager.Instance.Load());
            }
        }

        void AssertFresh()
        {
            List<bool> unlocked = game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.UnlockedLevel);
            Assert.Equal(21, unlocked.Count);
            Assert.True(unlocked[0]);
            Assert.DoesNotContain(true, unlocked.Skip(1));
            Assert.All(game.Do(() => PlayerProfileManager.Instance.GetHighScoreTable("maps/level1")), score => Assert.Equal(0, score.Score));
        }

        [Fact]
        public void DifficultySetsTheEnemyMultipliersWhenALevelIsAccepted()
        {
            game.Briefing("First Contact");
            float[] expected = { 0.8f, 1f, 2f, 3f };
            Difficulty difficulty = game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.Difficulty);
            while (difficulty != Difficulty.Insane)
            {
                game.Click(difficulty.ToString());
                difficulty = game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.Difficulty);
            }
            game.Click("Accept");
            game.UntilTop<LaunchScreen>(3000);
            Assert.Equal(expected[(int)Difficulty.Insane], game.Do(() => GameEnemyManager.Instance.EnemyMultiplier));
            Assert.Equal(expected[(int)Difficulty.Insane], game.Do(() => GameProjectileManager.Instance.EnemyMultiplier));
        }
    }
}

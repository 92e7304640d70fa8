/*
 * Checks the rules the player-facing tasks rest on: content read back through the GameLoader
 * types, screen transitions and stacking, weapons and collisions, the level goals, map unlocking,
 * high-score ranking, profile loading and difficulty multipliers. Each test drives the same
 * GameDriver as JobTests, reaching a level through MainMenu, Briefing, Play or Accept, and opens
 * levels by writing the profile's UnlockedLevel flags directly. Inside game.Do the tests call the
 * game's managers, add enemies, projectiles, turrets and gum drops, and read or set private fields
 * by reflection. They then wait with Until or UntilTop, some with a stated limit, for the effect
 * to show.
 */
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
            // Flag index 4 is the fifth level, so setting it lets Drift be accepted; level flags
            // are indexed by map number minus one.
            game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.UnlockedLevel[4] = true);
            game.Accept("Drift");
            // GameLevelManager.LoadLevel("maps/level5") has run under the launch screen
            MapDetailLoader map = game.Do(() => GameLevelManager.Instance.MapDetails);
            // Each value must match the level 5 content data, read back through the map detail
            // loader.
            Assert.Equal(new Vector2(2500, 2500), map.LevelSize);
            Assert.Equal("Collect 10", map.WinCondition);
            Assert.Equal("Sound/Music/high", map.HighBPM);
            Assert.Equal(3, map.SmashCount);
            // the enemies wait for their waves, one every WaveSpawnRate milliseconds
            List<int> deployTimes = game.Do(() => ((global::System.Collections.IEnumerable)typeof(GameEnemyManager).GetField("enemiesToDeploy", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(GameEnemyManager.Instance)).Cast<EnemyToDeploy>().Select(e => e.DeployTime).ToList());
            Assert.Contains(deployTimes, time => time > 0);
            // Every deploy time is a whole number of wave periods: with a rate of 5000, times of
            // 0, 5000 and 10000 pass and 7500 fails; the check above that some time exceeds 0
            // shows later waves exist.
            Assert.All(deployTimes, time => Assert.Equal(0, time % map.WaveSpawnRate));

            List<BaseTurretLoader> loadOut = game.Do(() => game.Game.Content.Load<List<BaseTurretLoader>>(map.BaseLoadOut));
            Assert.Equal(new[] { "GameTurretPlayerShotgun", "GameTurretBaseDebrisBeam" }, loadOut.Select(t => t.Type));
            // Only turrets hosted on the base are compared, by class name and in order, so the
            // base must be built with exactly the load-out list's types.
            Assert.Equal(loadOut.Select(t => t.Type), game.Do(() => GameTurretManager.Instance.TurretList.Where(t => t.Host == GameBase.Instance).Select(t => t.GetType().Name).ToList()));
            // The second load-out entry, the debris beam, is mounted at offset (60, -50).
            Assert.Equal(new Vector2(60, -50), loadOut[1].Position);
            List<GameEnemyProceduralLoader> units = game.Do(() => game.Game.Content.Load<List<GameEnemyProceduralLoader>>(map.AllowedUnitsXml));
            Assert.Equal("GameEnemyTank", units[2].EnemyType);
            Assert.Equal(3, units[2].EnemyValue);
            List<CelestialBodiesLoader> bodies = game.Do(() => game.Game.Content.Load<List<CelestialBodiesLoader>>(map.CelestialBodies));
            // Single also asserts that the level has exactly one celestial body.
            Assert.Equal("level/gravitySpiral2", bodies.Single().Path);
            Assert.Equal("sludge", bodies.Single().Type);
        }

        [Fact]
        public void ScreensTransitionOnAndExitingRemovesThemAfterTransitionOff()
        {
            game.MainMenu();
            CreditsMenuScreen credits = game.Do(() => new CreditsMenuScreen());
            game.Do(() => game.Screens.AddScreen(credits));
            // A screen is in TransitionOn right after being added, and once it is on top its
            // TransitionAlpha has reached 255.
            Assert.Equal(ScreenState.TransitionOn, game.Do(() => credits.ScreenState));
            game.UntilTop<CreditsMenuScreen>();
            Assert.Equal(255, game.Do(() => credits.TransitionAlpha));

            game.Do(() => credits.ExitScreen());
            game.Frames(1);
            // One frame after ExitScreen the screen is transitioning off but still listed; the
            // wait below then requires it to leave the list.
            Assert.Equal(ScreenState.TransitionOff, game.Do(() => credits.ScreenState));
            game.Until(() => !game.Screens.GetScreens().Contains(credits));
            game.UntilTop<MainMenuScreen>();

            // a confirmation built without a message draws as the others do
            ConfirmationScreen confirmation = game.Do(() => new ConfirmationScreen());
            game.Do(() => game.Screens.AddScreen(confirmation));
            game.UntilTop<ConfirmationScreen>();
            game.Do(() => confirmation.ExitScreen());
            game.UntilTop<MainMenuScreen>();

            // a click on a screen with no entries, such as the splash, selects nothing
            SplashScreen splash = game.Do(() => new SplashScreen());
            game.Do(() => game.Screens.AddScreen(splash));
            game.UntilTop<SplashScreen>();
            // The click at (640, 360) falls where the splash has no entries; it only has to pass
            // without error before the splash exits.
            game.ClickAt(new Vector2(640, 360));
            game.Do(() => splash.ExitScreen());
            game.UntilTop<MainMenuScreen>();
        }

        [Fact]
        public void LeavingAMenuForAnotherDoesNotPileScreensUp()
        {
            game.MainMenu();
            game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.UnlockedLevel[20] = true);
            game.MainMenu();
            // The baseline screen count is taken after 60 frames on the rebuilt main menu, with
            // Survival Mode open through flag 20.
            game.Frames(60);
            int screens = game.Do(() => game.Screens.GetScreens().Length);
            // each step brings up the next menu, and the one left goes
            void Step<T>(Action leave) where T : GameScreen
            {
                leave();
                game.UntilTop<T>();
                // After each step the number of screens must come back to the baseline within 100,
                // so a left menu that stayed in the stack fails the step.
                game.Until(() => game.Screens.GetScreens().Length == screens, 100);
            }

            Step<LevelSelectMenuScreen>(() => game.Click("Play Game"));
            Step<MainMenuScreen>(() => game.Click("Main Menu"));
            Step<LevelSelectMenuScreen>(() => game.Click("Play Game"));
            Step<BriefingMenuScreen>(() => game.Click("First Contact"));
            Step<LevelSelectMenuScreen>(() => game.Click("Decline"));
            // Escape, not a click, leaves the level select for the main menu here.
            Step<MainMenuScreen>(() => game.Press(Keys.Escape));
            Step<SurvivalMenuScreen>(() => game.Click("Survival Mode"));
            Step<MainMenuScreen>(() => game.Click("Decline"));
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
                // The enemy bullet starts 80 units right of the ship and is aimed at the ship's
                // position.
                GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyBullet), ship + new Vector2(80, 0), ship);
            });
            // Any drop in health within 200 passes.
            game.Until(() => GamePlayer.Instance.Health < health, 200);
        }

        [Fact]
        public void TheBaseMissileTurretFiresMissilesThatDamageAnEnemy()
        {
            game.Play("First Contact");
            // one target for the missiles, out of the shotgun's reach
            game.ClearEnemiesAndStopTheBase();
            // The helper's effect is checked first: the base's orders are Stop.
            Assert.Equal(BaseOrders.Stop, game.Do(() => GameBase.Instance.BaseOrders));
            GameTurret turret = null;
            GameEnemyObject enemy = game.Do(() =>
            {
                turret = GameTurretManager.Instance.AddTurret(typeof(GameTurretBaseMissile), GameBase.Instance, new Vector2(0, 60));
                // The missile turret is mounted 60 below the base's centre and the soldier is
                // placed 700 below the base.
                return GameEnemyManager.Instance.AddEnemy(typeof(GameEnemySoldier), GameBase.Instance.GetPosition() + new Vector2(0, 700));
            });
            game.Until(() => enemy.IsDeployed);
            // the only enemy is the nearest one
            game.Do(() =>
            {
                float distance;
                Assert.Same(enemy, GameEnemyManager.Instance.FindNearestEnemy(GameBase.Instance.GetPosition(), null, out distance));
                // The reported distance must match the actual one to two decimal places.
                Assert.Equal(Vector2.Distance(enemy.GetPosition(), GameBase.Instance.GetPosition()), distance, 2);
            });
            int health = game.Do(() => enemy.Health);
            game.Until(() => GameProjectileManager.Instance.ProjectileList.Any(p => p is GameProjectileMissile), 400);
            // Either lower health or the enemy going inactive ends the wait.
            game.Until(() => enemy.Health < health || !enemy.Active, 600);

            // the turret, mounted straight below the base, sits 60 away from it while the base is held at rotation zero
            game.Do(() =>
            {
                // Making the base static at rotation zero fixes the mount's direction, so one
                // frame later the turret's distance can be checked against 60 with a tolerance of
                // 1.
                GameBase.Instance.Body.IsStatic = true;
                GameBase.Instance.Body.Rotation = 0;
            });
            game.Frames(1);
            Assert.InRange(game.Do(() => Vector2.Distance(turret.GetPosition(), GameBase.Instance.GetPosition())), 59, 61);
        }

        [Fact]
        public void EnemiesWarpInAlikeAndFireAtTheBaseOnlyWithinRangeAndAMineFindsOneThatComesNear()
        {
            game.Play("First Contact");
            game.ClearEnemiesAndStopTheBase();
            Vector2 home = game.Do(() => GameBase.Instance.GetPosition());
            // the side of the level away from the base
            float side = home.X > 0 ? -950 : 950;
            // a mine fired while no enemy is about, moving away from where one warps in a moment later
            GameProjectileObject mine = game.Do(() => GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileMine), new Vector2(side * 0.7f, -500), new Vector2(side * 0.6f, -500)));
            game.Frames(5);
            GameEnemyObject[] enemies = game.Do(() => new[]
            {
                GameEnemyManager.Instance.AddEnemy(typeof(GameEnemySoldier), new Vector2(side, -500)),
                GameEnemyManager.Instance.AddEnemy(typeof(GameEnemySphere), new Vector2(side, 500)),
                GameEnemyManager.Instance.AddEnemy(typeof(GameEnemyCoward), new Vector2(0, 900)),
            });
            // with a firing range (700) past the distance they hold from the base (600), the soldier
            // and the sphere are farther from the base than their range
            FieldInfo firingRange = typeof(GameEnemyObject).GetField("firingRange", BindingFlags.NonPublic | BindingFlags.Instance);
            // The private firingRange field is set by reflection on the soldier and the sphere
            // only.
            game.Do(() => { firingRange.SetValue(enemies[0], 700f); firingRange.SetValue(enemies[1], 700f); });
            // the coward warps in no sooner than the others
            game.Until(() => enemies[2].IsDeployed);
            // The coward is the one awaited, so by then the other two must already be deployed; it
            // is then destroyed, leaving two enemies.
            Assert.True(game.Do(() => enemies[0].IsDeployed && enemies[1].IsDeployed));
            game.Do(() => enemies[2].Destroy());
            // The mine has found the soldier when it comes within 150 of it or is used up.
            game.Until(() => !mine.Active || Vector2.Distance(mine.GetPosition(), enemies[0].GetPosition()) < 150, 300);

            // out of range, the soldier and the sphere hold their missiles (shots fired before F5 are cleared first)
            game.Do(() => GameProjectileManager.Instance.ClearProjectiles());
            // Each of 300 frames is checked, on a copy of the projectile list, for no enemy
            // missile of either kind.
            for (int frame = 0; frame < 300; frame++)
            {
                game.Frames(1);
                Assert.DoesNotContain(game.Do(() => GameProjectileManager.Instance.ProjectileList.ToList()), p => p is GameProjectileEnemyMissile || p is GameProjectileEnemyBurstMissile);
            }
            // within range, the soldier fires
            game.Do(() => enemies[0].SetPosition(GameBase.Instance.GetPosition() + new Vector2(0, -650)));
            game.Until(() => GameProjectileManager.Instance.ProjectileList.Any(p => p is GameProjectileEnemyMissile), 400);
        }

        [Fact]
        public void TheBorderKeepsTheShipInTheGameArea()
        {
            game.Play("First Contact");
            game.Press(540, Keys.D);
            // After the D press, the ship's X must lie between 0 and the border's right edge.
            Assert.InRange(game.Do(() => GamePlayer.Instance.GetPosition().X), 0, game.Do(() => GameBorder.Instance.PlayableArea.Right));
        }

        [Fact]
        public void AGumDropHitByTheShipsShotFollowsTheShipOnItsSpringAndGumDropsSmashedTogetherTakeDamage()
        {
            game.Play("First Contact");
            // two gum drops driven into each other at speed take damage
            GameGumDrop[] smashed = game.Do(() => new[]
            {
                GameGumDropManager.Instance.AddGumDrop(new Vector2(700, -700), GameGumDropManager.Instance.GumDropTypes[1]),
                GameGumDropManager.Instance.AddGumDrop(new Vector2(900, -700), GameGumDropManager.Instance.GumDropTypes[1]),
            });
            int whole = game.Do(() => smashed[0].Health);
            game.Do(() =>
            {
                smashed[0].SetLinearVelocity(new Vector2(2000, 0));
                smashed[1].SetLinearVelocity(new Vector2(-2000, 0));
            });
            // Damage or destruction of the first drop passes.
            game.Until(() => smashed[0].Health < whole || !smashed[0].Active, 100);

            GameGumDrop drop = game.Do(() =>
            {
                // away from the base, whose parts stop the shot
                Vector2 ship = new Vector2(-600, 600);
                GamePlayer.Instance.SetPosition(ship);
                GameGumDrop gumDrop = GameGumDropManager.Instance.AddGumDrop(ship + new Vector2(150, 0), GameGumDropManager.Instance.GumDropTypes[1]);
                // The gum-drop bullet starts 40 right of the ship and is aimed at the drop 150
                // right of it.
                GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileGumDropBullet), ship + new Vector2(40, 0), ship + new Vector2(150, 0));
                return gumDrop;
            });
            // IsLinked turning true is taken as the hit attaching the drop to the ship.
            game.Until(() => drop.IsLinked, 300);

            game.Do(() => GamePlayer.Instance.SetPosition(drop.GetPosition() + new Vector2(0, -500)));
            // With the ship moved 500 above the drop, the drop must be drawn to within 300 of it,
            // which shows it following.
            game.Until(() => Vector2.Distance(drop.GetPosition(), GamePlayer.Instance.GetPosition()) < 300, 1500);
        }

        [Fact]
        public void ACollectGoalIsWonOnlyWithTheWholeCount()
        {
            game.Play("First Contact");
            // level 1 is "Collect 10": one more gum drop at a time, the goal holds from ten on
            for (int drops = 0; drops < 15; drops++)
            {
                // The check runs before each increment, so PlayerWon must track the count on both
                // sides of ten: at 9 it is false, and after the next increment and two frames, at
                // 10, true.
                game.Do(() => Assert.Equal(GamePlayer.Instance.GetDebrisCount() >= 10, GameLevelManager.Instance.PlayerWon));
                game.Do(() => GamePlayer.Instance.AddDebrisCount(1));
                game.Frames(2);
            }
            // After fifteen increments the goal must still hold.
            Assert.True(game.Do(() => GameLevelManager.Instance.PlayerWon));
        }

        [Fact]
        public void DestroyAndSurviveGoalsAreWonOnlyOnceMet()
        {
            game.MainMenu();
            // Flags 2 and 3 open Defense and Open Space, the third and fourth levels.
            game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.UnlockedLevel[2] = PlayerProfileManager.Instance.CurrentPlayerProfile.UnlockedLevel[3] = true);
            // level 3 is "Destroy All Enemies": the waves still to come count until F5 clears them
            game.Play("Defense");
            // Right after launch the destroy goal is not met.
            Assert.False(game.Do(() => GameLevelManager.Instance.PlayerWon));
            game.Press(Keys.F5);
            game.Until(() => GameLevelManager.Instance.PlayerWon, 300);

            // level 4 is "Survive 60": not won a moment before the sixtieth second, won after it
            game.Accept("Open Space");
            game.Click("Launch");
            game.Until(() => GamePlayer.Instance.PlayerHasControl, 3000);
            // The private play time is set to 59.5 seconds by reflection, half a second short of
            // the goal; PlayerWon must be false at once and true within 300.
            game.Do(() => typeof(GamePlayer).GetField("totalTimePlayed", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(GamePlayer.Instance, TimeSpan.FromSeconds(59.5)));
            Assert.False(game.Do(() => GameLevelManager.Instance.PlayerWon));
            game.Until(() => GameLevelManager.Instance.PlayerWon, 300);
        }

        [Fact]
        public void LevelsAfterTheTutorialsPlayAsPlainLevels()
        {
            game.MainMenu();
            game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.UnlockedLevel[3] = true);
            // Accept returns the gameplay screen, which for Open Space is the plain level screen
            // rather than a tutorial one.
            Assert.IsType<GameplayScreenLevel>(game.Accept("Open Space"));
            // its black hole stands where the celestial manager placed it, not at the base's start
            Assert.NotEqual(Vector2.Zero, game.Do(() => GameCelestialBodyManager.Instance.CelestialBodies.OfType<GameCelestialBodySuperGravity>().Single().GetPosition()));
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
                // With index 5 current, the first call opens flag 6 and returns true; the second
                // returns false since it is already open, and from index 20, the last of 21 maps,
                // there is nothing to open.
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
                // Called without that argument, 350 reports rank 3, below 500 and 400, and the
                // table stays as it was.
                Assert.Equal(3, profiles.SaveHighScore("maps/level9", "probe", 350));
                Assert.Equal(new[] { 500, 400, 300, 200, 100 }, profiles.GetHighScoreTable("maps/level9").Select(h => h.Score));
                // A score below all five ranks 0 and is not kept; 900 ranks 1 and pushes 100 off
                // the end, so five entries remain.
                Assert.Equal(0, profiles.SaveHighScore("maps/level9", "low", 50, true));
                Assert.Equal(1, profiles.SaveHighScore("maps/level9", "top", 900, true));
                Assert.Equal(new[] { 900, 500, 400, 300, 200 }, profiles.GetHighScoreTable("maps/level9").Select(h => h.Score));
            });
        }

        [Fact]
        public void AMissingOrBrokenProfileStartsAFreshOne()
        {
            game.MainMenu();
            // The current file's text, if any, is kept so the finally block can put it back; with
            // no file there, nothing is written back.
            string saved = File.Exists(GameDriver.ProfileFile) ? File.ReadAllText(GameDriver.ProfileFile) : null;
            try
            {
                // Text that is not complete XML, then no file at all, must each give a fresh
                // profile.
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
                // Load runs again in any case, so later tests see the restored profile in memory.
                game.Do(() => PlayerProfileManager.Instance.Load());
            }
        }

        void AssertFresh()
        {
            List<bool> unlocked = game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.UnlockedLevel);
            // A fresh profile has 21 flags with only the first level open, and zero scores in the
            // level 1 table.
            Assert.Equal(21, unlocked.Count);
            Assert.True(unlocked[0]);
            Assert.DoesNotContain(true, unlocked.Skip(1));
            Assert.All(game.Do(() => PlayerProfileManager.Instance.GetHighScoreTable("maps/level1")), score => Assert.Equal(0, score.Score));
        }

        [Fact]
        public void DifficultySetsTheEnemyMultipliersWhenALevelIsAccepted()
        {
            game.Briefing("First Contact");
            // One multiplier per difficulty, indexed by the enum's number; only the Insane entry
            // is asserted.
            float[] expected = { 0.8f, 1f, 2f, 3f };
            Difficulty difficulty = game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.Difficulty);
            // Clicking the entry named by the current difficulty advances it one step, so the loop
            // ends on Insane.
            while (difficulty != Difficulty.Insane)
            {
                game.Click(difficulty.ToString());
                difficulty = game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.Difficulty);
            }
            game.Click("Accept");
            game.UntilTop<LaunchScreen>(3000);
            // Accepting the level sets both the enemy and projectile managers' multipliers from
            // the chosen difficulty.
            Assert.Equal(expected[(int)Difficulty.Insane], game.Do(() => GameEnemyManager.Instance.EnemyMultiplier));
            Assert.Equal(expected[(int)Difficulty.Insane], game.Do(() => GameProjectileManager.Instance.EnemyMultiplier));
        }
    }
}

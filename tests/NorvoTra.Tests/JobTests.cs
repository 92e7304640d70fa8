/*
 * Drives the game through its real screens with the shared GameDriver, one test per task a player
 * performs: starting, picking and briefing a level, flying, winning, losing, pausing, the side
 * menus and saving the profile. Every test first calls MainMenu, Briefing or Play on the driver to
 * put the game on a known screen. It then clicks entries by their text, presses keys, and waits
 * with UntilTop or Until for the screen it expects. Values inside the game are read and changed
 * only inside game.Do lambdas, some of them through private fields reached by reflection. The
 * profile manager and the other singletons keep their state from one test to the next, so profile
 * changes a test makes can carry over.
 */
using System.IO;
using System.Linq;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using NorvoTra.Game;
using Xunit;

namespace NorvoTra.Tests
{
    /// <summary> One test for each thing a player must be able to do, through the real screens. </summary>
    public class JobTests
    {
        /// <summary>
        /// The same GameDriver.Instance is used by every test here and in RuleTests, so all of them
        /// act on one running game.
        /// </summary>
        GameDriver game = GameDriver.Instance;

        [Fact]
        public void StartShowsTheMainMenuWithTheProfileLoaded()
        {
            game.MainMenu();
            // The map list must hold 21 maps; the fresh-profile check in RuleTests expects the
            // same count of unlock flags.
            Assert.Equal(21, game.Do(() => PlayerProfileManager.Instance.MapList.Count));
            Assert.NotNull(game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile));
        }

        [Fact]
        public void ChoosingALevelShowsItsBriefing()
        {
            BriefingMenuScreen briefing = game.Briefing("First Contact");
            Assert.Equal("maps/level1", game.Do(() => PlayerProfileManager.Instance.CurrentMap));
            // The briefing's menu must offer an entry whose text is exactly Accept.
            Assert.Contains(game.Do(() => briefing.MenuEntries.Select(e => e.Text).ToList()), text => text == "Accept");
        }

        [Fact]
        public void BriefingCyclesDifficultyAndShowsScoresAndControls()
        {
            game.Briefing("First Contact");
            Difficulty before = game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.Difficulty);
            // The difficulty entry is labelled with the current difficulty's name, so clicking it
            // by that text advances it; the five frames let the change land before it is read.
            game.Click(before.ToString());
            game.Frames(5);
            Difficulty after = game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.Difficulty);
            // The expected value wraps with modulo Count: when before is one below Count, the next
            // difficulty is the one numbered 0.
            Assert.Equal((Difficulty)(((int)before + 1) % (int)Difficulty.Count), after);

            game.Click("Scores");
            game.UntilTop<HighScoreScreen>();
            game.Click("OK");
            game.UntilTop<BriefingMenuScreen>();
            game.Click("Controls");
            game.UntilTop<ControlsScreen>();
            game.Click("Back");
            game.UntilTop<BriefingMenuScreen>();
            game.Click("Decline");
            game.UntilTop<LevelSelectMenuScreen>();
        }

        [Fact]
        public void AcceptedLevelLaunchesAndTheShipFliesWithTheKeyboard()
        {
            game.Play("First Contact");
            // The last screen in the list is the one on top, here the first tutorial's gameplay
            // screen.
            Assert.IsType<GameplayScreenTutorial1>(game.Do(() => game.Screens.GetScreens().Last()));
            Vector2 start = game.Do(() => GamePlayer.Instance.GetPosition());
            game.MoveMouse(new Vector2(900, 200));
            MouseState mouse = game.Do(() => Mouse.GetState());
            // The reticule keeps its position in a private field, read by reflection; after the
            // move it must equal the mouse position.
            Assert.Equal(new Vector2(mouse.X, mouse.Y), game.Do(() => (Vector2)typeof(Reticule)
                .GetField("position", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance).GetValue(Reticule.Instance)));
            game.Press(60, Keys.W);
            // Y shrinks as the ship goes up the screen, so the W press must carry it more than 20
            // units above where it started.
            Assert.True(game.Do(() => GamePlayer.Instance.GetPosition().Y) < start.Y - 20);
            // the trail's segments join live particles laid before them, never one that died and went back to the pool
            game.Do(() =>
            {
                // The particle list is private to the particle manager and is read by reflection;
                // its order is what the index check below relies on.
                var particles = (global::System.Collections.Generic.List<NorvoTra.System.Particle>)typeof(NorvoTra.System.ParticleManager)
                    .GetField("particles", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance).GetValue(NorvoTra.System.ParticleManager.Instance);
                Assert.Contains(particles, p => p is NorvoTra.System.ParticleLinePlayer);
                foreach (NorvoTra.System.ParticleLinePlayer line in particles.OfType<NorvoTra.System.ParticleLinePlayer>())
                    Assert.True(line.PreviousParticle == null || (line.PreviousParticle.Active && particles.IndexOf(line.PreviousParticle) < particles.IndexOf(line)));
            });
        }

        [Fact]
        public void WinningALevelEntersTheScoreAndContinuesToTheNextBriefing()
        {
            game.Play("First Contact");
            game.Press(Keys.F4);
            // back at the base (flown there in one step)
            game.Do(() => GamePlayer.Instance.SetPosition(GameBase.Instance.GetPosition()));
            // Either screen can come up first, so the wait accepts both and the branch below
            // handles each; 6000 is the longest it waits.
            game.Until(() => game.Screens.GetScreens().Last() is HighScoreScreenInGame || game.Screens.GetScreens().Last() is GameLevelCompleteScreen, 6000);
            if (game.Top is HighScoreScreenInGame)
            {
                game.Press(Keys.Z);
                game.Press(Keys.Enter);
                game.UntilTop<GameLevelCompleteScreen>();
                // Typing Z enters a name that must end in lowercase z in the level 1 table.
                Assert.Contains(game.Do(() => PlayerProfileManager.Instance.GetHighScoreTable("maps/level1")), score => score.Name.EndsWith("z"));
            }
            else
            {
                game.UntilTop<GameLevelCompleteScreen>();
            }
            // Index 1 of the unlock flags is the second level, the one whose briefing Continue
            // opens next.
            Assert.True(game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.UnlockedLevel[1]));

            game.Click("Continue");
            game.UntilTop<BriefingMenuScreen>(3000);
            Assert.Equal("maps/level2", game.Do(() => PlayerProfileManager.Instance.CurrentMap));
        }

        [Fact]
        public void LosingShowsGameOverAndRestartPlaysTheLevelAgain()
        {
            game.Play("First Contact");
            game.Press(Keys.F3);
            game.UntilTop<GameOverScreen>(3000);
            game.Click("Restart Level");
            Assert.IsType<GameplayScreenLevel>(game.UntilTop<GameplayScreenLevel>(3000));
        }

        [Fact]
        public void PauseOffersResumeHelpControlsAndQuit()
        {
            game.Play("First Contact");
            // The loss count before pausing is kept, and after quitting to the main menu it must
            // be no lower.
            int losses = game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.LossCount);
            game.Press(Keys.Escape);
            game.UntilTop<PauseMenuScreen>();
            game.Click("Help");
            game.UntilTop<TutorialPopUpScreen>();
            game.Press(Keys.Escape);
            game.UntilTop<PauseMenuScreen>();
            game.Click("Controls");
            game.UntilTop<ControlsScreen>();
            game.Click("Back");
            game.UntilTop<PauseMenuScreen>();
            game.Click("Resume Game");
            game.UntilTop<GameplayScreenTutorial1>();

            game.Press(Keys.Escape);
            game.UntilTop<PauseMenuScreen>();
            game.Click("Quit Game");
            game.UntilTop<ConfirmationScreen>();
            game.Click("Yes");
            game.UntilTop<MainMenuScreen>(3000);
            Assert.True(File.Exists(GameDriver.ProfileFile));
            Assert.True(game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.LossCount) >= losses);
        }

        [Fact]
        public void SurvivalOpensOnceLevelTwentyIsWon()
        {
            game.MainMenu();
            game.Do(() =>
            {
                // Setting the map index to 19 and unlocking the next map opens index 20, as
                // winning the twentieth level would; the main menu is then brought up again before
                // Survival Mode is clicked.
                PlayerProfileManager.Instance.CurrentMapIndex = 19;
                PlayerProfileManager.Instance.UnlockNextMap();
            });
            game.MainMenu();
            game.Click("Survival Mode");
            game.UntilTop<SurvivalMenuScreen>();
            game.Click("Accept");
            game.UntilTop<LaunchScreen>(3000);
            // The launch screen sits on top of the survival gameplay screen, which is checked one
            // place down.
            Assert.IsType<GameplayScreenSurvival>(game.UnderTop);
            Assert.Equal("Survival", game.Do(() => GameLevelManager.Instance.MapDetails.Name));
        }

        [Fact]
        public void StatisticsAndCreditsOpenFromTheMainMenu()
        {
            game.MainMenu();
            game.Click("Statistics");
            game.UntilTop<AchievementsMenuScreen>();
            game.Click("Main Menu");
            game.UntilTop<MainMenuScreen>();
            game.Click("Credits");
            game.UntilTop<CreditsMenuScreen>();
        }

        [Fact]
        public void TellAFriendHandsTheMessageToTheGuide()
        {
            game.MainMenu();
            StringWriter console = new StringWriter();
            TextWriter before = global::System.Console.Out;
            // Console output goes into a string writer for the click only; the finally block puts
            // the old writer back even if the click throws, so later tests still write to the real
            // console.
            global::System.Console.SetOut(console);
            try
            {
                game.Click("Tell a Friend");
            }
            finally
            {
                global::System.Console.SetOut(before);
            }
            Assert.Contains("Try out", console.ToString());
        }

        [Fact]
        public void QuitSavesTheProfileAndItIsReadBackAtTheNextStart()
        {
            game.MainMenu();
            // The profile file is deleted first, so the check after quitting shows that the quit
            // itself wrote it.
            File.Delete(GameDriver.ProfileFile);
            game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.EnemiesKilled = 4321);
            game.Click("Quit Game");
            game.UntilTop<ConfirmationScreen>();
            game.ClickAndExit("Yes");
            Assert.True(File.Exists(GameDriver.ProfileFile));

            // Zeroing the value in memory means only Load, reading the saved file, can bring 4321
            // back.
            game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.EnemiesKilled = 0);
            game.Do(() => PlayerProfileManager.Instance.Load());
            Assert.Equal(4321, game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.EnemiesKilled));
        }
    }
}

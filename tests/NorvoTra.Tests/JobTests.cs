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
        GameDriver game = GameDriver.Instance;

        [Fact]
        public void StartShowsTheMainMenuWithTheProfileLoaded()
        {
            game.MainMenu();
            Assert.Equal(21, game.Do(() => PlayerProfileManager.Instance.MapList.Count));
            Assert.NotNull(game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile));
        }

        [Fact]
        public void ChoosingALevelShowsItsBriefing()
        {
            BriefingMenuScreen briefing = game.Briefing("First Contact");
            Assert.Equal("maps/level1", game.Do(() => PlayerProfileManager.Instance.CurrentMap));
            Assert.Contains(game.Do(() => briefing.MenuEntries.Select(e => e.Text).ToList()), text => text == "Accept");
        }

        [Fact]
        public void BriefingCyclesDifficultyAndShowsScoresAndControls()
        {
            game.Briefing("First Contact");
            Difficulty before = game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.Difficulty);
            game.Click(before.ToString());
            game.Frames(5);
            Difficulty after = game.Do(() => PlayerProfileManager.Instance.CurrentPlayerProfile.Difficulty);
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
            Assert.IsType<GameplayScreenTutorial1>(game.Do(() => game.Screens.GetScreens().Last()));
            Vector2 start = game.Do(() => GamePlayer.Instance.GetPosition());
            game.MoveMouse(new Vector2(900, 200));
            MouseState mouse = game.Do(() => Mouse.GetState());
            Assert.Equal(new Vector2(mouse.X, mouse.Y), game.Do(() => (Vector2)typeof(Reticule)
                .GetField("position", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance).GetValue(Reticule.Instance)));
            game.Press(60, Keys.W);
            Assert.True(game.Do(() => GamePlayer.Instance.GetPosition().Y) < start.Y - 20);
        }
    }
}

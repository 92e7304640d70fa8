using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using NorvoTra;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorvoTra.Tests
{
    /// <summary>
    /// Runs the one real game that all tests share, on a thread of its own (the graphics context
    /// belongs to the thread that made it), and plays it as a player would: frames go by at the
    /// game's own pace, keys are held down on the keyboard device and the mouse is moved and
    /// clicked, so the game's InputState reads them as it reads a person's input.
    /// </summary>
    internal sealed class GameDriver
    {
        static readonly Lazy<GameDriver> instance = new Lazy<GameDriver>(() => new GameDriver());
        public static GameDriver Instance { get { return instance.Value; } }

        /// <summary> where the game keeps the player's profile during the tests </summary>
        public static readonly string ProfileFolder = Path.Combine(Path.GetTempPath(), "norvotra-tests-" + Environment.ProcessId);

        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        Thread thread;
        static readonly FieldInfo keyboardKeys = typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static);

        public GameStart Game { get; private set; }

        GameDriver()
        {
            Directory.CreateDirectory(ProfileFolder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ProfileFolder);
            thread = new Thread(() =>
            {
                Game = new GameStart();
                Game.RunOneFrame();
                foreach (Action action in work.GetConsumingEnumerable())
                    action();
            });
            thread.IsBackground = true;
            thread.Start();
            Do(() => 0);
        }

        /// <summary> the profile file as the game names it, in the data folder, after the gamer name it keeps </summary>
        public static string ProfileFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), typeof(NorvoTra.Game.PlayerProfileManager).GetField("gamerName", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(NorvoTra.Game.PlayerProfileManager.Instance) + ".xml"); }
        }

        public ScreenManager Screens
        {
            get { return Do(() => Game.Components.OfType<ScreenManager>().Single()); }
        }

        /// <summary> the topmost screen </summary>
        public GameScreen Top
        {
            get { return Do(() => Screens.GetScreens().Last()); }
        }

        /// <summary> the screen just under the top one, such as the level under its launch pop-up </summary>
        public GameScreen UnderTop
        {
            get { return Do(() => Screens.GetScreens()[Screens.GetScreens().Length - 2]); }
        }

        /// <summary> runs code on the game's thread </summary>
        public T Do<T>(Func<T> function)
        {
            if (Thread.CurrentThread == thread)
                return function();
            T result = default(T);
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { result = function(); }
                    catch (Exception e) { error = e; }
                    done.Set();
                });
                done.Wait();
            }
            if (error != null)
                throw new Exception("on the game's thread", error);
            return result;
        }

        public void Do(Action action)
        {
            Do(() => { action(); return 0; });
        }

        /// <summary> lets the game run the given number of frames </summary>
        public void Frames(int count)
        {
            Do(() => { for (int i = 0; i < count; i++) Game.RunOneFrame(); });
        }

        /// <summary> lets frames go by until the condition holds; fails after the given frames </summary>
        public void Until(Func<bool> condition, int maxFrames = 1500)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (Do(condition))
                    return;
                Frames(1);
            }
            Assert.Fail("the game did not get there in " + maxFrames + " frames");
        }

        /// <summary> lets frames go by until a screen of the type is on top </summary>
        public T UntilTop<T>(int maxFrames = 1500) where T : GameScreen
        {
            Until(() => Screens.GetScreens().Last() is T && Screens.GetScreens().Last().ScreenState == ScreenState.Active, maxFrames);
            return (T)Top;
        }

        /// <summary> the keys the keyboard device reports as down </summary>
        List<Keys> HeldKeys
        {
            get
            {
                if (keyboardKeys.GetValue(null) == null)
                    keyboardKeys.SetValue(null, new List<Keys>());
                return (List<Keys>)keyboardKeys.GetValue(null);
            }
        }

        /// <summary> holds keys down for some frames, then lets go </summary>
        public void Press(int frames, params Keys[] keys)
        {
            Do(() => HeldKeys.AddRange(keys));
            Frames(frames);
            Do(() => HeldKeys.RemoveAll(key => keys.Contains(key)));
            Frames(2);
        }

        public void Press(params Keys[] keys)
        {
            Press(2, keys);
        }

        /// <summary> moves the mouse in the window </summary>
        public void MoveMouse(Vector2 position)
        {
            Do(() => Mouse.SetPosition((int)position.X, (int)position.Y));
            Frames(2);
        }

        /// <summary>
        /// Clicks at a point of the top screen: the mouse goes there in the game's input manager,
        /// which menus hover with, and the top screen handles a new left click there.
        /// </summary>
        public void ClickAt(Vector2 position)
        {
            Do(() =>
            {
                MouseState up = new MouseState((int)position.X, (int)position.Y, 0, ButtonState.Released, 0, 0, 0, 0);
                MouseState down = new MouseState((int)position.X, (int)position.Y, 0, ButtonState.Pressed, 0, 0, 0, 0);
                NorvoTra.Game.GameInputManager.Instance.Input.LastMouseState = up;
                NorvoTra.Game.GameInputManager.Instance.Input.CurrentMouseState = down;
                Screens.GetScreens().Last().HandleInput(new InputState { LastMouseState = up, CurrentMouseState = down });
            });
            Frames(2);
        }

        /// <summary>
        /// Brings the player to the main menu: through the splash and Space the first time, as
        /// the game starts, and later the way the game's own Quit goes back to it.
        /// </summary>
        public MainMenuScreen MainMenu()
        {
            if (Do(() => NorvoTra.Game.PlayerProfileManager.Instance.MapList.Count) == 0)
            {
                UntilTop<SplashScreen>();
                Frames(420);
                Press(Keys.Space);
            }
            else
            {
                Do(() => LoadingScreen.Load(Screens, false, false, new BackgroundScreen("Menu/background", true), new MainMenuScreen()));
            }
            return UntilTop<MainMenuScreen>();
        }

        /// <summary> from the main menu to the briefing of a level, as a player clicks through </summary>
        public BriefingMenuScreen Briefing(string levelName)
        {
            MainMenu();
            Click("Play Game");
            UntilTop<LevelSelectMenuScreen>();
            Click(levelName);
            return UntilTop<BriefingMenuScreen>();
        }

        /// <summary> from the briefing, Accept: the level loads under the launch screen </summary>
        public GameplayScreen Accept(string levelName)
        {
            Briefing(levelName);
            Click("Accept");
            UntilTop<LaunchScreen>(3000);
            return (GameplayScreen)UnderTop;
        }

        /// <summary> from the briefing into a tutorial level: Accept, Launch over the loaded level, close the panels </summary>
        public GameplayScreen Play(string levelName)
        {
            GameplayScreen level = Accept(levelName);
            Click("Launch");
            // the tutorial levels show their panels once, soon after the start
            UntilTop<TutorialPopUpScreen>(3000);
            Press(Keys.Escape);
            Until(() => Screens.GetScreens().Last() == level && NorvoTra.Game.GamePlayer.Instance.PlayerHasControl, 3000);
            return level;
        }

        /// <summary> in play, F5 clears the level's own enemies and E stops the base </summary>
        public void ClearEnemiesAndStopTheBase()
        {
            Press(Keys.F5);
            Until(() => NorvoTra.Game.GameEnemyManager.Instance.AreAllEnemiesDead);
            Press(Keys.E);
        }

        /// <summary> clicks an entry whose handler exits the game, and takes the game back from exiting </summary>
        public void ClickAndExit(string text)
        {
            Click(text);
            object platform = typeof(Microsoft.Xna.Framework.Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
            FieldInfo exiting = platform.GetType().GetField("_isExiting", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.True(Do(() => (int)exiting.GetValue(platform)) > 0);
            Do(() => exiting.SetValue(platform, 0));
        }

        /// <summary> points at the menu entry of the top screen with the given text and clicks it </summary>
        public void Click(string text)
        {
            MenuEntry entry = Do(() => ((MenuScreen)Screens.GetScreens().Last()).MenuEntries.First(e => e.Text == text));
            ClickAt(Do(() => entry.Position));
        }
    }
}

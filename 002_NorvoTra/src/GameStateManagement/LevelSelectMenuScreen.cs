/*
 * Shows a horizontal row of level buttons, one for each map in the player profile except the
 * survival map, plus a button back to the main menu. The constructor decides whether each map is
 * locked and stores in the entry's Data either the map's asset name or the marker "Locked".
 * LoadContent then reads that marker to load the level name and button art, and it attaches the
 * start handler only to unlocked entries. Input moves the selection left and right with
 * wrap-around or by mouse hover, and Draw shows the selected level's name above the row.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

using NorvoTra.System;
using NorvoTra.Game;

namespace GameStateManagement
{
    class LevelSelectMenuScreen : MenuScreen
    {
        private MenuEntry backMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuMainMenu"]);

        public override void LoadContent()
        {
            base.LoadContent();

            foreach (MenuEntry m in MenuEntries)
            {
                if (m.GetType() == typeof(MenuEntryLevel))
                {

                    GameLoader.MapDetailLoader loader;

                    // Only unlocked entries get a selection handler, so choosing a locked button
                    // does nothing here. Unlocked entries take their displayed name from the map
                    // detail asset named by Data.
                    if (m.Data != "Locked")
                    {
                        loader = content.Load<GameLoader.MapDetailLoader>(m.Data);
                        m.Text = loader.Name;
                        m.Selected += LoadGame;
                        m.LoadButtonBG(content, "menu/button2");
                    }
                    else
                    {
                        m.Text = "Level Locked";
                        m.LoadButtonBG(content, "menu/button2Locked");

                    }

                    m.ManualPosition = true;



                    // Buttons are spaced 50 pixels apart by list index and shifted by half the
                    // screen width. For example, on a 1280-wide screen the first entry sits at x =
                    // 50 + 0 + 640 - 550 = 140 and the second at 190.
                    m.Position = new Vector2(50 + MenuEntries.IndexOf(m) * 50 + ResolutionManager.Instance.ScreenWidth / 2 - 550, 350);

                }
            }

            backMenuEntry.LoadButtonBG(content, "menu/button1");
            backMenuEntry.ManualPosition = true;
            // Centers the back button horizontally using its measured width and places it below
            // the level row.
            backMenuEntry.Position = new Vector2(ResolutionManager.Instance.ScreenWidth / 2 - backMenuEntry.Dimensions.X / 2, 500);

        }

        public LevelSelectMenuScreen()
            : base("", true)
        {

            if (GameInputManager.Instance.InputType == InputType.Keyboard)
            {
                Reticule.Instance.IsVisible = true;
            }

            backMenuEntry.Selected += MainMenu;

            //Populate with Gumball Maps
            for (int i = 0; i < PlayerProfileManager.Instance.MapList.Count; i++)
            {
                // The survival map is skipped but i still advances, so UnlockedLevel is indexed by
                // position in MapList, not by position in the menu.
                if (PlayerProfileManager.Instance.MapList[i] == "maps/survival") continue;

                if (PlayerProfileManager.Instance.CurrentPlayerProfile.UnlockedLevel[i] == false)
                {
                    MenuEntry menu = new MenuEntryLevel("");


                    menu.Data = "Locked";

                    menu.DisplayText = false;

                    MenuEntries.Add(menu);
                }
                else
                {
                    MenuEntry menu = new MenuEntryLevel("");

                    menu.Data = PlayerProfileManager.Instance.MapList[i];
                    menu.DisplayText = false;

                    MenuEntries.Add(menu);
                }

            }
            
            // The back entry is added last, so it sits at the end of the list, where left
            // wrap-around from the first level reaches it.
            MenuEntries.Add(backMenuEntry);

        }

        public override void HandleInput(InputState input)
        {
            // Any entry under the pointer becomes the selection first, and left or right then step
            // from there with wrap-around. For example, left from entry 0 goes to the last entry,
            // which is the back button.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                if (isMenuCollision(i))
                {
                    selectedEntry = i;
                }
            }

            // Move to the previous menu entry?
            if (input.MenuLeft)
            {
                selectedEntry--;

                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            // Move to the next menu entry?
            if (input.MenuRight)
            {
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

            // Accept or cancel the menu?
            if (input.MenuSelect)
            {
                OnSelectEntry(selectedEntry);
            }
            else if (input.MenuSelectMouse)
            {
                // A mouse click selects only when the pointer is over the chosen entry, so
                // clicking empty space does nothing.
                if (isMenuCollision(selectedEntry))
                {
                    OnSelectEntry(selectedEntry);
                }
            }
            else if (input.MenuCancel)
            {
                OnCancel();
            }
        }

        protected override void OnCancel()
        {
            // Cancel leaves for a new main menu screen, which is the same result as the back button.
            ExitScreen();
            ScreenManager.AddScreen(new MainMenuScreen());
        }

        private void LoadGame(object sender, EventArgs e)
        {
            // The sender's Data holds the map asset name set in the constructor, and it is passed
            // on to the briefing screen.
            ExitScreen();
            ScreenManager.AddScreen(new BriefingMenuScreen(((MenuEntry)sender).Data));
        }

        private void MainMenu(object sender, EventArgs e)
        {
            ExitScreen();
            ScreenManager.AddScreen(new MainMenuScreen());
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);



            // The title is drawn only for level entries, so it disappears while the back button is
            // selected. Locked entries show "Level Locked", and the text slides up by 100 times
            // the transition offset.
            if (selectedEntry >= 0)
            {
                if (menuEntries[selectedEntry].GetType() == typeof(MenuEntryLevel))
                {
                    spriteBatch.Begin();

                    titlePosition = new Vector2(500,250);

                    titleOrigin = Vector2.Zero;
                    titleColor = new Color(255, 255, 255, (int)TransitionAlpha);
                    titlePosition.Y -= transitionOffset * 100;
                    DrawText(bigFont, menuEntries[selectedEntry].Text, titlePosition, titleColor, 0, titleOrigin, titleScale);
                    
                    spriteBatch.End();


                }
            }

        }


    }
}

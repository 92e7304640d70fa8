/*
 * Provides the shared base for the game's menus: derived screens fill menuEntries, and this class
 * handles selection, activation and drawing. Selection comes from mouse hover, from up/down input
 * that wraps around the list, or is cleared to -1 whenever the active input type is Controller.
 * HandleInput decides which index is selected, and Update and Draw then give each entry an
 * isSelected flag that is true only while the screen is active. Draw stacks the entries downward
 * from a fixed start point and draws the title with a drop shadow. The spriteBatch and fonts come
 * from ScreenManager and are taken inside Draw, so the DrawText helpers work only during or after
 * the first Draw.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NorvoTra.System;
using NorvoTra.Game;

#endregion

namespace GameStateManagement
{
    /// <summary>
    /// The base screen for any menu screens
    /// </summary>
    public abstract class MenuScreen : GameScreen
    {

        #region Fields

        /// <summary>
        /// List order is both the top-to-bottom drawing order and the index range used by
        /// selectedEntry.
        /// </summary>
        protected List<MenuEntry> menuEntries = new List<MenuEntry>();         
        /// <summary>
        /// Index into menuEntries; -1 means no entry is highlighted, which Update sets while a
        /// controller is the input type.
        /// </summary>
        protected int selectedEntry = 0;
        protected string menuTitle;

        /// <summary>
        /// Created lazily in LoadContent and shared with derived screens, which load entry assets
        /// through it after calling base.LoadContent.
        /// </summary>
        protected ContentManager content;

        protected SpriteBatch spriteBatch;
        protected SpriteFont font;
        protected SpriteFont bigFont;
        /// <summary>
        /// Reset in every Draw and then advanced by each entry's height, so any value set elsewhere
        /// is overwritten.
        /// </summary>
        protected Vector2 position;
        /// <summary>
        /// Only read in Draw, where each unit lifts the title 100 pixels; nothing in this class
        /// assigns it, so it stays 0 unless a derived screen sets it.
        /// </summary>
        protected float transitionOffset;

        protected Vector2 titlePosition;
        protected Vector2 titleOrigin;
        protected Color titleColor;
        protected float titleScale = 1.0f;

        #endregion

        #region Propeties

        /// <summary>
        /// Gets the list of menu entries, so derived classes can add
        /// or change the menu contents.
        /// </summary>
        public IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public MenuScreen(string menuTitle,bool playMusic)
        {
            this.menuTitle = menuTitle;
           
            // Both transitions last half a second.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            // The menu theme starts only when the caller asks for it.
            if (playMusic)
            {
                AudioManager.Instance.PlayWMA("Sound/Music/menu_theme", true);
               
            }
        }


        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        public override void LoadContent()
        {
            // The manager is created once and then reused if LoadContent runs again; its root is
            // the "Content" folder.
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }
        }



        /// <summary>
        /// Unload graphics content used by the screen.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Hit-tests the mouse cursor against one entry's box; it returns false for a controller,
        /// for negative indices, which covers the -1 "no selection" value, and for indices past
        /// the end, as on a screen with no entries such as the splash.
        /// </summary>
        protected bool isMenuCollision(int menuEntry)
        {
            
            if ((GameInputManager.Instance.InputType == InputType.Controller) || (menuEntry < 0) || (menuEntry >= menuEntries.Count))
            {
                return false;
            }
            // Position is the entry's centre, so the box extends half the dimensions each way:
            // Position (400,200) with Dimensions (200,40) gives a box from (300,180) that is 200
            // by 40.
            Rectangle r = new Rectangle(
                          (int)menuEntries[menuEntry].Position.X - ((int)menuEntries[menuEntry].Dimensions.X / 2), //draw from left to right
                          (int)menuEntries[menuEntry].Position.Y - ((int)menuEntries[menuEntry].Dimensions.Y / 2), //draw from middle of the text to up and down
                          (int)menuEntries[menuEntry].Dimensions.X, 
                          (int)menuEntries[menuEntry].Dimensions.Y);

            return r.Contains(new Point(GameInputManager.Instance.Input.CurrentMouseState.X, GameInputManager.Instance.Input.CurrentMouseState.Y));

        }


        /// <summary>
        /// Responds to user input, updating the menu accordingly.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            //check to see if mouse collided with the menu entry
            for (int i = 0 ; i < menuEntries.Count; i++) 
            {
                // Every entry is tested and the last one under the cursor wins; with a controller
                // nothing matches, so the selection is left alone.
                if (isMenuCollision(i))
                {
                    selectedEntry = i;
                }
            }
            
            // Move to the previous menu entry?
            if (input.MenuUp)
            {
                // Stepping past either end wraps around: with five entries, up from 0 goes to 4
                // and down from 4 goes back to 0.
                selectedEntry--;

                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            // Move to the next menu entry?
            if (input.MenuDown)
            {
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

             


            // Keyboard or pad selection fires for whatever is highlighted, while a mouse click
            // fires only if the cursor is still over the highlighted entry, so clicks on empty
            // space do nothing.
            if (input.MenuSelect)
            {
                OnSelectEntry(selectedEntry);
            }
            else if (input.MenuSelectMouse)
            {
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


        /// <summary>
        /// Handler for when the user has chosen a menu entry.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex)
        {
            // The entry is chosen by selectedEntry, not by the entryIndex argument; the checks
            // skip -1 (no selection) and indices past the end of the list.
            if (selectedEntry >= 0 && menuEntries.Count > selectedEntry)
            {
                menuEntries[selectedEntry].OnSelectEntry();
            }
        }


        /// <summary>
        /// Handler for when the user has cancelled the menu.
        /// </summary>
        protected virtual void OnCancel()
        {
            // Closes this menu by default; derived menus can override this, as the main menu does
            // to ask for confirmation.
            ExitScreen();
        }

        /// <summary>
        /// Helper overload makes it easy to use OnCancel as a MenuEntry event handler.
        /// </summary>
        protected void OnCancel(object sender, EventArgs e)
        {
        }

        #endregion


        #region Draw Text
        //*****************************************************************************************
        // DrawText
        /// <summary>
        /// Draws a font string on the screen with a shadow
        /// </summary>
        /// <param name="fontType">The font to use</param>
        /// <param name="text">The string to draw</param>
        /// <param name="position">The position to draw the string at</param>
        /// <param name="color">The color to draw the string in</param>
        /// <param name="rotation">The angle to rotate the string to</param>
        /// <param name="origin">The center of the string</param>
        /// <param name="scale">The scale of the font</param>
        //*****************************************************************************************
        protected void DrawText(SpriteFont fontType, string text, Vector2 position, Color color, float rotation = 0, Vector2 origin = default(Vector2), float scale = 1)
        {
            // The black shadow goes first, 2 pixels down and right, so the coloured text is drawn
            // over it. The shadow's alpha follows TransitionAlpha, so it fades in and out with the
            // screen.
            spriteBatch.DrawString(fontType, text, new Vector2(position.X + 2, position.Y + 2),
                        new Color(0, 0, 0, (int)TransitionAlpha), rotation, origin, scale, SpriteEffects.None, 0);
            spriteBatch.DrawString(fontType, text, position, color, rotation, origin, scale, SpriteEffects.None, 0);
        }


        //*****************************************************************************************
        // DrawText
        /// <summary>
        /// Draws a font string on the screen with a shadow
        /// </summary>
        /// <param name="text">The string to draw</param>
        /// <param name="position">The position to draw the string at</param>
        /// <param name="color">The color to draw the string in</param>
        /// <param name="rotation">The angle to rotate the string to</param>
        /// <param name="origin">The center of the string</param>
        /// <param name="scale">The scale of the font</param>
        //*****************************************************************************************
        protected void DrawText(string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale)
        {
            // Works the same way as the overload above but uses the regular font.
            spriteBatch.DrawString(font, text, new Vector2(position.X + 2, position.Y + 2),
                        new Color(0, 0, 0, (int)TransitionAlpha), rotation, origin, scale, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, text, position, color, rotation, origin, scale, SpriteEffects.None, 0);
        }
        #endregion


        #region Update and Draw Functions
        //*****************************************************************************************
        // Update
        /// <param name="gameTime">A snapshot of timing values</param>
        /// <param name="otherScreenHasFocus">If the game screen has focus</param>
        /// <param name="coveredByOtherScreen">If other screens are visible above this one</param>
        //*****************************************************************************************
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The base update runs first so that transition state and IsActive are current before
            // they are read below.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Switched every frame because the gameplay screen switches the reticule to its
            // targeting type.
            Reticule.Instance.SwitchReticule(ReticuleType.Menu); // Default reticule in menus
            
            for (int i = 0; i < menuEntries.Count; i++)
            {
                // A screen that has lost focus shows no highlighted entry.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntries[i].Update(this, isSelected, gameTime);
            }
            // Clearing the selection after the entries have updated leaves no entry highlighted
            // while a controller is in use.
            if (GameInputManager.Instance.InputType == InputType.Controller)
            {
                selectedEntry = -1;
            }
            
            Reticule.Instance.Update(gameTime);

            
        }


        //*****************************************************************************************
        // Draw
        /// <param name="gameTime">A snapshot of timing values</param>
        //*****************************************************************************************
        public override void Draw(GameTime gameTime)
        {

            // These are taken from ScreenManager on every Draw; the DrawText helpers depend on
            // them being set here.
            spriteBatch = ScreenManager.SpriteBatch;
            font = ScreenManager.Font;
            bigFont = ScreenManager.BigFont;

            // Entries are centred horizontally and start 150 pixels from the top.
            position = new Vector2(ResolutionManager.Instance.ScreenWidth / 2, 150);

            spriteBatch.Begin();
            
            // Draw each menu entry in turn.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, position, isSelected, gameTime);

                // Each entry is placed below the previous one with a 10-pixel gap.
                position.Y += menuEntry.GetHeight(this) + 10;//adds in some space
            }
           
            //make title
            Vector2 titleSize = bigFont.MeasureString(menuTitle);
            // The x position is half the screen width minus half the measured title width, so the
            // title sits centred at y 50 before the transition offset is applied.
            titlePosition = new Vector2(ResolutionManager.Instance.ScreenWidth / 2 - titleSize.X / 2, 50);
            // The title colour is kept in a field so derived screens can draw extra text in the
            // same fading white.
            titleColor = new Color(255, 255, 255, (int)TransitionAlpha);
            titlePosition.Y -= transitionOffset * 100;
            // Draws the title with the large font and its shadow, inside the same Begin/End as the
            // entries.
            DrawText(bigFont, menuTitle, titlePosition, titleColor, 0, Vector2.Zero, titleScale);
            
            spriteBatch.End();
        }



        #endregion

    }
}

/*
 * Tracks the current and previous keyboard, gamepad and mouse states so callers can detect
 * presses: an input counts only on the frame where it goes from up to down. Update must run once
 * per frame before any query, because it copies current into last and then reads fresh states; a
 * second Update in the same frame would make last equal current and lose that frame's presses.
 * Menu navigation and select respond only when GameInputManager reports controller input, while
 * cancel and pause fall back to Escape otherwise.
 */
using Microsoft.Xna.Framework.Input;
using NorvoTra.Game;

namespace GameStateManagement
{
    /// <summary>
    /// Helper class represents the input state in the game. Input states can be polled
    /// to detect key presses, button presses and key releases.
    /// </summary>
    public class InputState
    {
        #region Fields
        //the current keyboard state (what keys are pressed) at this point in time
        public KeyboardState CurrentKeyboardState;

        //the current gamepad state at this point in time
        public GamePadState CurrentGamePadState;

        //the keyboard state at the last point in time checked
        public KeyboardState LastKeyboardState;

        //the gamepad state at the last point in time
        public GamePadState LastGamePadState;

        //the mouse state at the current time
        public MouseState CurrentMouseState;

        //the mouse state at the last point in time checked
        public MouseState LastMouseState;
        #endregion

        #region Properties
        /// <summary>
        /// True only in controller mode, and only on the frame the D-pad or left stick first goes
        /// left; the keyboard never triggers this or the other three direction properties.
        /// </summary>
        public bool MenuLeft
        {
            get
            {
                return (GameInputManager.Instance.InputType == InputType.Controller &&
                    (IsNewButtonPress(Buttons.DPadLeft) || IsNewButtonPress(Buttons.LeftThumbstickLeft)));
            }
        }

        public bool MenuRight
        {
            get
            {
                return (GameInputManager.Instance.InputType == InputType.Controller &&
                    (IsNewButtonPress(Buttons.DPadRight) || IsNewButtonPress(Buttons.LeftThumbstickRight)));
            }
        }

        public bool MenuUp
        {
            get
            {
                return (GameInputManager.Instance.InputType == InputType.Controller &&
                    (IsNewButtonPress(Buttons.DPadUp) || IsNewButtonPress(Buttons.LeftThumbstickUp)));
            }
        }

        public bool MenuDown
        {
            get
            {
                return (GameInputManager.Instance.InputType == InputType.Controller &&
                    (IsNewButtonPress(Buttons.DPadDown) || IsNewButtonPress(Buttons.LeftThumbstickDown)));
            }
        }

        /// <summary>
        /// Either A or Start selects, but only in controller mode; the keyboard has no select here.
        /// </summary>
        public bool MenuSelect
        {
            get
            {
                return (GameInputManager.Instance.InputType == InputType.Controller &&
                    (IsNewButtonPress(Buttons.A) || IsNewButtonPress(Buttons.Start)));
            }
        }

        /// <summary>
        /// Ignores the input type, so a new left click selects in both controller and keyboard
        /// mode.
        /// </summary>
        public bool MenuSelectMouse
        {

            get
            {
                return IsNewMousePress(); // new left mouse click in context now can be 'select'
            }
        }
        /// <summary>
        /// Controller mode checks only B and Back, so Escape is ignored there; in keyboard mode
        /// only Escape cancels.
        /// </summary>
        public bool MenuCancel
        {
            get
            {
                if (GameInputManager.Instance.InputType == InputType.Controller)
                {
                    return IsNewButtonPress(Buttons.B) || IsNewButtonPress(Buttons.Back);
                }
                return IsNewKeyPress(Keys.Escape);
            }
        }

        /// <summary>
        /// In keyboard mode this shares Escape with MenuCancel, so one Escape press reports both
        /// cancel and pause on the same frame.
        /// </summary>
        public bool PauseGame
        {
            get
            {
                if (GameInputManager.Instance.InputType == InputType.Controller)
                {
                    return IsNewButtonPress(Buttons.Start);
                }
                return IsNewKeyPress(Keys.Escape);
            }
        }

        public bool GameMenu
        {
            get
            {
                // Checked regardless of input type; in controller mode Back also satisfies
                // MenuCancel.
                return IsNewButtonPress(Buttons.Back);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads the latest keyboard, gamepad and mouse states, keeping the previous ones.
        /// </summary>
        public void Update()
        {
            //set the current key, gamepad AND mouse states
            LastKeyboardState = CurrentKeyboardState;
            // The copies must come before the new reads, otherwise last and current would hold the
            // same state and no press would ever be detected.
            LastGamePadState = CurrentGamePadState;
            CurrentKeyboardState = Keyboard.GetState();
            // The gamepad read follows the player index held by PlayerProfileManager, so a change
            // there switches which pad is polled.
            CurrentGamePadState = GamePad.GetState(PlayerProfileManager.Instance.PlayerIndex);

            //since only a single mouse, don't have to worry about players indexes
            LastMouseState = CurrentMouseState;
            CurrentMouseState = Mouse.GetState();
        }

        /// <summary>
        /// Method that isolates the key press. For example, if we're holding a directional key
        /// down we do not want to keep getting results as we hold it down - we just want to 
        /// know that the KEY WAS PRESSED not that the KEY IS DOWN NOW
        /// </summary>
        /// <param name="key">Key to check when it was pressed</param>
        /// <returns>true if the key is pressed just now</returns>
        public bool IsNewKeyPress(Keys key)
        {
            // Holding a key: on the first frame current is down and last is up, giving true; on
            // every later frame both are down, giving false.
            return (CurrentKeyboardState.IsKeyDown(key) &&
                    LastKeyboardState.IsKeyUp(key));
        }

        /// <summary>
        /// Method that isolates the gamepad button press. For example, if we're holding the A
        /// button down, pressing the DPAD to navigate up and down a level select, we do not want to keep getting results as we hold it down - we just want to
        /// know that the KEY WAS PRESSED not that the KEY IS DOWN NOW
        /// </summary>
        /// <param name="button">Button to check when it was pressed</param>
        /// <returns>true if the button is pressed just now</returns>
        public bool IsNewButtonPress(Buttons button)
        {
            return (CurrentGamePadState.IsButtonDown(button) &&
                    LastGamePadState.IsButtonUp(button));
        }

        /// <summary>
        /// Find out if the use has clicked the left mouse button
        /// </summary>
        public bool IsNewMousePress()
        {
            // Only the left button is considered; right and middle clicks never register.
            return (CurrentMouseState.LeftButton == ButtonState.Pressed
                && LastMouseState.LeftButton == ButtonState.Released);
        }

        /// <summary>
        /// Same buttons as MenuSelect but without the controller-mode check, so it reports a pad
        /// press even in keyboard mode.
        /// </summary>
        public bool IsMenuSelect()
        {
            return
                IsNewButtonPress(Buttons.A) ||
                IsNewButtonPress(Buttons.Start);
        }
        #endregion
    }
}

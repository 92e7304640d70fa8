/*
 * Holds the single shared input state for the game. It keeps an InputState snapshot, decides at
 * start-up whether a gamepad is in use, reports newly pressed letter keys as text and runs timed
 * controller rumble. Update must be called once per frame. It counts down the rumble and then
 * refreshes the snapshot that the key checks compare against.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics;
using FarseerGames;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;
using GameStateManagement;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameInputManager
    {
        static readonly GameInputManager instance;

        /// <summary>
        /// The static constructor creates the one instance before first use; all access goes
        /// through Instance.
        /// </summary>
        static GameInputManager()
        {
            instance = new GameInputManager();
        }
        
        public static GameInputManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Cursor position for gamepad play, starting at (100,0). This class only stores it.
        /// </summary>
        Vector2 controllerCursorPosition = new Vector2(100,0);
        public Vector2 ContollerCursorPosition
        {
            get { return controllerCursorPosition; }
            set { controllerCursorPosition = value; }
        }

        GameStateManagement.InputState input = new GameStateManagement.InputState();
        public GameStateManagement.InputState Input
        {
            get { return input; }
            set { input = value; }
        }
        InputType inputType;
        public InputType InputType
        {
            get { return inputType; }
            set { inputType = value; }
        }

        /// <summary>
        /// Switches to Controller only when the first gamepad is connected at the moment of the
        /// call; otherwise inputType keeps its current value.
        /// </summary>
        public void Initialize()
        {
            if (GamePad.GetState(PlayerIndex.One).IsConnected)
            {
                inputType = InputType.Controller;
            }
        }

        /// <summary>
        /// True only on the frame a key goes down: it is down now and was up in the previous
        /// snapshot, so holding a key yields it once.
        /// </summary>
        private bool IsKeyPressed(Keys key)
        {
            return input.CurrentKeyboardState.IsKeyDown(key) && input.LastKeyboardState.IsKeyUp(key);
        }

        /// <summary>
        /// Builds lowercase text from the letters pressed this frame, checked from A to Z. Several
        /// letters pressed in one frame come out in alphabetical order, not press order. The result
        /// is empty when none were pressed, and digits, spaces and shift are ignored.
        /// </summary>
        public string GetKeyboardInput()
        {
            string returnString="";
            if(IsKeyPressed(Keys.A))
            {
                returnString += "a";
            }
            if(IsKeyPressed(Keys.B))
            {
                returnString+="b";
            }
            if(IsKeyPressed(Keys.C))
            {
                returnString+="c";
            }
            if(IsKeyPressed(Keys.D))
            {
                returnString+="d";
            }
            if(IsKeyPressed(Keys.E))
            {
                returnString+="e";
            }
            if(IsKeyPressed(Keys.F))
            {
                returnString+="f";
            }
            if(IsKeyPressed(Keys.G))
            {
                returnString+="g";
            }
            if(IsKeyPressed(Keys.H))
            {
                returnString+="h";
            }
            if(IsKeyPressed(Keys.I))
            {
                returnString+="i";
            }
            if(IsKeyPressed(Keys.J))
            {
                returnString+="j";
            }
            if(IsKeyPressed(Keys.K))
            {
                returnString+="k";
            }
            if(IsKeyPressed(Keys.L))
            {
                returnString+="l";
            }
            if(IsKeyPressed(Keys.M))
            {
                returnString+="m";
            }
            if(IsKeyPressed(Keys.N))
            {
                returnString+="n";
            }
            if(IsKeyPressed(Keys.O))
            {
                returnString+="o";
            }
            if(IsKeyPressed(Keys.P))
            {
                returnString+="p";
            }
            if(IsKeyPressed(Keys.Q))
            {
                returnString+="q";
            }
            if(IsKeyPressed(Keys.R))
            {
                returnString+="r";
            }
            if(IsKeyPressed(Keys.S))
            {
                returnString+="s";
            }
            if(IsKeyPressed(Keys.T))
            {
                returnString+="t";
            }
            if(IsKeyPressed(Keys.U))
            {
                returnString+="u";
            }
            if(IsKeyPressed(Keys.V))
            {
                returnString+="v";
            }
            if(IsKeyPressed(Keys.W))
            {
                returnString+="w";
            }
            if(IsKeyPressed(Keys.X))
            {
                returnString+="x";
            }
            if(IsKeyPressed(Keys.Y))
            {
                returnString+="y";
            }
            if(IsKeyPressed(Keys.Z))
            {
                returnString+="z";
            }
            return returnString;
            
        }
        int duration;
        /// <summary>
        /// Starts vibration at the same strength on both motors for the profile's player index and
        /// stores the duration in milliseconds. With any other input type the call does nothing. A
        /// new call overwrites the remaining duration.
        /// </summary>
        public void AddRumble(float intensity,int duration)
        {
            if (inputType == InputType.Controller)
            {
                GamePad.SetVibration(PlayerProfileManager.Instance.PlayerIndex, intensity, intensity);
                this.duration = duration;
            }
        }        

        public void Update(GameTime gameTime)
        {
            if (inputType == InputType.Controller)
            {
                // With 16 ms frames, a 300 ms rumble falls to 12 after 18 frames and to -4 after
                // 19. On the next frame the else branch zeroes it and stops the motors. While
                // idle, this branch runs every frame and sends a zero vibration each time.
                if (duration > 0)
                {
                    duration -= gameTime.ElapsedGameTime.Milliseconds;
                }
                else
                {
                    duration = 0;
                    GamePad.SetVibration(PlayerProfileManager.Instance.PlayerIndex, 0, 0);
                }
            }
            // Runs after the rumble step every frame, for every input type.
            input.Update();
        }

    }
}

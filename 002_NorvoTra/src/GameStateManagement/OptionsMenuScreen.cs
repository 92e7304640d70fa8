/*
 * Options menu that lets the player cycle the screen mode and toggle the input type, and changes
 * only take effect when Apply is chosen. The constructor builds four entries, hooks their Selected
 * handlers and adds them in display order. LoadContent then gives each entry its button
 * background, so the entries must already exist. The resolution entry writes the chosen mode to
 * ResolutionManager at once but leaves the screen unchanged until Apply. The input type is held in
 * a local field until Apply copies it to GameInputManager. SetMenuEntryText refreshes the labels
 * after every change.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using NorvoTra.System;
using NorvoTra.Game;
using Microsoft.Xna.Framework.Audio;

namespace GameStateManagement
{
    class OptionsMenuScreen : MenuScreen
    {
        MenuEntry resolutionMenuEntry;
        MenuEntry applyMenuEntry;
        MenuEntry backMenuEntry;
        MenuEntry inputTypeMenuEntry;
        
        /// <summary>
        /// The pending input choice starts from the current setting when the screen is created.
        /// </summary>
        InputType inputType = GameInputManager.Instance.InputType;
        
        public override void LoadContent()
        {
            base.LoadContent();

            resolutionMenuEntry.LoadButtonBG(content,"menu/button1");

            applyMenuEntry.LoadButtonBG(content, "menu/button1");

            backMenuEntry.LoadButtonBG(content, "menu/button1");

            inputTypeMenuEntry.LoadButtonBG(content,"menu/button1");


        }

        public OptionsMenuScreen()
            : base(LocalizationManager.Instance.Text["menuOptions"], true)
        {

            // Created with empty text because SetMenuEntryText fills in the resolution and apply
            // labels just below.
            resolutionMenuEntry = new MenuEntry(string.Empty);

            applyMenuEntry = new MenuEntry(string.Empty);

            backMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuMainMenu"]);

            inputTypeMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuInputType" + inputType.ToString()]);
        
            SetMenuEntryText();

            resolutionMenuEntry.Selected +=ResolutionMenuEntrySelected;

            inputTypeMenuEntry.Selected +=InputTypeMenuEntrySelected;

            applyMenuEntry.Selected += applyMenuEntrySelected;

            
            backMenuEntry.Selected += Exit;


            MenuEntries.Add(resolutionMenuEntry);
            MenuEntries.Add(inputTypeMenuEntry);
            MenuEntries.Add(applyMenuEntry);
            MenuEntries.Add(backMenuEntry);

        }


       
        void SetMenuEntryText()
        {
            resolutionMenuEntry.Text = LocalizationManager.Instance.Text["menuResolution"
] + ResolutionManager.Instance.ResolutionString;
            // The localization key is built from the enum name, for example "menuInputType"
            // followed by "Keyboard".
            inputTypeMenuEntry.Text = LocalizationManager.Instance.Text["menuInputType" + inputType.ToString()];
            applyMenuEntry.Text = LocalizationManager.Instance.Text["menuApply"];
        }

        public void Exit(object sender, EventArgs e)
        {
            OnCancel();
        }

        void ResolutionMenuEntrySelected(object sender, EventArgs e)
        {
            // Steps through 22 screen modes and wraps around, so mode 21 goes back to 0.
            ResolutionManager.Instance.Mode = (ScreenMode)(((int)ResolutionManager.Instance.Mode + 1) % 22);
            SetMenuEntryText();
        }
        void InputTypeMenuEntrySelected(object sender, EventArgs e)
        {
            // Flips between Controller and Keyboard. Any other value also becomes Controller.
            inputType = inputType == InputType.Controller ? InputType.Keyboard: InputType.Controller;
            

            SetMenuEntryText();
        }

        /// <summary>
        /// Applies the stored screen mode and copies the pending input type to the input manager.
        /// </summary>
        void applyMenuEntrySelected(object sender, EventArgs e)
        {
            ResolutionManager.Instance.SetResolution();
            GameInputManager.Instance.InputType = inputType;

            

            SetMenuEntryText();
        }
    }
}

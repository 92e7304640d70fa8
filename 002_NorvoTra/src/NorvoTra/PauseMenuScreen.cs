using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using NorvoTra.Game;

	namespace GameStateManagement {
		/// <summary>
		/// The pause menu comes up over the top of the game,
		/// giving the player options to resume or quit.
		/// </summary>
		class PauseMenuScreen : MenuScreen {
			#region Fields
			string gameType; //The pause menu is used by different levels and we want to be sure we restart with the 
			//Correct level type
			MenuEntry resumeGameMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuResumeGame"]);
			MenuEntry restartGameMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuRestartLevel"]);
			MenuEntry helpGameMenuEntry = new MenuEntry("Help");
			MenuEntry controlsGameMenuEntry = new MenuEntry("Controls");
			MenuEntry buyNowGameMenuEntry = new MenuEntry("Buy Now");
			MenuEntry quitGameMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuQuitGame"]);
			BackgroundScreen bg = new BackgroundScreen("Menu/background2", false);
			#endregion

			#region Initialization
			public override void LoadContent() {
				base.LoadContent();
				bg.Content = this.content;
				bg.ScreenManager = this.ScreenManager;
				bg.LoadContent();

				this.resumeGameMenuEntry.LoadButtonBG(content, "menu/button1");
				this.restartGameMenuEntry.LoadButtonBG(content, "menu/button1");
				this.controlsGameMenuEntry.LoadButtonBG(content, "menu/button1");
				this.helpGameMenuEntry.LoadButtonBG(content, "menu/button1");
				this.quitGameMenuEntry.LoadButtonBG(content, "menu/button1");
				this.buyNowGameMenuEntry.LoadButtonBG(content, "menu/button3");
				paused = content.Load<Texture2D>("menu/paused");
			}
			/// <summary>
			/// Constructor.
			/// </summary>
			public PauseMenuScreen(string gameType)
				: base("", false) {
				this.gameType = gameType;

				// Flag that there is no need for the game to transition
				// off when the pause menu is on top of it.
				IsPopup = true;

				// Hook up menu event handlers.
				resumeGameMenuEntry.Selected += Exit;
				quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;
				controlsGameMenuEntry.Selected += ControlsMenuEntrySelected;
				restartGameMenuEntry.Selected += RestartGameMenuEntrySelected;
				buyNowGameMenuEntry.Selected += BuyMenuEntrySelected;
				helpGameMenuEntry.Selected += HelpMenuEntrySelected;


				// Add entries to the menu.
				MenuEntries.Add(resumeGameMenuEntry);
				MenuEntries.Add(restartGameMenuEntry);
				MenuEntries.Add(helpGameMenuEntry);
				MenuEntries.Add(controlsGameMenuEntry);
				MenuEntries.Add(quitGameMenuEntry);
			}
			#endregion

			#region Handle Input

			/// <summary>
			/// Event handler for when the Resume Game menu entry is selected.
			/// </summary>
			void Exit(object sender, EventArgs e) {
				OnCancel();
			}

			protected override void OnCancel() {
				Reticule.Instance.IsVisible = true;
				base.OnCancel();
			}

			/// <summary>
			/// Event handler for when the help menu entry is selected.
			/// </summary>
			void HelpMenuEntrySelected(object sender, EventArgs e) {
				ScreenManager.AddScreen(new TutorialPopUpScreen(new object[] { "menu/panel1", "menu/panel6", "menu/panel2", "menu/panel3", "menu/panel4", "menu/panel5" }));
			}
			/// <summary>
			/// Event handler for when the Buy menu entry is selected.
			/// </summary>
			void BuyMenuEntrySelected(object sender, EventArgs e) {
				if (PlayerProfileManager.Instance.CanPlayerBuyGame()) {
					Guide.ShowMarketplace(PlayerProfileManager.Instance.PlayerIndex);
				}
			}
			/// <summary>
			/// Event handler for when the Controls menu entry is selected.
			/// </summary>
			void ControlsMenuEntrySelected(object sender, EventArgs e) {
				ScreenManager.AddScreen(new ControlsScreen());

			}
			/// <summary>
			/// Event handler for when the Restart menu entry is selected.
			/// </summary>
			void RestartGameMenuEntrySelected(object sender, EventArgs e) {
				if (gameType == "normal")
					LoadingScreen.Load(ScreenManager, true, false, new GameplayScreenLevel(NorvoTra.Game.PlayerProfileManager.Instance.CurrentMap));
				if (gameType == "survival")
					LoadingScreen.Load(ScreenManager, true, false, new GameplayScreenSurvival("maps/survival"));
			}

			/// <summary>
			/// Event handler for when the Quit Game menu entry is selected.
			/// </summary>
			void QuitGameMenuEntrySelected(object sender, EventArgs e) {
				ConfirmationScreen CS = new ConfirmationScreen("Are you sure you want to quit this game?");
				CS.Yes += ConfirmQuitMessageBoxAccepted;
				ScreenManager.AddScreen(CS);
			}

			/// <summary>
			/// Event handler for when the user selects ok on the "are you sure
			/// you want to quit" message box. This uses the loading screen to
			/// transition from the game back to the main menu screen.
			/// </summary>
			void ConfirmQuitMessageBoxAccepted(object sender, EventArgs e) {
				NorvoTra.Game.Reticule.Instance.IsVisible = false;
				GameScoreManager.Instance.SaveResults();
				LoadingScreen.Load(ScreenManager, true, false,
								   new BackgroundScreen("Menu/background", true),
								   new MainMenuScreen());
			}
			#endregion
			public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
				base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);


				if (MenuEntries.Contains(buyNowGameMenuEntry))
					MenuEntries.Remove(buyNowGameMenuEntry);
			}
			public override void Draw(GameTime gameTime) {
				// Darken down any other screens that were drawn beneath the popup.
				ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);
				bg.Draw(gameTime, TransitionAlpha);

				base.Draw(gameTime);
				spriteBatch.Begin();
				spriteBatch.Draw(paused,
					new Vector2(ResolutionManager.Instance.ScreenWidth / 2 - paused.Width / 2, 50), Color.White);
				spriteBatch.End();
			}
			#region Variables
			Texture2D paused;
			#endregion
		}
	}

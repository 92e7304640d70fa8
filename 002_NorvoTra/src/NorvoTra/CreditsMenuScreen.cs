/*
 * Credits screen with a single back entry placed by hand, centred horizontally at 70 percent of
 * the screen height. It starts the win music when built and switches back to the menu theme on
 * cancel. It also draws its own background screen behind the menu, which it loads and draws
 * itself.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;

	namespace GameStateManagement {
		/// <summary>
		/// The credits screen displays credits for the game.  
		/// </summary>
		class CreditsMenuScreen : MenuScreen {

			#region Initialization

			/// <summary>
			/// Constructor.
			/// </summary>
			public CreditsMenuScreen()
				: base("", false) {
				// Create our menu entries.
				backMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuMainMenu"]);
				backMenuEntry.ManualPosition = true;
				// For example, on a 1280 by 720 screen with a 200 pixel wide entry, it sits at x
				// 540, y 504.
				backMenuEntry.Position = new Vector2(ResolutionManager.Instance.ScreenWidth / 2 - backMenuEntry.Dimensions.X / 2, ResolutionManager.Instance.ScreenHeight * 0.7f);
				backMenuEntry.Selected += new EventHandler<EventArgs>(Exit);

				// Add entries to the menu.
				MenuEntries.Add(backMenuEntry);

				AudioManager.Instance.PlayWMA("Sound/Music/menu_win", true);
			}

			#endregion

			public override void LoadContent() {
				base.LoadContent();
				// The background is not added to the ScreenManager, so it borrows this screen's
				// content and screen manager and is loaded and drawn from here.
				bg.Content = this.content;
				bg.ScreenManager = this.ScreenManager;
				bg.LoadContent();
				this.backMenuEntry.LoadButtonBG(content, "menu/button1");
			}

			#region Handle Input

			public void Exit(object sender, EventArgs e) {
				// The back entry goes through OnCancel, so the menu music is restored both for the
				// button and for cancel input.
				OnCancel();
			}

			protected override void OnCancel() {
				base.OnCancel();
				AudioManager.Instance.PlayWMA("Sound/Music/menu_theme", true);
			}

			#endregion

			public override void Draw(GameTime gameTime) {
				bg.Draw(gameTime, TransitionAlpha);
				base.Draw(gameTime);
			}

			private MenuEntry backMenuEntry;
			BackgroundScreen bg = new BackgroundScreen("Menu/background3", false);
		}
	}

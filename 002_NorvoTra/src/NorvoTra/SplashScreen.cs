/*
 * Splash screen that shows an image for the first 4 seconds, then a prompt that matches the input
 * type. With a controller, the first pad from One to Four that presses Start becomes the profile's
 * player index; with a keyboard, Space proceeds. On proceeding, the storage device is requested
 * once, and then ExitSplash initializes the profile, closes this screen and opens the main menu.
 * Cancel input does nothing here.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using NorvoTra.System;
using NorvoTra.Game;
using System;

	namespace GameStateManagement {
		public class SplashScreen : MenuScreen {
			public override void UnloadContent() {
				base.UnloadContent();
			}

			public override void LoadContent() {
				base.LoadContent();
				backgroundTexture = content.Load<Texture2D>("Menu/splash");
			}
			public SplashScreen()
				: base("", true) {
				// The screen fades in over one second.
				TransitionOnTime = TimeSpan.FromSeconds(1.0);
			}

			/// <summary>
			/// After 4000 ms the image is replaced by the press prompt.
			/// </summary>
			private TimePair displayTime = new TimePair(4000);
			private bool displayCreatedBy = true;
			private Texture2D backgroundTexture;
			private bool proceedToMainMenu;
			private bool calledGetStorage;
			public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {

				base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
				displayTime.Update(gameTime);

				if (displayTime.IsTriggered(true)) {
					displayCreatedBy = false;
				}

				// Input is checked from the first frame, so pressing during the image also
				// proceeds.
				if (GameInputManager.Instance.InputType == NorvoTra.Game.InputType.Controller) {
					PlayerIndex foundPlayer = PlayerIndex.One;
					// Pads are checked in order, and the first one pressing Start wins.
					for(PlayerIndex i = 0; i <= PlayerIndex.Four; i++) {
						if(GamePad.GetState(i).Buttons.Start == ButtonState.Pressed) {
							foundPlayer = i;
							PlayerProfileManager.Instance.PlayerIndex = foundPlayer;
							proceedToMainMenu = true;
							break;
						}
					}
				}
				else {
					if (GameInputManager.Instance.InputType == NorvoTra.Game.InputType.Keyboard) {
						if (GameInputManager.Instance.Input.IsNewKeyPress(Keys.Space)) {
							proceedToMainMenu = true;
						}
					}
				}

				// calledGetStorage makes sure the storage request is made only once.
				if (proceedToMainMenu && !calledGetStorage) {
					PlayerProfileManager.Instance.GetStorageDevice();
					calledGetStorage = true;
				}

				if (proceedToMainMenu) {
					// The flag is cleared before exiting so the exit runs once for a single press.
					proceedToMainMenu = false;
					ExitSplash();
				}
			}

			/// <summary>
			/// A non-null signed-in gamer sets the same flag that Update acts on.
			/// </summary>
			void HandleSignedInMethod(object sender, SignedInEventArgs e) {
				if (e.Gamer != null) {
					proceedToMainMenu = true;
				}

			}

			/// <summary>
			/// Left empty so cancel input cannot close the splash.
			/// </summary>
			protected override void OnCancel() {
			}
			private void ExitSplash() {
				PlayerProfileManager.Instance.Inititialize();
				ExitScreen();
				ScreenManager.AddScreen(new MainMenuScreen());

			}


			public override void Draw(GameTime gameTime) {
				base.Draw(gameTime);
				Color displayColor = new Color(255, 255, 255, (int)TransitionAlpha);
				spriteBatch.Begin();
				
				if (displayCreatedBy)
					spriteBatch.Draw(backgroundTexture, Vector2.Zero, displayColor);
				else {
					float width;
					if (GameInputManager.Instance.InputType == InputType.Controller) {
						// The text is centred by subtracting half of its measured width from the
						// screen centre.
						width = bigFont.MeasureString("Press Start").X;
						DrawText(bigFont, "Press Start", new Vector2(ResolutionManager.Instance.ScreenWidth / 2 - width / 2, ResolutionManager.Instance.ScreenHeight / 2), displayColor, 0, Vector2.Zero, 1f);
					}
					else if (GameInputManager.Instance.InputType == InputType.Keyboard) {
						width = bigFont.MeasureString("Press Spacebar").X;
						DrawText(bigFont, "Press Spacebar", new Vector2(ResolutionManager.Instance.ScreenWidth / 2 - width / 2, ResolutionManager.Instance.ScreenHeight / 2), displayColor, 0, Vector2.Zero, 1f);
					}
				}
				spriteBatch.End();
			}
		}
	}

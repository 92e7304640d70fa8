/*
 * Shows a level's briefing and lets the player accept it, change difficulty, view controls or
 * scores, or go back. The constructor builds five entries and reads the starting difficulty from
 * the current player profile. LoadContent loads the level's map details by the level asset name;
 * Draw and the score screen read those details, so LoadContent must run before them. Accepting
 * sets enemy and projectile multipliers from the difficulty, hides the reticule and loads a
 * gameplay screen chosen by map index. Declining or cancelling exits to the level select menu.
 */
using System;
using System.Collections.Generic;
using NorvoTra.Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.Game;
using NorvoTra.System;

	namespace GameStateManagement {
		/// <summary>
		/// The briefing menu shows a level's details and lets the player accept or decline it
		/// </summary>
		class BriefingMenuScreen : MenuScreen {
			#region Initialization

			MenuEntry acceptMenuEntry;
			MenuEntry backMenuEntry;
			MenuEntry controlsMenuEntry;
			MenuEntry scoreMenuEntry;
			/// <summary>
			/// Starts as Normal, but the constructor replaces it with the profile's saved
			/// difficulty; changeDifficulty then cycles it.
			/// </summary>
			private Difficulty difficulty = Difficulty.Normal;
			MenuEntry difficultyMenuEntry;
			/// <summary>
			/// Filled in LoadContent; Draw, DrawLevelDescription and openScoreScreen read it, so
			/// all of them need LoadContent to have run first.
			/// </summary>
			GameLoader.MapDetailLoader mapDetails;
			/// <summary>
			/// Content asset name of the level, used both to load the map details and to set the
			/// map index on accept.
			/// </summary>
			string level;
			Texture2D textBox;
			/// <summary>
			/// Set on accept so Update stops forcing the reticule visible after
			/// acceptMenuEntrySelected hides it.
			/// </summary>
			bool playerAcceptedMission = false;

			public override void LoadContent() {
				base.LoadContent();

				this.acceptMenuEntry.LoadButtonBG(content, "menu/button1");
				this.backMenuEntry.LoadButtonBG(content, "menu/button1");
				this.controlsMenuEntry.LoadButtonBG(content, "menu/button1");
				this.scoreMenuEntry.LoadButtonBG(content, "menu/button1");
				this.difficultyMenuEntry.LoadButtonBG(content, "menu/button1");
				mapDetails = content.Load<GameLoader.MapDetailLoader>(level);
				textBox = content.Load<Texture2D>("menu/textbox");
			}

			/// <summary>
			/// Constructor.
			/// </summary>
			public BriefingMenuScreen(string level)
				: base("Briefing", true) {
				this.level = level;

				if(GameInputManager.Instance.InputType == InputType.Keyboard)
					NorvoTra.Game.Reticule.Instance.IsVisible = true;

				// Create our menu entries.
				acceptMenuEntry = new MenuEntry("Accept", "Accept the Mission");
				backMenuEntry = new MenuEntry("Decline", "Decline the Mission");
				controlsMenuEntry = new MenuEntry("Controls", "View Game Controls");
				scoreMenuEntry = new MenuEntry("Scores", "View High Scores");
				difficulty = PlayerProfileManager.Instance.CurrentPlayerProfile.Difficulty;
				// The entry's label is the difficulty name itself; changeDifficulty rewrites it on
				// each press.
				difficultyMenuEntry = new MenuEntry(difficulty.ToString(), "Change Level Difficulty");

				acceptMenuEntry.Selected += acceptMenuEntrySelected;
				backMenuEntry.Selected += goBackToLevelSelectMenu;
				controlsMenuEntry.Selected += openControls;
				scoreMenuEntry.Selected += openScoreScreen;
				difficultyMenuEntry.Selected += changeDifficulty;

				// The order of adds is the top-to-bottom order on screen and the index that
				// selectedEntry refers to.
				MenuEntries.Add(acceptMenuEntry);
				MenuEntries.Add(difficultyMenuEntry);
				MenuEntries.Add(controlsMenuEntry);
				MenuEntries.Add(scoreMenuEntry);
				MenuEntries.Add(backMenuEntry);
			}

			#endregion

			public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
				base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

				// Reapplied every frame until the mission is accepted, so the hidden reticule
				// stays hidden once gameplay loads.
				if (GameInputManager.Instance.InputType == InputType.Keyboard && !playerAcceptedMission)
					NorvoTra.Game.Reticule.Instance.IsVisible = true;
			}

			/// <summary>
			/// Draws the level description word-wrapped to the width of the textbox
			/// </summary>
			/// <param name="spriteBatch">The sprite batch to draw with</param>
			/// <param name="textPos">The position to draw the textbox at</param>
			public void DrawLevelDescription(SpriteBatch spriteBatch, Vector2 textPos) {
				// Insets the text 10 pixels from the box corner.
				textPos.X += 10;
				textPos.Y += 10;
				// Lines wrap 5 pixels short of the textbox texture width and are drawn 20 pixels
				// apart, so 4 lines take 80 pixels.
				List<string> text =  FontManager.Instance.WordWrapText(mapDetails.LevelText, textBox.Width-5, font);
				foreach (string line in text) {
					DrawText(line, textPos, titleColor, 0, Vector2.Zero, 1f);
					textPos.Y += 20;
				}
			}

			#region Handle Input

			public override void Draw(GameTime gameTime) {
				spriteBatch = ScreenManager.SpriteBatch;
				font = ScreenManager.Font;
				bigFont = ScreenManager.BigFont;

				// Entries start at x 350 and a fifth of the way down; at a screen height of 720
				// the first one is at y 144.
				position = new Vector2(350, ResolutionManager.Instance.ScreenHeight / 5);

				// Fade the popup alpha during transitions.
				titleColor = new Color(255, 255, 255, (int)TransitionAlpha);
				titleOrigin = Vector2.Zero;

				spriteBatch.Begin();
				// Draw each menu entry in turn.
				for (int i = 0; i < menuEntries.Count; i++) {
					MenuEntry menuEntry = menuEntries[i];

					bool isSelected = IsActive && (i == selectedEntry);

					menuEntry.Draw(this, position, isSelected, gameTime);



					// Each entry pushes the next one down by its own height plus a 10 pixel gap.
					position.Y += menuEntry.GetHeight(this)+10;
				}
				// Draw the menu title
				titlePosition = new Vector2(500f, 200);
				// The title slides up by transitionOffset times 100 pixels during a transition and
				// rests at y 200 when the offset is 0.
				titlePosition.Y -= transitionOffset * 100f;

				// A value of -1 means no entry is selected, so no help text is drawn.
				if(selectedEntry > -1)
					DrawText(menuEntries[selectedEntry].AdditionalText, new Vector2(400,500), titleColor, 0, Vector2.Zero, 1f);
				DrawText(bigFont, mapDetails.Name, titlePosition, titleColor, 0, titleOrigin, titleScale);

				titlePosition = new Vector2(500, 250);
				DrawText(mapDetails.WinCondition, titlePosition, titleColor, 0, titleOrigin, 0.8f);
				titlePosition = new Vector2(500, 300);
				DrawText(mapDetails.LevelText, titlePosition, titleColor, 0, titleOrigin, 1.0f);
				spriteBatch.End();
			}

			protected override void OnCancel() {
				// Cancel takes the same path as the Decline entry.
				goBackToLevelSelectMenu(null, null);
			}

			void changeDifficulty(object sender, EventArgs e) {
				// Steps to the next value and wraps: the last value before Count gives Count after
				// adding 1, and Count % Count is 0.
				difficulty = (Difficulty)(((int)difficulty + 1) % (int)Difficulty.Count);
				difficultyMenuEntry.Text = difficulty.ToString();
				// Saved to the profile at once, so the constructor reads it back the next time a
				// briefing opens.
				PlayerProfileManager.Instance.CurrentPlayerProfile.Difficulty = difficulty;
			}

			/// <summary>
			/// Event handler for when a score menu entry is selected.
			/// </summary>
			void openScoreScreen(object sender, EventArgs e) {
				ScreenManager.AddScreen(new HighScoreScreen(mapDetails.Name, level));
			}

			/// <summary>
			/// Event handler for when the decline menu entry is selected.
			/// </summary>
			void goBackToLevelSelectMenu(object sender, EventArgs e) {
				ExitScreen();
				ScreenManager.AddScreen(new LevelSelectMenuScreen());
			}

			/// <summary>
			/// Event handler for when the controls menu entry is selected.
			/// </summary>
			void openControls(object sender, EventArgs e) {
				ScreenManager.AddScreen(new ControlsScreen());
			}
			/// <summary>
			/// Event handler for when the accept menu entry is selected.
			/// </summary>
			void acceptMenuEntrySelected(object sender, EventArgs e) {
				//Set the current map and the index number now since no longer in level select
				NorvoTra.Game.PlayerProfileManager.Instance.SetMatchingMapIndex(level);

				// Both managers get the same multiplier; the default case leaves whatever values
				// they already had.
				switch (difficulty) {
					case Difficulty.Easy:
						NorvoTra.Game.GameProjectileManager.Instance.EnemyMultiplier = 0.8f;
						NorvoTra.Game.GameEnemyManager.Instance.EnemyMultiplier = 0.8f;
						break;
					case Difficulty.Normal:
						NorvoTra.Game.GameProjectileManager.Instance.EnemyMultiplier = 1f;
						NorvoTra.Game.GameEnemyManager.Instance.EnemyMultiplier = 1f;
						break;
					case Difficulty.Hardcore:
						NorvoTra.Game.GameProjectileManager.Instance.EnemyMultiplier = 2f;
						NorvoTra.Game.GameEnemyManager.Instance.EnemyMultiplier = 2f;
						break;
					case Difficulty.Insane:
						NorvoTra.Game.GameProjectileManager.Instance.EnemyMultiplier = 3f;
						NorvoTra.Game.GameEnemyManager.Instance.EnemyMultiplier = 3f;
						break;
					default:
						break;
				}
				NorvoTra.Game.Reticule.Instance.IsVisible = false;
				playerAcceptedMission = true;
				// SetMatchingMapIndex above sets this index; maps 0, 1 and 2 each load their own
				// tutorial screen, and every other index loads the normal level screen.
				if (NorvoTra.Game.PlayerProfileManager.Instance.CurrentMapIndex == 0) {
					LoadingScreen.Load(ScreenManager, true, true,
								  new GameplayScreenTutorial1(NorvoTra.Game.PlayerProfileManager.Instance.CurrentMap));
				}
				else if (NorvoTra.Game.PlayerProfileManager.Instance.CurrentMapIndex == 1) {
					LoadingScreen.Load(ScreenManager, true, true,
								  new GameplayScreenTutorial2(NorvoTra.Game.PlayerProfileManager.Instance.CurrentMap));
				}
				else if (NorvoTra.Game.PlayerProfileManager.Instance.CurrentMapIndex == 2) {
					LoadingScreen.Load(ScreenManager, true, true,
								  new GameplayScreenTutorial3(NorvoTra.Game.PlayerProfileManager.Instance.CurrentMap));
				}
				else
					LoadingScreen.Load(ScreenManager, true, true,
                            new GameplayScreenLevel(NorvoTra.Game.PlayerProfileManager.Instance.CurrentMap));
			}

			#endregion
		}
	}

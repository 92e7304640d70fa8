/*
 * Menu background that stretches one texture over the whole viewport and, when built with the
 * pachinko flag, updates and draws a Pachinko effect on top in the same sprite batch. Content
 * comes from its own manager, created against the game's services unless one was assigned through
 * Content, and UnloadContent unloads everything in that manager. Update passes
 * coveredByOtherScreen as false so the base screen never starts its off transition just because
 * menus sit on top. The two Draw methods apply alpha differently.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using NorvoTra.System;
#endregion

namespace GameStateManagement
{
    /// <summary>
    /// The background screen sits behind all the other menu screens.
    /// It draws a background image that remains fixed in place regardless
    /// of whatever transitions the screens on top of it may be doing.
    /// </summary>
    public class BackgroundScreen : GameScreen
    {
        #region Fields

        //the content manager
        private ContentManager content;

        //the background texture (image)
        private Texture2D backgroundTexture;

        //the texture load path
        private string bgPath;

        /// <summary>
        /// Fixed at construction; it gates pachinko setup, updating and drawing alike.
        /// </summary>
        private bool isPachinko;
        public ContentManager Content { get => content; set => content = value; }

        /// <summary>
        /// Created even when isPachinko is false; it is only initialized and used when the flag is
        /// set.
        /// </summary>
        Pachinko pachinko = new Pachinko();

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public BackgroundScreen(string path, bool isPachinko)
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            bgPath = path;
            this.isPachinko = isPachinko;
        }


        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        public override void LoadContent()
        {
            // create a background at the path, which will be the ONLY content loaded
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            // bgPath is an asset name relative to the Content root directory.
            backgroundTexture = content.Load<Texture2D>(bgPath);

            if(isPachinko)
            {
                pachinko.Initialize(content);
            }


        }

        /// <summary>
        /// Unload graphics content for the screen.
        /// </summary>
        public override void UnloadContent()
        {
            // Unloads the whole manager, so if a shared manager was assigned through Content, its
            // other assets are released too; LoadContent must have run first so content is not
            // null.
            content.Unload();
        }
        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the background screen. Unlike most screens, this should not
        /// transition off even if it has been covered by another screen: it is
        /// supposed to be covered, after all! This overload forces the
        /// coveredByOtherScreen paramter to false in order to stop the base
        /// Update method wanting to transition off.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            if(isPachinko)
            {
                pachinko.Update(gameTime);
            }
            // Pachinko is advanced before the base update so it keeps animating whatever the
            // screen's focus.
            base.Update(gameTime, otherScreenHasFocus, false);
        }

        /// <summary>
        /// Draws the background screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            // The byte goes into the RGB channels with alpha left opaque, so the image darkens
            // toward black rather than turning see-through; at 128 it draws at half brightness.
            byte fade = TransitionAlpha;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

            spriteBatch.Draw(backgroundTexture, fullscreen,
                             new Color(fade, fade, fade));

            if (isPachinko)
            {
                pachinko.Draw(spriteBatch, fade);
            }

            spriteBatch.End();
        }

        /// <summary>
        /// Uses a caller-supplied alpha in the alpha channel of a white tint, so under AlphaBlend
        /// the image becomes translucent instead of darker; for example 128 lets half of what lies
        /// beneath show through.
        /// </summary>
        public void Draw(GameTime gameTime, byte transitionAlpha)
        {

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

            spriteBatch.Draw(backgroundTexture, fullscreen,
                             new Color(255, 255, 255, (int)transitionAlpha));

            if (isPachinko)
            {
                pachinko.Draw(spriteBatch, transitionAlpha);
            }
            spriteBatch.End();
        }
        #endregion
    }
}

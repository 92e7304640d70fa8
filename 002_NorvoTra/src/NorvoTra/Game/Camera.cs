using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;

namespace NorvoTra.Game
{
    /// <summary>
    /// Keeps the position the player sets in the middle of the screen, shakes on impacts, and gives
    /// the slower transforms of the background layers, which scroll less than the world for depth.
    /// </summary>
    public class Camera
    {
        #region Singleton
        static readonly Camera instance = new Camera();
        public static Camera Instance
        {
            get { return instance; }
        }
        #endregion Singleton

        #region Fields
        /// <summary>
        /// Share of the camera's movement that the near and the far background layers follow.
        /// </summary>
        const float delayedFactor = 0.75f;
        const float moreDelayedFactor = 0.5f;

        Vector2 position;
        Vector2 screenCenter;
        Vector2 shakeOffset;
        int shakeTimeLeft;
        int shakeMagnitude;
        Matrix transform = Matrix.Identity;
        Matrix delayedTransform = Matrix.Identity;
        Matrix moreDelayedTransform = Matrix.Identity;
        #endregion

        #region Properties
        /// <summary>
        /// The world point shown in the middle of the screen.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public Matrix Transform
        {
            get { return transform; }
        }

        public Matrix DelayedTransform
        {
            get { return delayedTransform; }
        }

        public Matrix MoreDelayedTransform
        {
            get { return moreDelayedTransform; }
        }
        #endregion

        #region Methods
        public void Initialize(GraphicsDevice graphics)
        {
            screenCenter = new Vector2(graphics.Viewport.Width / 2, graphics.Viewport.Height / 2);
            shakeTimeLeft = 0;
        }

        /// <summary>
        /// Shakes the view by up to magnitude pixels for the given milliseconds.
        /// </summary>
        public void Shake(int milliseconds, int magnitude)
        {
            shakeTimeLeft = Math.Max(shakeTimeLeft, milliseconds);
            shakeMagnitude = Math.Max(shakeTimeLeft > milliseconds ? shakeMagnitude : 0, magnitude);
        }

        public void Update(GameTime gameTime)
        {
            shakeOffset = Vector2.Zero;
            if (shakeTimeLeft > 0)
            {
                shakeTimeLeft -= gameTime.ElapsedGameTime.Milliseconds;
                Random random = RandomManager.Instance.Random;
                shakeOffset = new Vector2(random.Next(-shakeMagnitude, shakeMagnitude + 1), random.Next(-shakeMagnitude, shakeMagnitude + 1));
            }

            transform = LayerTransform(1);
            delayedTransform = LayerTransform(delayedFactor);
            moreDelayedTransform = LayerTransform(moreDelayedFactor);
        }

        Matrix LayerTransform(float factor)
        {
            return Matrix.CreateTranslation(new Vector3(screenCenter - position * factor + shakeOffset, 0));
        }
        #endregion
    }
}

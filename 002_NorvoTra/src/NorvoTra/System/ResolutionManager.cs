using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.System
{
    /// <summary>
    /// Sets the back buffer from one of the standard screen modes and tells the rest of the game
    /// how large the screen is.
    /// </summary>
    public class ResolutionManager
    {
        #region Singleton
        static readonly ResolutionManager instance = new ResolutionManager();
        public static ResolutionManager Instance
        {
            get { return instance; }
        }
        #endregion Singleton

        #region Fields
        /// <summary>
        /// Width and height of each screen mode, in the order of the ScreenMode enumeration.
        /// </summary>
        static readonly Dictionary<ScreenMode, Point> sizes = new Dictionary<ScreenMode, Point>
        {
            { ScreenMode.SVGA, new Point(800, 600) },
            { ScreenMode.XGA, new Point(1024, 768) },
            { ScreenMode.SXGA, new Point(1280, 1024) },
            { ScreenMode.UXGA, new Point(1600, 1200) },
            { ScreenMode.QXGA, new Point(2048, 1536) },
            { ScreenMode.QSXGA, new Point(2560, 2048) },
            { ScreenMode.QUXGA, new Point(3200, 2400) },
            { ScreenMode.HXGA, new Point(4096, 3072) },
            { ScreenMode.HSXGA, new Point(5120, 4096) },
            { ScreenMode.HUXGA, new Point(6400, 4800) },
            { ScreenMode.WXGA, new Point(1280, 800) },
            { ScreenMode.WSXGA, new Point(1440, 900) },
            { ScreenMode.WSXGAplus, new Point(1680, 1050) },
            { ScreenMode.WUXGA, new Point(1920, 1200) },
            { ScreenMode.WQXGA, new Point(2560, 1600) },
            { ScreenMode.WQSXGA, new Point(3200, 2048) },
            { ScreenMode.WQUXGA, new Point(3840, 2400) },
            { ScreenMode.WHXGA, new Point(5120, 3200) },
            { ScreenMode.WHSXGA, new Point(6400, 4096) },
            { ScreenMode.WHUXGA, new Point(7680, 4800) },
            { ScreenMode.tv480i, new Point(720, 480) },
            { ScreenMode.tv720p, new Point(1280, 720) },
            { ScreenMode.tv1080p, new Point(1920, 1080) },
        };

        GraphicsDeviceManager graphics;
        ScreenMode mode;
        #endregion

        #region Properties
        /// <summary>
        /// The chosen mode; SetResolution applies it.
        /// </summary>
        public ScreenMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        public int ScreenWidth
        {
            get { return graphics.PreferredBackBufferWidth; }
        }

        public int ScreenHeight
        {
            get { return graphics.PreferredBackBufferHeight; }
        }

        public GraphicsDevice GraphicsDevice
        {
            get { return graphics.GraphicsDevice; }
        }

        /// <summary>
        /// The chosen mode as width x height, for the options menu.
        /// </summary>
        public string ResolutionString
        {
            get { return sizes[mode].X + "x" + sizes[mode].Y; }
        }
        #endregion

        #region Methods
        public void Initialize(GraphicsDeviceManager graphics, ScreenMode mode)
        {
            this.graphics = graphics;
            this.mode = mode;
            SetResolution();
        }

        /// <summary>
        /// Sizes the back buffer to the chosen mode.
        /// </summary>
        public void SetResolution()
        {
            graphics.PreferredBackBufferWidth = sizes[mode].X;
            graphics.PreferredBackBufferHeight = sizes[mode].Y;
            graphics.ApplyChanges();
        }
        #endregion
    }
}

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using GameStateManagement;

#pragma warning disable 1591

namespace NorvoTra.System
{
    /// <summary>
    /// Enumeration describing the different music states we have ... mostly for screensaver and game pause and the likes
    /// </summary>
    internal enum MusicState
    {
        Calm,
        Action,
        Hectic
    }

    public enum ScreenMode
    {
        SVGA,
        XGA,
        SXGA,
        UXGA,
        QXGA,
        QSXGA,
        QUXGA,
        HXGA,
        HSXGA,
        HUXGA,
        WXGA,
        WSXGA,
        WSXGAplus,
        WUXGA,
        WQXGA,
        WQSXGA,
        WQUXGA,
        WHXGA,
        WHSXGA,
        WHUXGA,
        tv480i,
        tv720p,
        tv1080p
    }
}

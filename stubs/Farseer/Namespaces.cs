// Part of the Farseer Physics 2 replacement (see PhysicsSimulator.cs). The game names these
// namespaces in its using lines; Units is the replacement's own pixel/metre conversion, and the
// other namespaces hold nothing the game calls.
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Mathematics
{
    /// <summary> converts the game's pixels to Aether's metres and back </summary>
    public static class Units
    {
        /// <summary> pixels in one metre </summary>
        public const float PixelsPerMeter = 50f;

        public static float ToMeters(float pixels) { return pixels / PixelsPerMeter; }
        public static Vector2 ToMeters(Vector2 pixels) { return pixels / PixelsPerMeter; }
        public static float ToPixels(float meters) { return meters * PixelsPerMeter; }
        public static Vector2 ToPixels(Vector2 meters) { return meters * PixelsPerMeter; }
    }
}

namespace FarseerGames { static class Namespace { } }
namespace FarseerGames.FarseerPhysics.Controllers { static class Namespace { } }
namespace FarseerGames.FarseerPhysics.Interfaces { static class Namespace { } }

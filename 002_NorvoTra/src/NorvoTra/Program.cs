/*
 * Entry point: creates the game, checks that each graphics adapter supports the Reach profile and
 * throws if any one does not, then runs the game. The using block disposes the game after Run
 * returns.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra {
    static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args) {
            using (GameStart game = new GameStart()) {
                foreach (GraphicsAdapter adapter in GraphicsAdapter.Adapters) {
                    // If a single adapter lacks Reach, startup stops even when another adapter
                    // supports it.
                    if (!adapter.IsProfileSupported(GraphicsProfile.Reach))
                        throw new Exception("Your video card needs to be able to support Pixel Shader 2.0 and above");
                }
                game.Run();
            }
        }
    }
}

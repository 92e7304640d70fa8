/*
 * Runs a self-contained physics scene with its own simulator pulling downward at 100: four
 * spinning gears in the corners of a 1280 by 720 area, balls dropped in pairs every 1.5 seconds,
 * and particle effects. Initialize rebinds the shared particle and ball managers to this simulator
 * and clears them, so it needs to run before Update or Draw. Update steps the timer, parts, balls,
 * simulator and particles in that order, and Draw renders parts, balls and particles with a fade
 * value.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Interfaces;

using GameStateManagement;
using NorvoTra.Game;

namespace NorvoTra.System
{
    class Pachinko
    {
        PhysicsSimulator physicsSimulator;
        PachinkoBallManager gameDebrisManager;
        ParticleManager particleManager;

        Vector2 center = Vector2.Zero;
        List<PachinkoPart> pachinkoPieces = new List<PachinkoPart>();

        TimePair pachinkoFall = new TimePair(1500);

        public void Initialize(ContentManager content)
        {
            physicsSimulator = new PhysicsSimulator(new Vector2(0, 100));

            // Clearing first lets Initialize run again without stacking a second set of gears.
            pachinkoPieces.Clear();

            // Gears at the bottom-left and top-right turn counterclockwise and the other two
            // clockwise, per the Clockwise flags set below.
            PachinkoPartGear part = new PachinkoPartGear();
            part.Initialize(physicsSimulator, content, new Vector2(0, 720), "menu/pachinkogear");
            part.Clockwise = false;
            pachinkoPieces.Add(part);

            part = new PachinkoPartGear();
            part.Initialize(physicsSimulator, content, new Vector2(1280, 720), "menu/pachinkogear");
            part.Clockwise = true;
            pachinkoPieces.Add(part);

            part = new PachinkoPartGear();
            part.Initialize(physicsSimulator, content, new Vector2(0,0), "menu/pachinkogear");
            part.Clockwise = true;
            pachinkoPieces.Add(part);

            part = new PachinkoPartGear();
            part.Initialize(physicsSimulator, content, new Vector2(1280, 0), "menu/pachinkogear");
            part.Clockwise = false;
            pachinkoPieces.Add(part);


            particleManager = ParticleManager.Instance;
            particleManager.Initialize(physicsSimulator, content);
            particleManager.PreLoadParticles();
            particleManager.ClearEmmiters();
            particleManager.ClearParticles();


            gameDebrisManager = NorvoTra.Game.PachinkoBallManager.Instance;
            gameDebrisManager.Initialize(physicsSimulator, content);
            gameDebrisManager.ClearPachinkoBalls();
        }

        public void Update(GameTime gameTime)
        {
            

            pachinkoFall.Update(gameTime);
            if (pachinkoFall.IsTriggered(true))
            {
                // Each drop places one ball above the top edge near the left side, x from 50, and
                // one near the right, x from 1100.
                gameDebrisManager.AddPachinkoBalls(new Vector2(RandomManager.Instance.Random.Next(50, 100), -250), PachinkoBallType.Small, 10000);
                gameDebrisManager.AddPachinkoBalls(new Vector2(RandomManager.Instance.Random.Next(1100, 1200), -250),  PachinkoBallType.Small, 10000);
            }
            
            foreach (PachinkoPart part in pachinkoPieces)
            {
                part.Update(gameTime);
            }
            gameDebrisManager.Update(gameTime);
            // Milliseconds are scaled to seconds, so a 16 ms frame steps the simulator by 0.016.
            physicsSimulator.Update(gameTime.ElapsedGameTime.Milliseconds * 0.001f);
            particleManager.Update(gameTime);
        }

        public void Draw(SpriteBatch spriteBatch, byte fade)
        {
            foreach (PachinkoPart part in pachinkoPieces)
            {
                part.Draw(spriteBatch, fade);
            }

            gameDebrisManager.Draw(spriteBatch, fade);
            // Particles get no fade argument, unlike the parts and balls above.
            particleManager.Draw(spriteBatch);
        }
    }
}

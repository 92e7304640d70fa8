/*
 * Holds the level's celestial bodies in one shared singleton list, fills it from a content file of
 * type and path entries, and drives their per-frame update and drawing. Initialize must run first:
 * it clears the list, then gives each loaded entry a random position within the given dimensions
 * and builds the matching body subclass. Drawing is split into two passes by exact runtime type.
 * Plain GameCelestialBody instances are drawn as background, separately from every subclass, which
 * counts as interactive.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics;
using GameLoader;

namespace NorvoTra.Game
{
    public class GameCelestialBodyManager
    {
        private static readonly GameCelestialBodyManager instance = new GameCelestialBodyManager();
        public static GameCelestialBodyManager Instance { get { return instance; } }

        public List<GameCelestialBody> CelestialBodies {  get { return celestialBodies; } }


        private PhysicsSimulator physicsSimulator;
        private ContentManager content;

        private Random rand = new Random();
        private List<GameCelestialBody> celestialBodies = new List<GameCelestialBody>();

        public GameCelestialBodyManager()
        {

        }

        public void AddCelestialBody(GameCelestialBody celestialBody)
        {
            celestialBodies.Add(celestialBody);
        }

        /// <summary>
        /// Resets the list, so calling it again for a new level replaces the bodies rather than
        /// appending to them; bodies added earlier through AddCelestialBody are dropped too.
        /// </summary>
        public void Initialize(PhysicsSimulator physicsSimulator, ContentManager content, string celestialBodiesPath, Vector2 dimensions)
        {
            this.physicsSimulator = physicsSimulator;
            this.content = content;

            List<CelestialBodiesLoader> allCelestlialBodies = content.Load<List<CelestialBodiesLoader>>(celestialBodiesPath);

            celestialBodies.Clear();

            GameCelestialBody temp;

            Random r = NorvoTra.System.RandomManager.Instance.Random;

            Vector2 position;

            foreach (var celestialBodies in allCelestlialBodies)
            {
                // Positions are centred on the origin: dimensions of 4000 by 2000 give X in
                // [-2000, 2000) and Y in [-1000, 1000), because the upper bound of Random.Next is
                // exclusive.
                position = new Vector2(r.Next((int)-dimensions.X / 2, (int)dimensions.X / 2), r.Next((int)-dimensions.Y / 2, (int)dimensions.Y / 2));
                
                // A Type string must match a case exactly; an entry with any other Type is skipped
                // and adds no body. The branches differ only in the subclass they construct, and
                // each one goes through the same Initialize call.
                switch (celestialBodies.Type)
                {
                    case "static":                        
                        temp = new GameCelestialBody();                        
                        temp.Initialize(physicsSimulator, content, celestialBodies.Path, position);
                        Instance.AddCelestialBody(temp);                        
                        break;
                    case "gravity":
                        temp = new GameCelestialBodyGravity();                        
                        temp.Initialize(physicsSimulator, content, celestialBodies.Path, position);
                        Instance.AddCelestialBody(temp);  
                        break;
                    case "superGravity":
                        temp = new GameCelestialBodySuperGravity();
                        temp.Initialize(physicsSimulator, content, celestialBodies.Path, position);
                        Instance.AddCelestialBody(temp);
                        break;
                    case "storm":
                        temp = new GameCelestialBodyStorm();
                        temp.Initialize(physicsSimulator, content, celestialBodies.Path, position);
                        Instance.AddCelestialBody(temp);
                        break;
                    case "sludge":
                        temp = new GameCelestialBodySludge();
                        temp.Initialize(physicsSimulator, content, celestialBodies.Path, position);
                        Instance.AddCelestialBody(temp);
                        break;
                    case "repulse":
                        temp = new GameCelestialBodyRepulse();
                        temp.Initialize(physicsSimulator, content, celestialBodies.Path, position);
                        Instance.AddCelestialBody(temp);
                        break;
                }
            }
        }

        public void DrawBGCelestialBodies(SpriteBatch spriteBatch)
        {
            foreach (var body in celestialBodies)
            {
                // Uses an exact type comparison, not 'is', so every subclass of GameCelestialBody
                // is excluded here and drawn by DrawInteractiveCelestialBodies instead.
                if (body.GetType() == typeof(GameCelestialBody))
                {
                    body.Draw(spriteBatch);
                }
            }
        }

        public void DrawInteractiveCelestialBodies(SpriteBatch spriteBatch)
        {
            foreach (var body in celestialBodies)
            {
                if (body.GetType() != typeof(GameCelestialBody))
                {
                    body.Draw(spriteBatch);
                }
            }
        }

        /// <summary>
        /// Updates each body in list order, whatever its type.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            foreach (var body in celestialBodies)
            {
                body.Update(gameTime);
            }
        } 
    }
}

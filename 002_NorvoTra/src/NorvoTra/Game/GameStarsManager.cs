/*
 * A singleton that scatters a fixed set of randomly tinted, rotated and scaled star sprites over
 * an area centered on the origin, and draws them. Initialize rebuilds the set, and Update does
 * nothing.
 */
using System;
using System.Collections.Generic;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.Game
{
    class Stars
    {
        public Vector2 Position;
        public float Scale;
        public float Rotation;
        public Color Color;
    }

    public class GameStarsManager
    {
        static readonly GameStarsManager instance;
        static GameStarsManager()
        {
            instance = new GameStarsManager();
        }

        public static GameStarsManager Instance
        {
            get
            {
                return instance;
            }
        }

        PhysicsSimulator physicsSimulator;
        ContentManager content;
        Texture2D starTexture;

        Random rand = new Random();
        List<Stars> stars = new List<Stars>();

        public void Initialize(PhysicsSimulator physicsSimulator, ContentManager content, Vector2 area, int numberOfStars)
        {
            this.physicsSimulator = physicsSimulator;
            this.content = content;

            starTexture = content.Load<Texture2D>("level/star1");

            // Clearing first means a repeat Initialize replaces the old stars instead of adding to
            // them.
            stars.Clear();

            //add/update the stars
            for (int i = 0; i < numberOfStars; i++)
            {
                Stars star = new Stars();
                // Next excludes its upper bound, so RGB spans 0 to 255 and alpha spans 150 to 255.
                star.Color = new Color(rand.Next(0, 256), rand.Next(0, 256), rand.Next(0, 256), rand.Next(150, 256));
                // Each axis spans from minus half to plus half the area. An area of 2000 by 1000,
                // for example, gives X from -1000 to 999 and Y from -500 to 499.
                star.Position = new Vector2(rand.Next((int)-area.X / 2, (int)area.X / 2), rand.Next((int)-area.Y / 2, (int)area.Y/2));
                star.Rotation = (float)rand.NextDouble();
                // Rotation and scale both come from NextDouble, so each lies from 0 up to but not
                // including 1.
                star.Scale = (float)rand.NextDouble();
                stars.Add(star);
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            //draw the stars
            for (int i = 0; i < stars.Count; i++)
            {
                spriteBatch.Draw(starTexture, stars[i].Position, null, stars[i].Color, stars[i].Rotation,
                    new Vector2(starTexture.Width / 2, starTexture.Height / 2), stars[i].Scale, SpriteEffects.None, 0);
            }
        }

        public void Update(GameTime gameTime)
        {
        }
    }
}

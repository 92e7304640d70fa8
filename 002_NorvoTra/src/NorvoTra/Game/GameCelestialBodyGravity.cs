/*
 * Gravity well: a static circular sensor that pushes every object it touches toward its centre at
 * an angle, harder or softer by the object's type. Initialize loads three textures, sizes the
 * circle from the spiral texture and attaches Collide next to the inherited collisionHandler.
 * Update turns the overlay a small step each time updateTick fires. Draw stacks the background,
 * the spiral and the turning overlay at the body position.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;

namespace NorvoTra.Game
{
    /// <summary>
    /// Manages the Celestial Body
    /// </summary>
    public class GameCelestialBodyGravity : GameCelestialBody
    {
        private Texture2D gravitySpiral;
        private Texture2D celestialBackground;

        private float spiralRotation;

        public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            // Checks run in order. GetType() tests match the exact class, while BaseType tests
            // match only direct subclasses, so a deeper subclass of GameEnemyObject falls through
            // to the last branch.
            if (geometry2.Tag.GetType() == typeof(GameGumDrop))
            {
                ApplyForceToObject((GameObject)geometry2.Tag, 500.0f, 15);
            }
            else if (geometry2.Tag.GetType().BaseType == typeof(GameEnemyObject) || geometry2.Tag.GetType() == typeof(GamePlayer))
            {
                ApplyForceToObject((GameObject)geometry2.Tag, 800.0f, 15);
            }
            else if (geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectPlayer) || geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectEnemy))
            {
                // Projectiles get no push, and this is the only branch that returns true.
                return true;
            }
            else if (geometry2.Tag.GetType() != typeof(GameField) && geometry2.Tag.GetType() != typeof(GameBorder))
            {
                ApplyForceToObject((GameObject)geometry2.Tag, 100.0f, 10);
            }
            
            return false;
        }

        /// <summary>
        /// Loads the image path and sets an initial position
        /// </summary>
        /// <param name="physicsSimulator"></param>
        /// <param name="content"></param>
        /// <param name="texturePath"></param>
        /// <param name="position"></param>
        public override void Initialize(FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator, ContentManager content, String texturePath, Vector2 position)
        {
            //textures set
            gravitySpiral = content.Load<Texture2D>("level/gravitySpiral2");
            box = content.Load<Texture2D>("level/gravitySpiral");
            celestialBackground = content.Load<Texture2D>(texturePath);

            // The radius is a third of the larger side of the spiral texture: a 300x240 texture
            // gives 100, so the sensor is smaller than the drawn spiral.
            float radius = Math.Max(box.Width,box.Height);
            radius /= 3;

            body = BodyFactory.Instance.CreateBody(physicsSimulator, 1f, 1f);
            // The last argument is the number of edges used to approximate the circle.
            geom = GeomFactory.Instance.CreateCircleGeom(physicsSimulator, body, radius, 10);

            body.Position = position;
            // Being static, the well is not moved by the forces of the contacts it reports.
            body.IsStatic = true;
            body.Enabled = true;
            geom.CollisionEnabled = true;
            // As a sensor, the geom reports overlaps without a physical collision response.
            geom.IsSensor = true;
            geom.Tag = this;
            // Both handlers are attached; Collide is added first, followed by the inherited
            // collisionHandler.
            geom.OnCollision += new CollisionEventHandler(Collide);
            geom.OnCollision += collisionHandler;
        }

        public override void Update(GameTime gameTime)
        {
            updateTick.Update(gameTime);
            if (updateTick.IsTriggered(true))
            {
                // The overlay turns by -0.01 radians per tick, the opposite direction to the
                // storm's +0.001.
                spiralRotation -= .01f;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The background is drawn with alpha 100 and the other two layers at full white. Later
            // draws appear on top.
            spriteBatch.Draw(celestialBackground, body.Position, null,
                new Color(255,255,255,100), body.Rotation, new Vector2(celestialBackground.Width / 2, celestialBackground.Height / 2),
                scale, SpriteEffects.None, 0f);

            spriteBatch.Draw(box, body.Position, null,
                Color.White, body.Rotation, new Vector2(box.Width / 2, box.Height / 2),
                scale, SpriteEffects.None, 0f);
            spriteBatch.Draw(gravitySpiral, body.Position, null,
                Color.White, spiralRotation, new Vector2(gravitySpiral.Width / 2, gravitySpiral.Height / 2),
                scale, SpriteEffects.None, 0f);
        }
    }
}

/*
 * A static sensor cloud that nudges or slows objects passing through it, and draws a flickering,
 * pulsing storm over its base texture. Initialize loads three textures, sizes a circular sensor
 * from the storm texture and hooks Collide into the geometry's collision event. Update drives two
 * timers: stormFlash picks a new brightness target, and updateTick moves the alpha one step toward
 * it while spinning the ring and swinging its scale. Draw then tints all three layers with that
 * shared alpha.
 */
using System;
using System.Linq;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;

namespace NorvoTra.Game
{
    public class GameCelestialBodySludge : GameCelestialBody
    {
        Texture2D stormCloud;
        Texture2D cloudRing;
        float spiralRotation = 0.0f;
        float spiralScaleStep = 0.001f;
        float cloudRingScale = 0.4f;
        /// <summary>
        /// alpha chases targetAlpha one unit per updateTick trigger, and targetAlpha stays within
        /// 50 to 254, so the byte never wraps.
        /// </summary>
        byte alpha = 0;
        byte targetAlpha = 0;

        TimePair stormFlash = new TimePair(1000);

        Color color;

        public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            if (geometry2.Tag.GetType() == typeof(GameGumDrop))
            {
                ApplyForceToObject((GameObject)geometry2.Tag, -10, 0);
            }
            else if (geometry2.Tag.GetType().BaseType == typeof(GameEnemyObject) || geometry2.Tag.GetType() == typeof(GamePlayer))
            {
                ((GameObject)geometry2.Tag).Body.LinearVelocity *= 0.95f;
            }
            else if (geometry2.Tag.GetType() != typeof(GameField) && geometry2.Tag.GetType() != typeof(GameBorder))
            {
                //move outter objects to the inside
                ApplyForceToObject((GameObject)geometry2.Tag, -5, 0);
            }

            // Returning false tells Farseer not to resolve this contact physically, so objects
            // pass through the cloud and only the effects above apply.
            return false;
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content, string texturePath, Vector2 position)
        {
            stormCloud = content.Load<Texture2D>("level/repulseCloud");
            cloudRing = content.Load<Texture2D>("level/cloudRing");

            box = content.Load<Texture2D>(texturePath);
            
            //create physics
            float radius = Math.Max(stormCloud.Width, stormCloud.Height);
            // The sensor radius is a quarter of the storm texture's larger side, so a 256 by 200
            // texture gives a radius of 64.
            radius /= 4;
            body = BodyFactory.Instance.CreateBody(physicsSimulator, 1.0f, 1.0f);
            geom = GeomFactory.Instance.CreateCircleGeom(physicsSimulator, body, radius, 10);
            cloudRingScale = 0.4f;
            
            body.Position = position;
            body.IsStatic = true;
            body.Enabled = true;
            geom.CollisionEnabled = true;
            geom.IsSensor = true;
            geom.Tag = this;

            color = Color.Moccasin;

            geom.OnCollision += new CollisionEventHandler(Collide);
            geom.OnCollision += collisionHandler;
        }

        public override void Update(GameTime gameTime)
        {
            updateTick.Update(gameTime);
            stormFlash.Update(gameTime);

            if (stormFlash.IsTriggered(true))
            {
                // Next excludes its upper bound, so targets range from 50 to 254.
                targetAlpha = (byte)RandomManager.Instance.Random.Next(50,255);
            }

            if (updateTick.IsTriggered(true))
            {
                spiralRotation += 0.001f;

                cloudRingScale += spiralScaleStep;

                // Starting at 0.4 with a step of 0.001, the ring grows for about 200 ticks to 0.6,
                // then the step flips sign and it shrinks toward 0.2.
                if (cloudRingScale >= 0.6f || cloudRingScale <= 0.2f)
                {
                    spiralScaleStep *= -1;
                }

                if (alpha < targetAlpha)
                {
                    alpha += 1;
                }
                else if (alpha > targetAlpha)
                {
                    alpha -= 1;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // color is a struct field, so setting A here carries the current alpha into all three
            // draws below.
            color.A = alpha;
            spriteBatch.Draw(box, body.Position, null, color, body.Rotation,
                    new Vector2(box.Width / 2, box.Height/2), scale, SpriteEffects.None, 0);

            spriteBatch.Draw(stormCloud, body.Position, null, color, 0.0f,
                    new Vector2(stormCloud.Width / 2, stormCloud.Height / 2), 1.0f, SpriteEffects.None, 0);

            spriteBatch.Draw(cloudRing, body.Position, null, color, spiralRotation,
                    new Vector2(cloudRing.Width / 2, cloudRing.Height / 2), cloudRingScale, SpriteEffects.None, 0);
        }
    }
}

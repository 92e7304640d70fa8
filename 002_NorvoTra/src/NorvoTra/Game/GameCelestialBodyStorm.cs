/*
 * Storm cloud: a static circular sensor that collects objects overlapping it and damages each one
 * once per damage tick, while flickering and throwing sparks. Collide only records objects. Update
 * advances three timers. On a flash tick it picks a new target alpha and spawns five spark bursts.
 * On an update tick it eases alpha one step toward that target and turns the cloud. On a damage
 * tick it lowers health by object type and empties the list. Draw applies the current alpha, so
 * the cloud fades between flashes.
 */
using System;
using System.Collections.Generic;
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
    public class GameCelestialBodyStorm : GameCelestialBody
    {
        /// <summary>
        /// The intervals are relative to the inherited updateTick of 10: damage fires on a 500
        /// interval and flashes on a 1000 interval.
        /// </summary>
        TimePair damageTick = new TimePair(500);
        TimePair stormFlash = new TimePair(1000);

        private Texture2D stormCloud;
        
        private float spiralRotation;

        /// <summary>
        /// Alpha starts at 0, so the cloud stays invisible until the first flash sets a target.
        /// </summary>
        private byte alpha = 0;
        private byte targetAlpha = 0;


        private Vector2 explosionPosition;
        /// <summary>
        /// Duplicates are kept out of this list, so an object reported many times between damage
        /// ticks is still damaged once.
        /// </summary>
        List<GameObject> objectsToDamage = new List<GameObject>();

        public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            // The playfield and border are ignored; every other tag is cast to GameObject and
            // recorded.
            if (geometry2.Tag.GetType() != typeof(GameField)
                && geometry2.Tag.GetType() != typeof(GameBorder))
            {
                if (!objectsToDamage.Contains((GameObject)geometry2.Tag))
                {
                    objectsToDamage.Add((GameObject)geometry2.Tag);
                }
            }
            // The return value is false in every case.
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
            stormCloud = content.Load<Texture2D>("level/stormCloud");

            float radius = Math.Max(stormCloud.Width, stormCloud.Height);
            // Half the longer side makes the circle reach the edge of that side: a 256x128 cloud
            // gives radius 128.
            radius /= 2;

            body = BodyFactory.Instance.CreateBody(physicsSimulator, 1f, 1f);
            geom = GeomFactory.Instance.CreateCircleGeom(physicsSimulator, body, radius, 10);

            body.Position = position;
            body.IsStatic = true;
            body.Enabled = true;
            geom.CollisionEnabled = true;
            geom.IsSensor =true;
            geom.Tag = this;
            geom.OnCollision += new CollisionEventHandler(Collide);
            geom.OnCollision += collisionHandler;
        }

        public override void Update(GameTime gameTime)
        {
            updateTick.Update(gameTime);
            damageTick.Update(gameTime);
            stormFlash.Update(gameTime);

            if (stormFlash.IsTriggered(true))
            {
                // The target alpha is in 50..254, since Next excludes 255.
                targetAlpha = (byte)RandomManager.Instance.Random.Next(50, 255);
                for (int i = 0; i < 5; i++)
                {
                    explosionPosition = body.Position;
                    // Each burst is reset to the centre, then offset within plus or minus a third
                    // of the cloud size; a 300-wide cloud gives X offsets from -100 to 99.
                    explosionPosition.X += RandomManager.Instance.Random.Next(-stormCloud.Width / 3, stormCloud.Width / 3);
                    explosionPosition.Y += RandomManager.Instance.Random.Next(-stormCloud.Height / 3, stormCloud.Height / 3);
                    // Each spark burst gets a random third argument from 300 to 1499.
                    ParticleManager.Instance.AddParticleExplosion(explosionPosition, ExplosionType.Spark, RandomManager.Instance.Random.Next(300,1500), Color.Yellow, true);
                }
            }

            if (updateTick.IsTriggered(true))
            {
                spiralRotation += .001f;
                // Alpha moves one step per update tick, so going from 0 to a target of 200 takes
                // 200 ticks.
                if (alpha < targetAlpha)
                {
                    alpha++;
                }
                else if (alpha > targetAlpha)
                {
                    alpha--;
                }
            }

            if (damageTick.IsTriggered(true))
            {
                foreach (GameObject damageObject in objectsToDamage)
                {
                    // Exact GamePlayer or GameBase loses 2 health, a direct subclass of
                    // GameEnemyObject loses 50, and anything else loses 20.
                    if (damageObject.GetType() == typeof(GamePlayer)
                        || damageObject.GetType() == typeof(GameBase))
                    {
                        damageObject.Health -= 2;
                    }
                    else if (damageObject.GetType().BaseType == typeof(GameEnemyObject))
                    {
                        damageObject.Health -= 50;
                    }
                    else
                    {
                        damageObject.Health -= 20;
                    }
                    // A red sphere burst marks each object that was hit.
                    ParticleManager.Instance.AddParticleExplosion(damageObject.GetPosition(), ExplosionType.Sphere, 350, Color.Red, true);
                }

                // After clearing, objects must overlap again before the next damage tick can hurt
                // them.
                objectsToDamage.Clear();
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The cloud is drawn at a fixed scale of 1f rather than the inherited scale field,
            // turned by the slowly growing spiralRotation.
            spriteBatch.Draw(stormCloud, body.Position, null,
                new Color((byte)255, (byte)255, (byte)255, alpha), spiralRotation, new Vector2(stormCloud.Width / 2, stormCloud.Height / 2),
                1f, SpriteEffects.None, 0f);
        }
    }
}

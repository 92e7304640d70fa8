/*
 * A static sensor body that acts on objects touching it and draws itself as three layered textures
 * with animated alpha and ring scale. Initialize builds a circular geom sized from the cloud
 * texture and hooks both Collide and the inherited collisionHandler to its OnCollision event.
 * Update advances two timers: a stormFlash trigger picks a new target alpha, and each updateTick
 * trigger moves rotation, ring scale and alpha one step. Draw then uses those values.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;

namespace NorvoTra.Game
{
    public class GameCelestialBodyRepulse : GameCelestialBody
    {
        private Texture2D stormCloud;
        private Texture2D cloudRing;

        private float spiralRotation;
        private float cloudRingScale;
        private float spiralScaleStep = 0.01f;

        private byte alpha;
        private byte targetAlpha;

        NorvoTra.System.TimePair stormFlash = new NorvoTra.System.TimePair(1000);

        private Color color;

        /// <summary>
        /// The force depends on the partner. Gum drops get -400 with 15. Direct subclasses of
        /// GameEnemyObject and the player get -1500 with 15. Anything else except GameField and
        /// GameBorder gets -900 with 10, and field and border get nothing. The BaseType check
        /// matches only immediate subclasses of GameEnemyObject.
        /// </summary>
        public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            if (geometry2.Tag.GetType() == typeof(GameGumDrop))
            {
                ApplyForceToObject((GameObject)geometry2.Tag, -400f, 15);
            }
            else if (geometry2.Tag.GetType().BaseType == typeof(GameEnemyObject) || geometry2.Tag.GetType() == typeof(GamePlayer))
            {
                ApplyForceToObject((GameObject)geometry2.Tag, -1500f, 15);
            }
            else if (geometry2.Tag.GetType() != typeof(GameField) && geometry2.Tag.GetType() != typeof(GameBorder))
            {
                ApplyForceToObject((GameObject)geometry2.Tag, -900f, 10);
            }

            return false; // do no stop the geom2 from colliding with the owner of this event handler
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content, string texturePath, Vector2 position)
        {
            stormCloud = content.Load<Texture2D>("level/repulseCloud");
            cloudRing = content.Load<Texture2D>("level/cloudRing");
            box = content.Load<Texture2D>(texturePath);

            // The circle radius is a quarter of the cloud texture's larger side; a 256 by 200
            // texture gives a radius of 64.
            float scale = global::System.Math.Max(stormCloud.Width, stormCloud.Height);
            scale /= 4f;

            body = BodyFactory.Instance.CreateBody(physicsSimulator, 1, 1);
            geom = GeomFactory.Instance.CreateCircleGeom(physicsSimulator, body, scale, 10);

            // The upper bound of Random.Next is exclusive, so the ring starts at one of 0.4, 0.5,
            // 0.6, 0.7 or 0.8.
            cloudRingScale = NorvoTra.System.RandomManager.Instance.Random.Next(4, 9) / 10f;
            body.Position = position;
            body.IsStatic = true;
            body.Enabled = true;

            geom.CollisionEnabled = true;
            // As a sensor, the geom raises OnCollision without a physical contact response, so the
            // body acts on others only through the forces in Collide.
            geom.IsSensor = true;
            geom.Tag = this; //each geom is linked to its owner - in this case this class

            color = Color.Green;

            geom.OnCollision += new CollisionEventHandler(Collide);

            geom.OnCollision += collisionHandler;
        }

        public override void Update(GameTime gameTime)
        {
            updateTick.Update(gameTime);
            stormFlash.Update(gameTime);

            if (stormFlash.IsTriggered(true))
            {
                targetAlpha = (byte)NorvoTra.System.RandomManager.Instance.Random.Next(50, 255);
            }

            if (updateTick.IsTriggered(true))
            {
                spiralRotation += 0.001f;               
                cloudRingScale += spiralScaleStep;

                // Reverses direction at the bounds, so the ring scale swings between about 0.4 and
                // 0.8 in steps of 0.01.
                if(cloudRingScale >= 0.8f || cloudRingScale <= 0.4f)
                {
                    spiralScaleStep *= -1;
                }

                // Alpha moves one unit per tick toward the target. Once it is equal, it steps
                // down, so it hovers within one unit of the target until stormFlash picks a new
                // one.
                if(alpha < targetAlpha)
                {
                    alpha += 1;
                }
                else
                {
                    alpha -= 1;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Sets the shared colour's alpha before all three draws, so every layer fades
            // together.
            color.A = alpha;
            spriteBatch.Draw(box, body.Position, null, color,
                body.Rotation, new Vector2(box.Width / 2, box.Height / 2), scale, SpriteEffects.None, 0f);

            spriteBatch.Draw(stormCloud, body.Position, null, color,
                spiralRotation, new Vector2(stormCloud.Width / 2, stormCloud.Height / 2), 1f, SpriteEffects.None, 0f);

            spriteBatch.Draw(cloudRing, body.Position, null, color,
                spiralRotation, new Vector2(cloudRing.Width / 2, cloudRing.Height / 2), cloudRingScale, SpriteEffects.None, 0f);
        }
    }
}

#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using NorvoTra.System;
#endregion

namespace NorvoTra.Game
{
    /// <summary>
    /// Black hole gravity source.
    /// </summary>
    public class GameCelestialBodySuperGravity : GameCelestialBody
    {
        #region GameCelestialBodySuperGravity private variables
        private Texture2D gravitySpiral;
        private float spiralRotation = 0;
        #endregion

        /// <summary>
        /// Apply the gravity force to any touching object that is not the field or the border.
        /// </summary>
        public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            if (geometry2.Tag.GetType() != typeof(GameField) && geometry2.Tag.GetType() != typeof(GameBorder))
            {
                ApplyForceToObject((GameObject)geometry2.Tag, 50, 30);
            }
            return false;
        }

        /// <summary>
        /// Load base items. Then set up the black hole.
        /// </summary>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content, 
                                        string texturePath, Vector2 position)
        {
            this.gravitySpiral = content.Load<Texture2D>("level/gravitySpiralBig2");
            this.box = content.Load<Texture2D>("level/gravitySpiralBig");
            float radius = Math.Max(box.Width, box.Height);
            scale = 2;

            //create our body
            body = BodyFactory.Instance.CreateBody(physicsSimulator, 1f, 1f);

            geom = GeomFactory.Instance.CreateCircleGeom(physicsSimulator, body, radius, 10);

            //position and rotation 
            body.Position = position;
            body.IsStatic = true;

            //enable
            body.Enabled = true;

            //collision
            geom.CollisionEnabled = true;
            geom.IsSensor = true;

            //set up this game object as the tag in geom.
            geom.Tag = this;

            //add collision behavior
            geom.OnCollision += new CollisionEventHandler(Collide);
            geom.OnCollision += collisionHandler;
        }

        /// <summary>
        /// Update game black hole gravity source.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            updateTick.Update(gameTime);

            if (updateTick.IsTriggered(true))
            {
                spiralRotation -= 0.005f;
            }
        }

        /// <summary>
        /// Draw game black hole.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(box, body.Position, null, Color.White, body.Rotation,
                            new Vector2(box.Width / 2, box.Height / 2), scale, SpriteEffects.None, 0f);

            spriteBatch.Draw(gravitySpiral, body.Position, null, Color.White, spiralRotation,
                            new Vector2(gravitySpiral.Width / 2, gravitySpiral.Height / 2), scale, SpriteEffects.None, 0f);
        }
    }
}

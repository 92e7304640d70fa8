/*
 * Implements a circular force field that follows a position supplied each frame, pushes or pulls
 * objects that touch it, and draws a slowly spinning, pulsing sprite. Initialize loads the
 * texture, sizes a circular body and geometry to the requested diameter and hooks the collision
 * handler with collision switched off. After that, the Active property and Update keep collision
 * in step with the active flag. Each contact reaches Collide, which drops the ignored object,
 * other fields and borders before ApplyForceToObject pushes along the line from the field's
 * center. Update must run every frame to move the body and advance the pulse.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameStateManagement;

using NorvoTra.System;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using System.Xml.Serialization;

namespace NorvoTra.Game
{
    class GameField
    {
        public Color Color { get { return color; } set { color = value; } }

        // we need to store the physicsSimulator and contentManager locally so we can restart
        protected ContentManager content;
        protected PhysicsSimulator physicsSimulator;

        protected Body body;
        protected Geom geom;
        protected Texture2D field;

        protected bool active;
        /// <summary>
        /// Setting Active also switches collision on the geometry once it exists, so an inactive
        /// field neither draws nor pushes. Before Initialize, only the flag is stored.
        /// </summary>
        public bool Active
        {
            get { return active; }
            set
            {
                this.active = value;

                if (geom != null)
                {
                    geom.CollisionEnabled = active;
                }
            }
        }

        protected Color color = Color.White;

        float fieldSize;

        protected float rotation;
        float scale = 1f;

        /// <summary>
        /// The pulse timer is built with 10. Each trigger turns the sprite by 0.02 and moves the
        /// alpha by one.
        /// </summary>
        protected TimePair pulse = new TimePair(10);
        /// <summary>
        /// The alpha bounces between 100 and 255 one unit at a time, and step holds the current
        /// direction.
        /// </summary>
        byte colorAlpha = 100;

        int step = 1;

        private float force;
        private Vector2 direction;

        private FieldType fieldType = FieldType.Deflection;

        //A way to ignore a game object
        GameObject ignoreObject;

        public GameObject IgnoreObject 
        { 
            get { return ignoreObject; }
            set { ignoreObject = value; }
        }

        public void Initialize(PhysicsSimulator physicsSimulator, ContentManager content, Color color, float force, float size, FieldType fieldType)
        {
            this.content = content;
            this.physicsSimulator = physicsSimulator;

            this.color = color;
            this.force = force;
            this.fieldType = fieldType;

            field = content.Load<Texture2D>("level/gumDropField");

            fieldSize = size;

            // Scales the texture so its drawn width equals the field diameter. For example, a
            // 512-pixel texture with size 256 gives scale 0.5.
            scale = fieldSize / field.Width;

            body = BodyFactory.Instance.CreateCircleBody(physicsSimulator, fieldSize, 1);

            // create the geom
            geom = GeomFactory.Instance.CreateCircleGeom(physicsSimulator, body, fieldSize / 2, 10);

            // store the field in the geom, so we know what it is when the collision event fires
            geom.Tag = this;

            // assign the OnCollison event handler
            geom.OnCollision += Collide;

            // Collision starts disabled. It is enabled only through Active, or by the next Update
            // while active is true.
            geom.CollisionEnabled = false;

        }

        private void ApplyForceToObject(GameObject gameObject)
        {

            // The direction runs from the field center to the object. After normalizing,
            // Deflection scales it by force to push the object outward, and Repulsar scales it by
            // minus force to pull the object inward. Any other field type applies the unit vector
            // unscaled, and an object exactly at the center gets a zero push.
            direction = (gameObject.GetPosition() - body.Position);

            //Check for zero vector just incase.
            if (direction.X != 0 || direction.Y != 0)
            {
                direction.Normalize();
            }

            if (fieldType == FieldType.Deflection)
            {
                direction *= force;
            }
            else if (fieldType == FieldType.Attraction)
            {
                direction *= -force;
            }

            gameObject.ApplyForce(direction);
        }

        /// <summary>
        /// Returning false in every case tells Farseer not to resolve the contact. Objects
        /// therefore pass through the field and only feel the applied force.
        /// </summary>
        public bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
                        
            if (geometry2.Tag == ignoreObject) return false;
            
            //Ignore this type of object.
            if( geometry2.Tag.GetType() == typeof(GameField) ) return false;

            //Ignore this type of object.
            if (geometry2.Tag.GetType() == typeof(GameBorder)) return false;

            ApplyForceToObject((GameObject)geometry2.Tag);

            return false;
        }

        public void Draw( SpriteBatch spriteBatch)
        {
            if (active)
            {
                spriteBatch.Draw(field, body.Position, null, color, rotation, new Vector2(field.Width / 2, field.Height / 2), scale, SpriteEffects.None, 0f);
            }
        }

        public void Update(GameTime gameTime, Vector2 position)
        {
            // update the pulse
            pulse.Update(gameTime);

            body.Position = position;

            geom.CollisionEnabled = this.active;

            if (pulse.IsTriggered(true))
            {
                rotation += 0.02f;

                // The direction flips at the bounds before the step is taken. For example, at 255
                // step becomes -1, so the next values are 254, 253 and so on down to 100.
                if (colorAlpha == 255)
                {
                    step = -1;
                }
                else if (colorAlpha == 100)
                {
                    step = 1;
                }

                if (step == 1)
                {
                    colorAlpha++;
                }
                else if (step == -1)
                {
                    colorAlpha--;
                }
            }

            // The pulsing alpha is reapplied every frame and keeps the RGB of the current color.
            color = new Color(color.R, color.G, color.B, colorAlpha);

        }

    }
}

/*
 * Glowing tether between two game objects: a physics spring pulls them together, and a pulsing
 * line, glowing fields around each end and a bead running along the line show the link. Initialize
 * loads the assets and creates one disabled spring, and must run before CreateConnection.
 * CreateConnection attaches that spring to the two bodies and turns it on. Unlink disables it
 * again, and is also called when the spring breaks or when a host becomes null. Update drives the
 * shared pulse: it rotates the fields and moves the alpha of captureColor between 100 and 255.
 * Draw uses that color for the fields, the bead and the line.
 */
using System;
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics.Springs;
using NorvoTra.System;
using FarseerGames.FarseerPhysics.Factories;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using NorvoTra.Game;

namespace NorvoTra.Game
{
    class GameLink
    {
        /// <summary>
        /// Its alpha is overwritten on every Update by colorAlpha, so only R, G and B set through
        /// the Color property last.
        /// </summary>
        Color captureColor = new Color(35, 103, 226, 255);

        ContentManager content;
        PhysicsSimulator physicsSimulator;

        LinearSpring shipConnection;

        LineBrush connectionLineBrush;
        Texture2D captureField;

        GameObject host1;
        GameObject host2;
        bool drawField1 = true;
        bool drawField2 = true;

        /// <summary>
        /// Each trigger advances the field rotation by 0.02 and moves colorAlpha one step.
        /// </summary>
        TimePair pulse = new TimePair(10);
        /// <summary>
        /// Stays between 100 and 255. step gives its direction, +1 or -1.
        /// </summary>
        byte colorAlpha = 100;
        int step = 1;

        bool active;

        Vector2 scaledSize1;
        Vector2 scaledSize2;

        float rotation;

        public Color Color
        {
            get { return captureColor; }
            set { captureColor = value; }
        }

        public bool Active
        {
            get { return active; }
        }

        /// <summary>
        /// beadProgress runs from 0 to 1 along the line from host1 to host2. At a beadSpeed of 0.01
        /// one pass takes 100 Updates.
        /// </summary>
        float beadProgress;
        float beadSpeed;
        Texture2D beadTexture;
        float beadDistance;
        Vector2 beadPosition;
        Vector2 beadVector;
        bool beadActive = false;
        public bool BeadActive
        {
            get { return beadActive; }
            set { beadActive = value; }
        }

        public LinearSpring Connection
        {
            get { return shipConnection; }
        }

        bool initialized = false;
        public virtual void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            // The bead restarts on every call, but the assets and the spring below are set up only
            // on the first call.
            beadProgress = 1;
            beadSpeed = .01f;
            if (!initialized)
            {
                initialized = true;
            }
            else
            {
                return;
            }
            this.content = content;
            this.physicsSimulator = physicsSimulator;

            captureField = content.Load<Texture2D>("level/gumDropField");

            connectionLineBrush = new LineBrush(4, captureColor);
            connectionLineBrush.Load(content, "Particles/line3");
            //Ship Connection for GumDrops

            if (shipConnection == null)
            {
                // The spring starts as a placeholder joining the base body to itself, disabled,
                // with spring constant 15 and damping 5. CreateConnection later swaps in the real
                // bodies and enables it.
                shipConnection = SpringFactory.Instance.CreateLinearSpring(physicsSimulator, GameBase.Instance.Body, Vector2.Zero, GameBase.Instance.Body, Vector2.Zero, 15, 5);
                // A spring that exceeds its breakpoint raises Broke, and the handler unlinks the
                // tether.
                shipConnection.Broke += new EventHandler<EventArgs>(shipConnection_Broke);
                shipConnection.Enabled = false;
            }



            beadTexture = content.Load<Texture2D>("Particles/line3");
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            // Nothing is drawn until CreateConnection has set both hosts and Unlink has not
            // cleared active. The line is drawn last, so it sits over the fields and the bead.
            if (active && host1 != null && host2 != null)
            {
                if (drawField1)
                {
                    spriteBatch.Draw(captureField, host1.GetPosition(), null, captureColor, rotation, new Vector2(captureField.Width / 2, captureField.Height / 2), scaledSize1, SpriteEffects.None, 0f);
                }
                if (drawField2)
                {
                    spriteBatch.Draw(captureField, host2.GetPosition(), null, captureColor, rotation, new Vector2(captureField.Width / 2, captureField.Height / 2), scaledSize2, SpriteEffects.None, 0f);
                }


                if (beadActive)
                    spriteBatch.Draw(beadTexture, beadPosition, null, captureColor, rotation, new Vector2(beadTexture.Width / 2, beadTexture.Height / 2), 1f, SpriteEffects.None, 0f);
                connectionLineBrush.Draw(spriteBatch, host1.GetPosition(), host2.GetPosition());
            }
        }

        public virtual void Update(GameTime gameTime)
        {
            pulse.Update(gameTime);
            if (pulse.IsTriggered())
            {
                rotation += 0.02f;

                //color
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

            captureColor = new Color(captureColor.R, captureColor.G, captureColor.B, colorAlpha);

            //link wave
            if (host1 != null && host2 != null && beadActive)
            {
                // Wraps the bead back to host1 after a full pass and then advances it. For
                // example, progress 0.5 on a 200-unit link puts the bead 100 units from host1
                // toward host2.
                if (beadProgress >= 1)
                {
                    beadProgress = 0;
                }
                beadProgress += beadSpeed;
                beadVector = host1.GetPosition() - host2.GetPosition();
                beadDistance = Vector2.Distance(host1.GetPosition(), host2.GetPosition());
                if (beadVector.X != 0 || beadVector.Y != 0)
                    beadVector.Normalize();
                // beadVector points from host2 to host1, so subtracting it moves the bead from
                // host1 toward host2.
                beadPosition = host1.GetPosition() - beadVector * beadDistance * beadProgress;
            }

            if (connectionLineBrush != null)
                connectionLineBrush.Color = captureColor;

            // A lost host disables the spring so it no longer pulls on a stale body.
            if (host1 == null || host2 == null)
            {
                Unlink();

            }
        }

        /// <summary>
        /// Runs the four-argument overload first, which sets RestLength to 100, so the given rest
        /// length and spring constant must be applied after it.
        /// </summary>
        public virtual void CreateConnection(GameObject host1, GameObject host2, bool drawField1, bool drawField2, float restLength, float springConstant)
        {

            CreateConnection(host1, host2, drawField1, drawField2);
            shipConnection.RestLength = restLength;
            shipConnection.SpringConstant = springConstant;

        }

        /// <summary>
        /// Needs Initialize to have run first, because shipConnection and captureField are used
        /// without a null check.
        /// </summary>
        public virtual void CreateConnection(GameObject host1, GameObject host2, bool drawField1, bool drawField2)
        {
            this.host1 = host1;
            this.host2 = host2;

            this.drawField1 = drawField1;
            this.drawField2 = drawField2;

            shipConnection.Enabled = true;

            shipConnection.Breakpoint = 1000;
            shipConnection.RestLength = 100;
            shipConnection.Body1 = host1.Body;
            shipConnection.Body2 = host2.Body;


            // Each field is sized from the larger side of the host box, at twice that length in
            // texture scale. For example, a 64×32 box with a 128×128 texture gives 64/128*2 = 1.0
            // on both axes, a field 128 across.
            if (host1.Box.Width > host1.Box.Height)
            {
                scaledSize1 = new Vector2((float)host1.Box.Width / (float)captureField.Width * 2, (float)host1.Box.Width / (float)captureField.Height * 2);
            }
            else
            {

                scaledSize1 = new Vector2((float)host1.Box.Height / (float)captureField.Width * 2, (float)host1.Box.Height / (float)captureField.Height * 2);
            }

            if (host2.Box.Width > host2.Box.Height)
            {
                scaledSize2 = new Vector2((float)host2.Box.Width / (float)captureField.Width * 2, (float)host2.Box.Width / (float)captureField.Height * 2);
            }
            else
            {
                scaledSize2 = new Vector2((float)host2.Box.Height / (float)captureField.Width * 2, (float)host2.Box.Height / (float)captureField.Height * 2);
            }

            active = true;
        }


        /// <summary>
        /// Disables the spring and hides the drawing but keeps the hosts, so Update goes on moving
        /// the bead.
        /// </summary>
        public virtual void Unlink()
        {

            if (shipConnection != null)
            {
                shipConnection.Enabled = false;

            }

            active = false;
        }

        protected virtual void shipConnection_Broke(object sender, EventArgs e)
        {

            Unlink();

        }


    }
}

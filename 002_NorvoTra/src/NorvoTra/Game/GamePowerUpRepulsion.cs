/*
 * Adds a power-up that carries a GameField of type Deflection that ignores the player; the field
 * is re-placed at the body on each Update, switched on by PowerUpOverTime and switched off after
 * each Draw and on Unlink, while objectValue drops by five per timer firing.
 */
namespace NorvoTra.Game
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text;
    using FarseerGames.FarseerPhysics;
    using FarseerGames.FarseerPhysics.Dynamics;
    using FarseerGames.FarseerPhysics.Factories;
    using FarseerGames.FarseerPhysics.Collisions;
    using FarseerGames.FarseerPhysics.Mathematics;
    using NorvoTra.System;

    class GamePowerUpRepulsion : GamePowerUp
    {

        #region Fields
        
        private GameField field = new GameField();

        #endregion

        #region Methods

        public override void PowerUpOverTime()
        {
            if (powerUpTicks.IsTriggered(true))
            {
                // Drains five per firing, so e.g. a value of 20 reaches 0 after four firings.
                objectValue -= 5;
            }
            // Set on every call, not only on firings, because Draw clears Active each time; the
            // field stays active only while this keeps being called before each Draw.
            field.Active = true;
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("level/powerUpPurple");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 0.5f);
            powerUpMessage = "Repulsion Field";
            Health = 300;
            body.RotationalDragCoefficient = 1f;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            field.Initialize(physicsSimulator, content, Color.Green, 600, 400, FieldType.Deflection);
            field.IgnoreObject = GamePlayer.Instance;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // Moves the field to the body's position as it stands after base.Update.
            field.Update(gameTime, body.Position);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            // The field is drawn only while linked, but Active is cleared either way.
            if (isLinked)
            {
                field.Draw(spriteBatch);
            }
            field.Active = false;
        }

        public override void Unlink()
        {
            base.Unlink();
            field.Active = false;
        }

        #endregion

    }
}

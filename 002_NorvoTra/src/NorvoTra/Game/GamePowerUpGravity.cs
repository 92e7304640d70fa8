/*
 * Defines a gravity well power-up: a physics body carrying an attraction field that pulls nearby
 * objects but ignores the player. The field follows the body each update. PowerUpOverTime switches
 * it on and every draw switches it off again, so it stays on only while PowerUpOverTime keeps
 * running between draws.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics;
using FarseerGames;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;
using GameStateManagement;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GamePowerUpGravity : GamePowerUp
    {
        GameField field = new GameField();

        public override void PowerUpOverTime()
        {
            if (powerUpTicks.IsTriggered(true))
            {
                // Each tick of powerUpTicks lowers objectValue by 5.
                objectValue -= 5;
            }
            field.Active = true;
        }
        
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("level/powerUpPurple");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator,.5f);
            powerUpMessage = "Gravity Well";
            Health = 300;

            body.RotationalDragCoefficient = 1;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;

            // Both field size arguments are 400. IgnoreObject keeps the player out of the pull.
            field.Initialize(physicsSimulator, content, Color.Violet, 400, 400, FieldType.Attraction);
            field.IgnoreObject = GamePlayer.Instance;
        }		

		public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            field.Update(gameTime,body.Position);
        }

        
        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            // The field is drawn only while this power-up is linked, but Active is cleared
            // afterwards either way.
            if (this.isLinked)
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
    }
}

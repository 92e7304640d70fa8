/*
 * A power-up that fires a missile from its own position each time its tick timer triggers, using
 * one unit of value per shot. With the tick set to 500 and value starting at 100, it gets 100
 * shots before the base Update destroys it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;


namespace NorvoTra.Game
{
    class GamePowerUpMissile : GamePowerUp
    {
        public override void PowerUpOverTime()
        {
            if (powerUpTicks.IsTriggered(true))
            {
                GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileMissile), body.Position,
                        Vector2.Zero);
                // Decrements the field directly, bypassing the ObjectValue setter's clamp.
                objectValue--;
            }
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            box = content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("level/powerUpGreen");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, .5f);

            powerUpMessage = "Missile";
            Health = 100;
            powerUpTicks.MaxTime = 500;
            body.RotationalDragCoefficient = 1.0f;
            geom.CollisionResponseEnabled = true;

            geom.Tag = this; //each geom is linked to its owner - in this case this class
        }
    }
}

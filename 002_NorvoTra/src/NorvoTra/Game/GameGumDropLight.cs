using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using NorvoTra.System;
namespace NorvoTra.Game
{
    /// <summary>
    /// A one or two shot kinda guy
    /// </summary>
    class GameGumDropLight : GameGumDrop
    {
        /// <summary>
        /// Loads the appropriate geometery for our type of gumdrop
        /// </summary>
        public override void LoadGumDropGeometry()
        {
            box = content.Load<Texture2D>("level/debrisSmall");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 0.3f );
            body.LinearDragCoefficient = 0.01f;
            Health = 190;

            // load up the smoke
            smokeParticleEmitter = (ParticleEmitterExplosion)ParticleManager.Instance.AddParticleEmitter(typeof(ParticleEmitterExplosion));
            smokeParticleEmitter.Setup(this, Vector2.Zero, 1000, ExplosionType.Smoke, 300, false, Color.BurlyWood);
        }
    }
}

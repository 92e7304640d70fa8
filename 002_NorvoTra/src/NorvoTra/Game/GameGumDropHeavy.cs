/*
 * A large gum drop whose geometry comes from its own debris texture and which carries a yellow
 * smoke emitter.
 */
using FarseerGames.FarseerPhysics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameGumDropHeavy : GameGumDrop
    {
        public override void LoadGumDropGeometry()
        {
            // The texture must load first, because the collision polygon is traced from its
            // pixels.
            box = content.Load<Texture2D>("level/debrisLarge");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 0.7f);

            body.LinearDragCoefficient = 0.02f;

            Health = 130;

            //add the particle emitter to use smoke
            smokeParticleEmitter = (ParticleEmitterExplosion)ParticleManager.Instance.AddParticleEmitter(typeof(ParticleEmitterExplosion));
            smokeParticleEmitter.Setup(this, Vector2.Zero, 1000, ExplosionType.Smoke, 300, false, Color.Yellow);
        }

        public override void GumDropBreakUp()
        {
            GameGumDropManager.Instance.AddGumDropExplosion(body.Position, (this.objectValue - 1));
        }
    }
}

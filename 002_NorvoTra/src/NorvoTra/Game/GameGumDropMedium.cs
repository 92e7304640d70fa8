/*
 * Sets up the medium gum drop: a purple smoke emitter and 150 health. When it breaks up, it
 * releases a spray of new drops worth one less than its own value.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework.Content;
using NorvoTra.System;

namespace NorvoTra.Game
{
  class GameGumDropMedium : GameGumDrop
  {
    public override void LoadGumDropGeometry()
    {
      box = content.Load<Texture2D>("level/debrisMedium");
      // Runs after the texture is loaded, because the body and geom are built from that texture.
      CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 0.5f);
      
      body.LinearDragCoefficient = 0.015f;
      smokeParticleEmitter = (ParticleEmitterExplosion)ParticleManager.Instance.AddParticleEmitter(typeof(ParticleEmitterExplosion));
      smokeParticleEmitter.Setup(this, Vector2.Zero, 1000, ExplosionType.Smoke, 300, false, Color.Purple);
      Health = 150;
    }

    public override void GumDropBreakUp()
    {
      // Spawns drops worth objectValue minus 1 at the current position. For example, a value of 1
      // passes 0, and AddGumDropExplosion then spawns nothing.
      GameGumDropManager.Instance.AddGumDropExplosion(body.Position, objectValue-1);
    }
  }
}

/*
 * Sets up a white power-up that fires bursts of player shotgun projectiles in random directions
 * whenever its tick timer triggers. It lowers its objectValue by one per burst.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics.Dynamics;
using NorvoTra.System;

namespace NorvoTra.Game
{
  class GamePowerUpShotgun : GamePowerUp
  {
    float shotRotation;
    Vector2 target;

    public override void PowerUpOverTime()
    {
      if (powerUpTicks.IsTriggered(true))
      {
        // Each burst fires 5 projectiles. Each aims at a point 100 units away at a whole-degree
        // angle from 0 to 359, so shots may overlap.
        for (int i = 0; i < 5; i++)
        {
          shotRotation = MathHelper.ToRadians(RandomManager.Instance.Random.Next(0, 360));
          target = body.Position + GetVectorFromRadian(shotRotation) * 100;
          GameProjectileManager.Instance.AddProjectile(typeof(GameProjectilePlayerShotgun), body.Position, target);
        }
        objectValue--;
      }
    }
    public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
    {
      // base.Initialize runs before this class loads its texture and creates its body, so these
      // settings are applied on top of whatever the base sets.
      base.Initialize(physicsSimulator, content);
      box = content.Load<Texture2D>("level/powerUpWhite");
      CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 0.5f);
      powerUpMessage = "Shotgun";
      // The burst timer limit is 500, in the units TimePair uses.
      powerUpTicks.MaxTime = 500;
      Health = 100;
      body.RotationalDragCoefficient = 1;
      geom.CollisionResponseEnabled = true;
      geom.Tag = this;
    }
  }
}

/*
 * Sets up an enemy that carries three hidden turrets and draws a second, slowly spinning texture
 * on top of its normal sprite. All of its fields are set before base.Initialize runs. Update
 * steers it away from other enemies and advances the overlay's angle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework.Content;
using NorvoTra.System;

namespace NorvoTra.Game
{
  class GameEnemyMagnet : GameEnemyObject
  {
    Texture2D box2;
    float rotation;

    public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
    {
      this.content = content;
      box = content.Load<Texture2D>("Enemies/magnet");
      box2 = content.Load<Texture2D>("Enemies/magnet2");
      CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 10);

      body.Position = Vector2.Zero;
      body.LinearDragCoefficient = 1f;
      geom.CollisionResponseEnabled = true;
      geom.Tag = this;
      objectValue = 100;
      maxHealth = Health = 1500;
      GameTurret enemyTurret;
      // All three turrets sit at the body's centre (offset zero) and are hidden, so only the hull
      // and overlay are drawn.
      enemyTurret = GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyCarveShot), this, new Vector2(0, 0));
      enemyTurret.Visible = false;
      enemyTurret = GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyMagnet), this, new Vector2(0, 0));
      enemyTurret.Visible = false;
      enemyTurret = GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyShotgun), this, new Vector2(0, 0));
      enemyTurret.Visible = false;

      shipName = "Magnet";
      base.Initialize(physicsSimulator, content);
    }
    public override void Update(GameTime gameTime)
    {
      AvoidEnemies();
      // Turns the overlay a fixed step on each Update call, for example about 0.9 radians over 60
      // calls. This angle is separate from the physics body's rotation.
      rotation -= 0.015f;
      base.Update(gameTime);
    }
    public override void Draw(SpriteBatch spriteBatch)
    {
      base.Draw(spriteBatch);
      // Draws the overlay after the base sprite so it appears on top. It is rotated about the
      // texture's centre, using integer halves of its size.
      spriteBatch.Draw(box2, body.Position, null, textureColor, rotation, new Vector2(box2.Width / 2, box2.Height / 2), scale, SpriteEffects.None, 0);
    }
  }
}

/*
 * Sets up an enemy that always faces the player and, while farther than 50 units away, pushes
 * itself sideways to circle the player. Each instance picks a random circling direction when it is
 * initialised. It draws partly transparent and adds four translucent turrets at diagonal offsets
 * after base.Initialize.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework.Content;
using NorvoTra.System;

namespace NorvoTra.Game
{
  class GameEnemyStealthFighter : GameEnemyObject
  {
    float distanceToPlayer;
    int distanceFromPlayer = 50;
    /// <summary>
    /// When true, the sideways push is 90 degrees counter-clockwise from the direction to the
    /// player; when false, it is clockwise.
    /// </summary>
    bool lefty = true;

    public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
    {
      this.content = content;
      box = content.Load<Texture2D>("Enemies/stealthFighter");
      CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 10);

      body.Position = Vector2.Zero;
      body.LinearDragCoefficient = 1f;
      geom.CollisionResponseEnabled = true;
      geom.Tag = this;
      
      maxHealth = Health = 300;
      Damage = 20;
      objectValue = 50;
      movementSpeed = 500;
      // Next(0, 2) returns 0 or 1, so each direction has an even chance.
      if (RandomManager.Instance.Random.Next(0, 2) == 1)
      {
        lefty = false;
      }
      shipName = "Stealth Fighter";
      base.Initialize(physicsSimulator, content);

      // The turrets are added after base.Initialize, at the four diagonal offsets, two missile and
      // two bullet. Each gets alpha 100.
      GameTurret enemyTurret = GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyMissile), this, new Vector2(10, 10));
      enemyTurret.TurretColor = new Color(255, 255, 255, 100);
      enemyTurret = GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyMissile), this, new Vector2(-10, -10));
      enemyTurret.TurretColor = new Color(255, 255, 255, 100);
      enemyTurret = GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyBullet), this, new Vector2(10, -10));
      enemyTurret.TurretColor = new Color(255, 255, 255, 100);
      enemyTurret = GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyBullet), this, new Vector2(-10, 10));
      enemyTurret.TurretColor = new Color(255, 255, 255, 100);


    }
    public override void Update(GameTime gameTime)
    {
      AvoidEnemies();
      rotationRadians = (float)GetRadianBetween2Vectors(body.Position, GamePlayer.Instance.Position);
      // The body is turned to face the player before rotationRadians is shifted. The hull
      // therefore keeps pointing at the player while the force acts at a right angle to that line.
      body.Rotation = rotationRadians;
      distanceToPlayer = Vector2.Distance(body.Position, GamePlayer.Instance.Position);
      // Within 50 units no force is applied, so only linear drag slows the fighter.
      if (distanceToPlayer > distanceFromPlayer)
      {
        if (lefty)
        {
          rotationRadians += MathHelper.ToRadians(90);
        }
        else
        {
          rotationRadians -= MathHelper.ToRadians(90);
        }
        ApplyForce(GetVectorFromRadian(rotationRadians) * movementSpeed);
      }
      // Set on every update, before base.Update, so the fighter stays at this alpha even if
      // something else changed it.
      visibilityAlpha = 50;
      base.Update(gameTime);
    }
  }
}

/*
 * Defines an enemy turret that aims at the player and fires anti-player projectiles every 800 ms
 * within 800 units, with a targetingError of 120.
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
    class GameTurretEnemySprayBullet : GameTurret
    {
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("turret/turretBullet");
            range = 800;
            // Like the other values here, this is assigned after base.Initialize, so it overrides
            // the default.
            targetingError = 120;
            rateOfFire.MaxTime = 800;
            Health = 10;
        }

        public override void FireTowards(Vector2 target)
        {
            // Projectiles start at the turret's position and head for the given target point.
            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyAntiPlayer), position, target);
        }

        public override void SetTarget()
        {
            // The target is the player every time, whatever the turret's host is.
            targetGameObject = GamePlayer.Instance;
        }
    }
}

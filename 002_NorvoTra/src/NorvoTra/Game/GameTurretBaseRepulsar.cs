/*
 * Defines a turret that targets the enemy nearest its host. It fires explosion projectiles at that
 * enemy every 3000 ms within a range of 1000.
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
    class GameTurretBaseRepulsar : GameTurret
    {
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("turret/repulsarturret");
            Health = 10;
            range = 1000;
            // These values are set after base.Initialize, so they replace the turret defaults.
            rateOfFire.MaxTime = 3000;
        }

        public override void FireTowards(Vector2 target)
        {
            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileExplosion), position, target);
        }

        public override void SetTarget()
        {
            // The search is centred on the host's position, not on the turret's own position.
            targetGameObject = GameEnemyManager.Instance.FindNearestEnemy(host.GetPosition());
        }
    }
}

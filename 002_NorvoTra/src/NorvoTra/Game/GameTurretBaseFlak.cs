/*
 * A base turret that aims at the enemy projectile nearest to its host and fires base bullets at it
 * from the turret's position. Its range and firing interval are set here, while the aiming and
 * timing come from GameTurret.
 */
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using NorvoTra.System;

namespace NorvoTra.Game
{
    internal class GameTurretBaseFlak : GameTurret
    {
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("turret/turret");
            rateOfFire.MaxTime = 700;
            range = 500.0f;
            Health = 10;
        }
        public override void FireTowards(Vector2 target)
        {
            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileBaseBullet), position, target);
        }
        public override void SetTarget()
        {
            // This local hides the range field; the distance returned through out is discarded,
            // and the field set in Initialize stays unchanged.
            float range = 0.0f;
            targetGameObject = gameProjectileManager.FindNearestEnemyProjectile(host.GetPosition(), out range);
        }

    }
}

/*
 * Enemy turret that always targets the player's base and fires enemy disk projectiles. Its range
 * of 1000 is below the inherited firing range of 1500, so range decides when it shoots. It turns
 * at most 0.8 degrees per update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using NorvoTra.System;


namespace NorvoTra.Game
{
    internal class GameTurretEnemyDisk : GameTurret
    {

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("turret/antiBaseTurret");
            Health = 10;
            range = 1000;
            turretTurnSpeed = 0.8f;
        }

        public override void FireTowards(Vector2 target)
        {
            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyDisk), position, target);
        }

        public override void SetTarget()
        {
            // Read again on every Update.
            targetGameObject = GameBase.Instance;
        }
     

    }
}

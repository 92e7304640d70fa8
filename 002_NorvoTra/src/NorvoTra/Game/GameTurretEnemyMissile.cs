/*
 * Defines an enemy turret that always aims at the player's base and fires enemy missiles at it
 * from long range. Initialize runs the base setup and then sets the texture, health, range and
 * turn speed. SetTarget picks the base singleton, and FireTowards spawns one missile from the
 * turret's position through the projectile manager.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameStateManagement;

using NorvoTra.System;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using System.Xml.Serialization;

namespace NorvoTra.Game
{
    class GameTurretEnemyMissile : GameTurret
    {   
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            box = content.Load<Texture2D>("turret/antiBaseTurret");

            Health = 10;

            // A range of 1500 is the longest among these turrets, which use 1000 or 200.
            range = 1500;

            turretTurnSpeed = 0.2f;
        }

        public override void FireTowards(Vector2 target)
        {
            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyMissile), position, target);
        }

        public override void SetTarget()
        {
            targetGameObject = GameBase.Instance;
        }

    }
}

/*
 * Defines an enemy turret that fires the slow deflection projectile at the player's base. After
 * base initialization it uses the standard turret texture, health 10, range 1000 and a firing
 * interval of 2500. SetTarget always returns the base singleton, and FireTowards spawns one
 * projectile at the turret's position.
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
    class GameTurretEnemyDeflection : GameTurret
    {   
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            box = content.Load<Texture2D>("turret/turret");

            Health = 10;

            

            range = 1000;

            rateOfFire.MaxTime = 2500;
        }

        public override void FireTowards(Vector2 target)
        {
            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyDeflection), position, target);

        }

        public override void SetTarget()
        {
            // The target is fixed to the base regardless of distance.
            targetGameObject = GameBase.Instance;
        }
    }
}

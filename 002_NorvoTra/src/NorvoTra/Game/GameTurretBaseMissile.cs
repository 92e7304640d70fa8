/*
 * Defines a turret on the player's side that targets the enemy nearest its host and fires three
 * swarm missiles with each shot. Initialize keeps the base setup and then sets the texture,
 * health, a range of 1000 and a firing interval of 2500. SetTarget chooses the target, and
 * FireTowards launches the volley.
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
    class GameTurretBaseMissile : GameTurret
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
            // Three identical calls spawn three missiles from the same point toward the same
            // target on every shot.
            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileMissile), position, target);
            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileMissile), position, target);
            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileMissile), position, target);
        }

        public override void SetTarget()
        {
            // Distance is measured from the host's position, not from the turret's own position
            // field.
            targetGameObject = GameEnemyManager.Instance.FindNearestEnemy(host.GetPosition());
        }
    }
}

/*
 * Defines a fast-firing enemy turret that always targets the player and launches sludge
 * projectiles. After base initialization it sets the anti-base texture, health 10, range 1000, a
 * firing interval of 300 and turn speed 0.2. SetTarget returns the player singleton, and
 * FireTowards spawns one projectile at the turret's position.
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
    class GameTurretEnemySludge : GameTurret
    {   
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            box = content.Load<Texture2D>("turret/antiBaseTurret");

            Health = 10;

            

            range = 1000;
            // An interval of 300 is far shorter than the 2500 used by the missile and deflection
            // turrets, so this turret fires much more often.
            rateOfFire.MaxTime = 300;

            turretTurnSpeed = 0.2f;

        }

        public override void FireTowards(Vector2 target)
        {

            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemySludge), position, target);
        }

        public override void SetTarget()
        {
            targetGameObject = GamePlayer.Instance;

        }
    }


}

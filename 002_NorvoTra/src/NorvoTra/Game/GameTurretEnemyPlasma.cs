/*
 * An enemy turret that always targets the player's base and fires plasma projectiles at it.
 * Initialize sets a long range, a slow fire rate and a turn speed after the base setup.
 * FireTowards asks the projectile manager for a plasma shot, passing the turret's position and the
 * target point.
 */
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Controllers;
using FarseerGames.FarseerPhysics.Dynamics.Joints;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

using NorvoTra.System;

namespace NorvoTra.Game
{
    internal class GameTurretEnemyPlasma : GameTurret
    {
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            //Load Models Content
            box = content.Load<Texture2D>("turret/antiBaseTurret");
            base.Health = 10;
            range = 1500;
            rateOfFire.MaxTime = 4000;
            turretTurnSpeed = 1.2f;
        }

        public override void FireTowards(Vector2 target)
        {
            GameProjectileManager.Instance.AddProjectile(
                                typeof(GameProjectileEnemyPlasma),
                                position, target);
        }

        public override void SetTarget()
        {
            // Always the base, whatever else is nearer.
            targetGameObject = GameBase.Instance;
        }
    }
}

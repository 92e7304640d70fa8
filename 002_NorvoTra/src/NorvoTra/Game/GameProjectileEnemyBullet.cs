/*
 * Defines the basic enemy shot, an enemy projectile that uses the enemyfire sprite for its body
 * and geometry and has fixed damage and speed. When it explodes it adds a translucent spark burst
 * in its own tint and then hands over to the base explosion.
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
    class GameProjectileEnemyBullet : GameProjectileObjectEnemy
    {
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            LoadBodyGeomAndContent("Projectiles/enemyfire", physicsSimulator, content);

            // Damage and speed are assigned after base initialization and loading, so these values
            // are the ones in effect when Initialize returns.
            Damage = 8;
            speed = 250;
        }

        public override void Explode()
        {
            // The burst is placed at the body's current position and drawn with the projectile's
            // tint at alpha 150. It is added before the base explosion logic runs.
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Spark, 600, new Color(textureColor.R,textureColor.G,textureColor.B, (byte)150), true);

            base.Explode();
        }
    }
}

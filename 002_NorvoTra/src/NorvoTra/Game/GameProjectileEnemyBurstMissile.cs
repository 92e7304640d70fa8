/*
 * The sphere enemy's missile: an enemy projectile on the missile sprite that flies straight at
 * the base and bursts in a ring of fire when it explodes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using NorvoTra.System;
using FarseerGames.FarseerPhysics;

namespace NorvoTra.Game
{
    class GameProjectileEnemyBurstMissile : GameProjectileObjectEnemy
    {
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            LoadBodyGeomAndContent("Projectiles/missile", physicsSimulator, content);

            Damage = 10;
            speed = 200;
        }

        public override void Explode()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Ring, 600, new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150));

            base.Explode();
        }
    }
}

/*
 * The plain bullet of the base's turrets and of the attack power-up: a player projectile on the
 * basebullet sprite with fixed damage and speed, bursting into blue sparks when it explodes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using NorvoTra.System;
using FarseerGames.FarseerPhysics;

namespace NorvoTra.Game
{
    class GameProjectileBaseBullet : GameProjectileObjectPlayer
    {
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            LoadBodyGeomAndContent("Projectiles/basebullet", physicsSimulator, content);

            Damage = 10;
            speed = 400;
        }

        public override void Explode()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Spark, 300, Color.CornflowerBlue);

            base.Explode();
        }
    }
}

/*
 * An enemy projectile with radius 5, damage 5 and speed 350, whose body and texture are set up
 * through the base class. On Explode it adds a spark burst in its own colour before the base
 * explosion runs.
 */
using FarseerGames.FarseerPhysics;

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
    internal class GameProjectileEnemyAntiPlayer : GameProjectileObjectEnemy
    {
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            radius = 5;
            base.LoadBodyGeomAndContent("Projectiles/enemyantiplayer", physicsSimulator, content);
            Damage = 5;
            this.speed = 350;
        }

        public override void Explode()
        {
            // The burst reuses textureColor's RGB with alpha fixed at 150, so it matches the shot
            // but is partly see-through.
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Spark,
                                                600, new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150), true);
            base.Explode();
        }
    }
}

/*
 * Enemy plasma orb: it runs the shared enemy-projectile setup, then loads its texture and sets its
 * damage and speed. While physics moves it, it spins a little each update. On exploding it adds
 * three tinted particle bursts and then hands over to the shared explosion logic.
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
    internal class GameProjectileEnemyPlasma : GameProjectileObjectEnemy
    {
        #region overrides
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            // The base setup must run first because it resets the red tint and the turncoat state,
            // and the explosion colours below depend on them.
            base.Initialize(physicsSimulator, content);
            LoadBodyGeomAndContent("Projectiles/enemyorb3", physicsSimulator, content);

            Damage = 40;
            speed = 150;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // The spin is a fixed step per Update call and is not scaled by elapsed time.
            body.Rotation += .01f;
        }

        public override void Explode()
        {            
            // The tint follows textureColor, so a turned orb bursts blue instead of red; alpha is
            // always 150.
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Missile, 400, new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150), true);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Sphere, 600, new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150), true);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Ring, 1000, new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150), true);

            base.Explode();
        }

        #endregion
    }
}

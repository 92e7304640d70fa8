/*
 * Sets up a slow, heavy enemy projectile that carries its own crimson explosion emitter as a trail
 * and ends in a missile-style burst. Update runs the base logic first. Once the projectile's
 * turnCoat flag is set, Update recolors the trail emitter to the projectile's current tint so the
 * trail matches any color change.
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
    class GameProjectileEnemyDeflection : GameProjectileObjectEnemy
    {
        ParticleEmitterExplosion particleEmitter;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            LoadBodyGeomAndContent("Projectiles/enemyfire", physicsSimulator, content);

            // The emitter comes from the shared particle manager and is attached to this
            // projectile by passing this to Setup, with a zero offset.
            particleEmitter = (ParticleEmitterExplosion)ParticleManager.Instance.AddParticleEmitter(typeof(ParticleEmitterExplosion));
            particleEmitter.Setup(this, Vector2.Zero, 50, ExplosionType.Crescent, 250, true, Color.Crimson);


            Damage = 20;
            speed = 150;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Only the turnCoat case updates the emitter color. Otherwise the emitter keeps the
            // crimson given in Initialize.
            if (turnCoat)
            {
                particleEmitter.Color = textureColor;
            }
        }

        public override void Explode()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Missile, 500, new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150), true);

            base.Explode();
        }

    }
}

/*
 * Enemy mine that stays still, spins slowly, and explodes on its own after its lifetime timer
 * triggers. Initialize resets the timer and sets zero speed. Update advances the timer and calls
 * Explode when it triggers. Explode adds a missile-style burst before the base explosion runs.
 */
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using NorvoTra.Game;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;

namespace NorvoTra.Game
{
    class GameProjectileEnemyMine : GameProjectileObjectEnemy
    {
        TimePair lifetime = new TimePair(4000);

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            LoadBodyGeomAndContent("Projectiles/enemymine", physicsSimulator, content);

            // The reset makes the countdown start from zero each time Initialize runs.
            lifetime.Reset();
            Damage = 15;
            speed = 0;
        }

        public override void Explode()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Missile, 600, new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150));

            base.Explode();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            lifetime.Update(gameTime);

            if (lifetime.IsTriggered())
            {
                Explode();
            }

            // Turns the mine 0.01 radians on every Update, with no scaling by elapsed time, as a
            // visual spin.
            body.Rotation += .01f;
        }
    }
}

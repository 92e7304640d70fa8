/*
 * Player shotgun pellet that puffs sparks on a short ticker while flying and explodes itself when
 * a lifetime timer fires. Both effects take their RGB from the blue texture colour at alpha 150,
 * so the sparks and the final sphere burst look partly transparent.
 */
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.Game;
using NorvoTra.System;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;

namespace NorvoTra.Game
{
    /// <summary>
    /// Short-lived player shotgun pellet that sparks as it flies and explodes after a while
    /// </summary>
    class GameProjectilePlayerShotgun : GameProjectileObjectPlayer
    {
        /// <summary>
        /// The 700 lifetime spans seven of the 100 ticker periods, so several spark puffs appear
        /// before the pellet explodes.
        /// </summary>
        TimePair timer = new TimePair(700);
        TimePair ticker = new TimePair(100);
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            this.LoadBodyGeomAndContent("Projectiles/enemyantiplayer", physicsSimulator, content);
            this.textureColor = Color.Blue;
            Damage = 5;
            speed = 450;
            // Both timers are reset here, so the lifetime and ticker start counting from
            // initialization.
            timer.Reset();
            ticker.Reset();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Both timers advance before they are tested, so a period that ends this frame takes
            // effect now and not on the next frame.
            timer.Update(gameTime);
            ticker.Update(gameTime);
            if (ticker.IsTriggered(true))
            {
                ParticleManager.Instance.AddParticleExplosion(this.body.Position, ExplosionType.Spark,
                300, new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150), true);
            }

            if (timer.IsTriggered(true))
            {
                // The pellet ends itself here without needing to hit anything, which keeps each
                // shotgun spray short-ranged.
                Explode();
            }

        }

        public override void Explode()
        {
            ParticleManager.Instance.AddParticleExplosion(this.body.Position,
            ExplosionType.Sphere, 300,
           new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150), true);

            base.Explode();
        }

    }
}

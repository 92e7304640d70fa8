/*
 * Enemy orb projectile that absorbs two Explode calls as bounces before it truly explodes. Each
 * bounce plays a ring effect, speeds the orb up and halves its damage. The third call plays a
 * sphere effect and hands over to base.Explode. Update ticks a lifetime timer that calls Explode
 * when it triggers, and it spins a second texture that Draw layers over the base sprite.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;
using NorvoTra.System;


namespace NorvoTra.Game
{
    class GameProjectileEnemyBounce : GameProjectileObjectEnemy
    {
        TimePair lifeTime = new TimePair(4000);

        Texture2D spinningorb;
        float rotation;
        int bounceCount;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            LoadBodyGeomAndContent(@"Projectiles/enemyorb", physicsSimulator, content);

            spinningorb = content.Load<Texture2D>(@"Projectiles/enemyorb2");

            Damage = 5;
            speed = 400;
            bounceCount = 0;
            lifeTime.Reset();
            // A restitution of 1 keeps the orb's full speed through collisions, so it rebounds
            // instead of slowing down.
            geom.RestitutionCoefficient = 1.0f;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            lifeTime.Update(gameTime);
            
            if (lifeTime.IsTriggered(true))
            {
                Explode();
            }

            // The spin grows by a fixed 0.02 radians per Update call and does not depend on
            // elapsed time.
            rotation += 0.02f;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            if (Active)
            {
                // Using half the texture size as the origin centres the spinning texture on the
                // body position and makes it spin around that centre.
                spriteBatch.Draw(spinningorb, body.Position, null, textureColor, rotation, new Vector2(spinningorb.Width/2, spinningorb.Height/2),1.0f,SpriteEffects.None,0);
            }
        }

        public override void Explode()
        {
            // if we've bounced the right number of times, explode
            if (bounceCount >= 2)
            {
                ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Sphere, 300, new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150), true);
                base.Explode();
            }
            else
            {
                // Bounce path. Speed is multiplied by 1.5 on each bounce, so after two bounces the
                // orb moves 2.25 times as fast as at the start, while damage is halved each time.
                ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Ring, 500, new Color(textureColor.R, textureColor.G, textureColor.B, (byte)250), true);

                // increase our velocity
                body.LinearVelocity *= 1.5f;

                // halve our damage
                damage /= 2;
                bounceCount++;
            }
        }
    }
}

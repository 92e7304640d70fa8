/*
 * Two player bullets with the same setup. Each has a short lifetime, draws a line back to its
 * owner every frame, and explodes on contact with anything outside its ignore list. The first ties
 * to the player and also passes through borders and celestial bodies; the second ties to the base
 * and does not pass through those.
 */
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using NorvoTra.System;

namespace NorvoTra.Game
{
    internal class GameProjectileGumDropBullet : GameProjectileObjectPlayer
    {
        /// <summary>
        /// Countdown that is restarted in Initialize; the bullet explodes when it triggers.
        /// </summary>
        TimePair lifeTime = new TimePair(400);
        private LineBrush lineBrush;

        /// <summary>
        /// Compares the exact type of geometry2.Tag. Celestial bodies, power-ups and projectiles
        /// are matched through BaseType, which catches only their direct subclasses.
        /// </summary>
        public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            if (geometry2.Tag.GetType() == typeof(GamePlayer) || geometry2.Tag.GetType() == typeof(GameBase) || geometry2.Tag.GetType() == typeof(GameField) || geometry2.Tag.GetType() == typeof(GameBorder) || geometry2.Tag.GetType() == typeof(GameBeam) || geometry2.Tag.GetType().BaseType == typeof(GameCelestialBody))
            {
                return false;
            }
            else if (geometry2.Tag.GetType() == typeof(GameGumDrop))
            {
                // A linked gum drop is passed through; an unlinked one falls through to the
                // explosion.
                if (((GameGumDrop)geometry2.Tag).IsLinked)
                {
                    return false;
                }
            }
            else if (geometry2.Tag.GetType().BaseType == typeof(GamePowerUp))
            {
                if (((GamePowerUp)geometry2.Tag).IsLinked)
                {
                    return false;
                }
            }
            else if (geometry2.Tag.GetType().BaseType == typeof(GameProjectileObject))
            {
                if (((GameProjectileObject)geometry2.Tag).IsLinked)
                {
                    return false;
                }
            }

            // Every contact not excluded above, including unlinked items, detonates the bullet and
            // is reported as a collision.
            Explode();
            return true;
        }
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            radius = 30;
            LoadBodyGeomAndContent("Projectiles/clawbullet", physicsSimulator, content);
            damage = 5;
            speed = 1000;
            lineBrush = new LineBrush(1, new Color(35, 103, 226, 220));
            lineBrush.Load(content, "Particles/line3");
            // Both bullet classes use this same group value, and in Farseer, geoms that share a
            // non-zero group do not collide with each other.
            geom.CollisionGroup = 128282;
            // Restarts the lifetime so the countdown begins at Initialize.
            lifeTime.Reset();
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Active)
            {
                // Line from the bullet to the player's current position, drawn only while the
                // bullet is active.
                lineBrush.Draw(spriteBatch, body.Position, GamePlayer.Instance.GetPosition());
            }
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            lifeTime.Update(gameTime);
            if (lifeTime.IsTriggered(true))
            {
                Explode();
            }
        }

    }
    /// <summary>
    /// Same as the bullet above, except that it ties to the base and has no exclusion for borders
    /// or celestial bodies.
    /// </summary>
    internal class GameProjectileBaseGumDropBullet : GameProjectileObjectPlayer
    {
        TimePair lifeTime = new TimePair(400);
        private LineBrush lineBrush;

        public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            // With no GameBorder or celestial body check, those contacts detonate this bullet.
            if (geometry2.Tag.GetType() == typeof(GamePlayer) || geometry2.Tag.GetType() == typeof(GameBase) || geometry2.Tag.GetType() == typeof(GameField) || geometry2.Tag.GetType() == typeof(GameBeam))
            {
                return false;
            }
            else if (geometry2.Tag.GetType() == typeof(GameGumDrop))
            {
                if (((GameGumDrop)geometry2.Tag).IsLinked)
                {
                    return false;
                }
            }
            else if (geometry2.Tag.GetType().BaseType == typeof(GamePowerUp))
            {
                if (((GamePowerUp)geometry2.Tag).IsLinked)
                {
                    return false;
                }
            }
            else if (geometry2.Tag.GetType().BaseType == typeof(GameProjectileObject))
            {
                if (((GameProjectileObject)geometry2.Tag).IsLinked)
                {
                    return false;
                }
            }

            Explode();
            return true;
        }
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            radius = 30;
            LoadBodyGeomAndContent("Projectiles/clawbullet", physicsSimulator, content);
            damage = 5;
            speed = 1000;
            lineBrush = new LineBrush(1, new Color(35, 103, 226, 220));
            lineBrush.Load(content, "Particles/line3");
            geom.CollisionGroup = 128282;
            lifeTime.Reset();
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Active)
            {
                // The line here ends at the base instead of at the player.
                lineBrush.Draw(spriteBatch, body.Position, GameBase.Instance.GetPosition());
            }
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            lifeTime.Update(gameTime);
            if (lifeTime.IsTriggered(true))
            {
                Explode();
            }
        }
    }
}

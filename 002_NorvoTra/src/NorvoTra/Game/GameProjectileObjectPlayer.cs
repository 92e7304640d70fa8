/*
 * Collision rules shared by player projectiles. A gum-drop bullet links the projectile to the
 * player and multiplies its damage by ten. Friendly objects, player-side beams and linked gum
 * drops are passed through. Every other contact makes it explode, with an extra large burst
 * against enemies.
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
    internal abstract class GameProjectileObjectPlayer : GameProjectileObject
    {
        public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            if (geometry2.Tag.GetType() == typeof(GameProjectileGumDropBullet))
            {
                // Repeat hits are ignored while the link is active. Each new link multiplies the
                // damage again, for example 30, then 300, then 3000.
                if (link.Active)           
                    return false;

                link.CreateConnection(this, GamePlayer.Instance, true, false);
                ParticleEmitterExplosion emitter = (ParticleEmitterExplosion)ParticleManager.Instance.AddParticleEmitter(typeof(ParticleEmitterExplosion));
                emitter.Setup(this, Vector2.Zero, 10, ExplosionType.Smoke, 100, false, Color.RoyalBlue);
                damage *= 10;
                GameHUDManager.Instance.AddTextPopUp(body.Position, "Damage X 10", Color.SkyBlue, 500, 1.0f);
                return true;
            }

            else if (geometry2.Tag.GetType() == typeof(GameBeam))
            {
                BeamType beam = ((GameBeam)geometry2.Tag).Beam;
                // Only these two beam types pass through; any other beam falls through to the
                // explosion below.
                if (beam == BeamType.BaseLaser || beam == BeamType.PowerUpLaser)
                     return false;
            }
            else if (geometry2.Tag.GetType() == typeof(GamePlayer) ||
                geometry2.Tag.GetType() == typeof(GameField) || geometry2.Tag.GetType() == typeof(GameBase) ||
                geometry2.Tag.GetType() == typeof(GameBaseGrinder) ||
                geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectPlayer) ||
                geometry2.Tag.GetType().BaseType == typeof(GamePowerUp) ||
                geometry2.Tag.GetType().BaseType == typeof(GameCelestialBody))
                return false;

            else if (geometry2.Tag.GetType() == typeof(GameGumDrop))
            {
                // A gum drop that is already linked is passed through; an unlinked one makes the
                // projectile explode.
                if (((GameGumDrop)geometry2.Tag).IsLinked)               
                    return false;
           }

            // Matches direct subclasses of GameEnemyObject only; the extra burst is added before
            // the normal explosion.
            if (geometry2.Tag.GetType().BaseType == typeof(GameEnemyObject))
            {
                ParticleManager.Instance.AddParticleExplosion(body.Position, 
                    ExplosionType.Big, 1000,  new Color(10,10,245,10), true);
            }
            Explode();
            return true; ;

        }
    }
}

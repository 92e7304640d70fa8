/*
 * Base class for enemy projectiles; each contact is routed by the type of the other object's tag.
 * Normally enemy-side objects and enemy beams are ignored, fields and celestial bodies stop it
 * without destroying it, a gum-drop bullet links it to the player and turns it, and anything else
 * makes it explode. Once turned, it is tinted blue and deals ten times its damage. It then scores
 * against and hurts enemies, and passes through the player's side.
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
    internal abstract class GameProjectileObjectEnemy:GameProjectileObject
    {
        /// <summary>
        /// DoTurnCoat sets this, and Initialize clears it so a reused projectile starts out hostile
        /// to the player again.
        /// </summary>
        protected bool turnCoat;

        #region getter
        public bool TurnCoat
        {
            get { return turnCoat; }
        }
        #endregion

        #region overrides

        /// <summary>
        /// Hook called with the struck object when a turned projectile hits an enemy or an unturned
        /// enemy projectile; it is empty here.
        /// </summary>
        public virtual void HitEffect(GameObject effectTarget)
        { }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            turnCoat = false;
            textureColor = Color.Red;
        }

        public void DoTurnCoat()
        {
            turnCoat = true;
            // Damage of 40 becomes 400. Initialize does not undo this, so subclasses set their
            // damage again after the base setup.
            damage *= 10;
            ParticleEmitterExplosion emitter = (ParticleEmitterExplosion)ParticleManager.Instance.AddParticleEmitter(typeof(ParticleEmitterExplosion));
            emitter.Setup(this, Vector2.Zero, 100, ExplosionType.Smoke, 100, false, Color.RoyalBlue);

            
            textureColor = new Color(0, 0, 255);
            GameHUDManager.Instance.AddTextPopUp(body.Position, "Damage X 10", Color.SkyBlue, 500, 1.0f);
        }

        public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            if (turnCoat)
            {
                // BaseType checks match direct subclasses only. A type two levels below
                // GameEnemyObject matches none of these branches and reaches the final Explode.
                if (geometry2.Tag.GetType().BaseType == typeof(GameEnemyObject))
                {
                    GameScoreManager.Instance.Score += 100;
                    GameHUDManager.Instance.AddTextPopUp(((GameObject)geometry2.Tag).GetPosition(), "100 reversal bonus", Color.Gold, 1500, 1.5f);
                    ((GameObject)geometry2.Tag).Health -= damage;
                    // By this point the enemy's Health has already dropped by the multiplied
                    // damage, for example 400 from a turned plasma orb.
                    HitEffect((GameObject)geometry2.Tag);
                    Explode();
                    return true;

                }
                else if (geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectEnemy))
                {
                    // Two turned projectiles pass through each other; a turned one explodes on
                    // contact with an unturned one.
                    if (!((GameProjectileObjectEnemy)geometry2.Tag).TurnCoat)
                    {
                        Explode();
                        HitEffect((GameObject)geometry2.Tag);
                        return true;
                    }
                    else
                        return false;
                }
                else if (geometry2.Tag.GetType() == typeof(GamePlayer) || geometry2.Tag.GetType() == typeof(GameBase) || geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectPlayer)
                    || geometry2.Tag.GetType() == typeof(GameBeam) ||
                    geometry2.Tag.GetType() == typeof(GamePowerUp))
                    return false;
                else if (geometry2.Tag.GetType() == typeof(GameField) || (geometry2.Tag.GetType().BaseType == typeof(GameCelestialBody)))
                    return true;
            }

            else 
            {
                // Enemy beams pass through. Any other beam type skips the remaining checks and
                // reaches the final Explode.
                if (geometry2.Tag.GetType() == typeof(GameBeam))
                {
                    BeamType beam = ((GameBeam)geometry2.Tag).Beam;
                    if (beam == BeamType.EnemyRepulsionLaser || beam == BeamType.EnemyLaser || beam == BeamType.EnemyDebrisCollector)
                        return false;
                }
                else
                {
                    if (geometry2.Tag.GetType().BaseType == typeof(GameEnemyObject) ||
                        geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectEnemy))
                        return false;
                    else if (geometry2.Tag.GetType() == typeof(GameField) ||
                        geometry2.Tag.GetType().BaseType == typeof(GameCelestialBody))
                    {
                        // Returns true without exploding, so the contact proceeds but the
                        // projectile survives.
                        return true;
                    }
                    else if (geometry2.Tag.GetType() == typeof(GameProjectileGumDropBullet))
                    {
                        // If the projectile is already linked, further gum-drop hits are ignored,
                        // so the multiplier applies once per link.
                        if (link.Active)
                            return false;

                        link.CreateConnection(this, GamePlayer.Instance, true, false);
                        DoTurnCoat();
                        return true;
                    }
                }
            }

            // Every case not returned above, including unlisted tag types, ends here.
            Explode();
            return true;




        }

        #endregion
    }
}

/*
 * Enemy turret that never fires and instead bends player shots away. Each Update while the host is
 * deployed spins the field sprite. It also pushes every player projectile within 150 units
 * outward, along a direction turned 45 degrees, so the shots curve past. Draw shows the turret and
 * its field, both spun by fieldRotation.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using FarseerGames.FarseerPhysics;

namespace NorvoTra.Game
{
    class GameTurretEnemyMagnet : GameTurret
    {
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("turret/magnetturret");
            deflectionField = content.Load<Texture2D>("Enemies/magnetField");
            Health = 10;
            // A fire timer and a range of 10000 are set, but FireTowards has an empty body, so
            // firing does nothing.
            rateOfFire.MaxTime = 0;
            range = 10000;
        }

        public override void FireTowards(Vector2 target)
        {
        }

        public override void SetTarget()
        {
            targetGameObject = GamePlayer.Instance;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (host.IsDeployed)
            {
                // The spin grows by 0.005 radians per Update call, so its speed depends on the
                // frame rate.
                fieldRotation += 0.005f;
                List<GameObject> projectiles = GameProjectileManager.Instance.FindPlayerProjectilesWithinRadiusOf(position, 150);
                foreach (GameObject projectile in projectiles)
                {
                    direction = projectile.GetPosition() - position;
                    direction = RotateVectorByRadian(direction, MathHelper.ToRadians(45));
                    direction.Normalize();
                    direction *= 1500;
                    projectile.ApplyForce(direction);
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (host.IsDeployed)
            {
                if (visible)
                {
                    // The turret sprite uses fieldRotation rather than its aim, and both sprites
                    // are centred on the turret.
                    spriteBatch.Draw(box, position, null, turretColor, fieldRotation, new Vector2(box.Width / 2, box.Height / 2), scale, SpriteEffects.None, 0);
                }
                spriteBatch.Draw(deflectionField, position, null, Color.White, fieldRotation, new Vector2(deflectionField.Width / 2, deflectionField.Height / 2), scale, SpriteEffects.None, 0);
            }
        }

        private Texture2D deflectionField;
        private float fieldRotation;
        private Vector2 direction;
    }
}

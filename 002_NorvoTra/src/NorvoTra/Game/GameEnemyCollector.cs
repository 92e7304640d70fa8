/*
 * Defines an enemy ship that chases gum drops. Each update it first steers away from other
 * enemies, then pushes itself straight toward the nearest harvestable gum drop, if one exists.
 * Initialize sets its body, stats and name, and attaches two turrets, both mounted at its centre.
 */
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameEnemyCollector : GameEnemyObject
    {       
        /// <summary>
        /// This TimePair is built with 3500.
        /// </summary>
        private TimePair shotFrequency = new TimePair(3500);
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/collector");
            // The body and geometry are created from the loaded texture, so the texture must be
            // loaded first.
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 15);
            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 1f;

            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            objectValue = 100;
            maxHealth = Health = 1000;
            movementSpeed = 100;

            // Turrets are registered before base.Initialize runs. Both use the zero offset, so
            // they fire from the ship's centre.
            GameTurretManager.Instance.AddTurret(typeof(GameTurretCollectorDebrisBeam), this,new Vector2(0,0));
            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyFlowerBullet), this, new Vector2(0, 0));

            shipName = "Collector";
            // The stats above are set before base.Initialize runs.
            base.Initialize(physicsSimulator, content);
        }

        public override void Update(GameTime gameTime)
        {
            AvoidEnemies();

            // When no harvestable gum drop is found, no chase force is applied; the ship is moved
            // only by enemy avoidance and base.Update.
            GameObject toHarvest = GameGumDropManager.Instance.FindNearestHarvestableGumDrop(body.Position);
            if (toHarvest != null)
            {
                // The heading is recalculated each frame as the direct bearing to the gum drop,
                // and the force follows that bearing at movementSpeed.
                rotationRadians = (float)GetRadianBetween2Vectors(body.Position, toHarvest.GetPosition());
                ApplyForce(GetVectorFromRadian(rotationRadians) * movementSpeed);
            }

            base.Update(gameTime);
        }
    }
}

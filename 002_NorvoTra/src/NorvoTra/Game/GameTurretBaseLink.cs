/*
 * Defines a short-range turret on the player's side that fires gum-drop bullets and keeps its
 * barrel aligned with the base instead of with its target. SetTarget prefers the enemy nearest the
 * turret and falls back to the nearest harvestable gum drop that is not yet linked. PointTowards
 * ignores the target and copies the base's rotation.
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
    class GameTurretBaseLink : GameTurret
    {   
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            box = content.Load<Texture2D>("turret/repulsarturret");

            Health = 10;

            

            // A range of 200 is far shorter than the 1000 or more used by the other turrets here.
            range = 200;

            rateOfFire.MaxTime = 1500;
        }

        //Point the way the base points
        public override void PointTowards(Vector2 target)
        {
            // The target argument is unused, so aiming always matches the base's current rotation.
            rotation = GameBase.Instance.GetRotation();
        }

        public override void FireTowards(Vector2 target)
        {         
            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileBaseGumDropBullet), position, target);
        }

        //Prioritize Enemies over GumDrops
        public override void SetTarget()
        {
            targetGameObject = GameEnemyManager.Instance.FindNearestEnemy(position);
            // The fallback to a gum drop happens when no enemy is found or the nearest enemy is
            // already linked. The next-nearest unlinked enemy is not tried.
            if(targetGameObject == null || ((GameEnemyObject)targetGameObject).IsLinked)
                targetGameObject = GameGumDropManager.Instance.FindNearestHarvestableGumDropThatIsNotLinked(position);
        }

    }
}

/*
 * Keeps the shared list of live turrets and recycles them through a pool keyed by type. Initialize
 * must run first, because it stores the physics simulator and content manager that every AddTurret
 * call passes to new turrets. Update runs active turrets and returns inactive ones to the pool.
 * Draw, DrawAdditive and TurretsCanFire apply to every listed turret.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics;
using FarseerGames;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;
using GameStateManagement;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameTurretManager
    {
        static readonly GameTurretManager instance;

        List<GameTurret> turretList = new List<GameTurret>();
        /// <summary>
        /// Turrets removed in Update go back here and are fetched again by type in AddTurret.
        /// </summary>
        SmartPool<GameTurret> turretPool = new SmartPool<GameTurret>();

        PhysicsSimulator physicsSimulator;
        ContentManager content;
        
        static GameTurretManager()
        {
            instance = new GameTurretManager();
        }

        public static GameTurretManager Instance
        {
            get
            {
                return instance;
            }
        }

        public GameTurret AddTurret(Type turretType, GameObject host, Vector2 turretOffSet)
        {
            // A fetched turret is initialized again each time, so pooled turrets get fresh stats
            // before SetHost attaches them at the offset.
            GameTurret turret = turretPool.Fetch(turretType);
            turret.Initialize(physicsSimulator, content);
            turret.SetHost(host,turretOffSet);
            turretList.Add(turret);
            return turret;
        }

        public List<GameTurret> TurretList
        {
            get { return turretList; }
            set { turretList = value; }
        }

        public void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.physicsSimulator = physicsSimulator;
            this.content = content;
            // Clearing the pool on each initialize drops turrets kept from an earlier session.
            turretPool.Clear();
            PreLoadTurret();
        }

        public void DrawAdditive(SpriteBatch spriteBatch)
        {
            foreach (GameTurret obj in turretList)
            {
                obj.DrawAdditive(spriteBatch);
            }
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            foreach (GameObject obj in turretList)
            {
                obj.Draw(spriteBatch);
            }
        }

        Random rand = new Random();
        public void Update(GameTime gameTime)
        {
            // For example, with [A inactive, B], A is pooled, destroyed and removed at i=0. The
            // i-- makes the next pass visit index 0 again, which now holds B, so no turret is
            // skipped.
            for (int i = 0; i < turretList.Count; i++)
            {
                if (!turretList[i].Active)
                {
                    turretPool.Insert(turretList[i]);
                    turretList[i].Destroy();
                    turretList.RemoveAt(i);
                    i--;
                }
                else
                {
                    turretList[i].Update(gameTime);
                }
            }            
        }

        public void ClearTurrets()
        {
            // Destroys and drops every listed turret without returning any to the pool.
            foreach (GameTurret turret in turretList)
            {
                turret.Destroy();
            }
            turretList.Clear();
        }

        public void PreLoadTurret()
        {
        }

        public void TurretsCanFire(bool canFire)
        {
            foreach (GameTurret turret in turretList)
            {
                turret.CanFire = canFire;
            }
        }
    }
}

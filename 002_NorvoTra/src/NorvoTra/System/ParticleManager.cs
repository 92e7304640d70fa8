/*
 * Owns every live particle and particle emitter in one shared instance and recycles them through
 * two pools. Initialize stores the simulator and content manager, empties the lists and pools,
 * preloads particle textures and refills the pools. It must run before any Add call, because those
 * calls pass the stored simulator and content on. The Add methods fetch an object from a pool, set
 * it up and append it to a live list. Update advances everything and moves finished items back to
 * their pools, and Draw renders particles only.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using FarseerGames.FarseerPhysics;

namespace NorvoTra.System
{
    class ParticleManager
    {
        #region Singleton
        static ParticleManager()
        {
        }

        private static readonly ParticleManager instance = new ParticleManager();

        public static ParticleManager Instance
        {
            get { return instance; }
        }
        #endregion

        public void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.physicsSimulator = physicsSimulator;
            this.content = content;
            particlePool.Clear();
            particles.Clear();
            emitters.Clear();
            PreLoadParticles();
        }

        /// <summary>
        /// Recycled emitters keep state from their last run, so activity, spewing and lifetime are
        /// reset here before the emitter is returned to the caller for Setup.
        /// </summary>
        public ParticleEmitter AddParticleEmitter(Type particleEmitter)
        {
            emitter = emitterPool.Fetch(particleEmitter);
            emitters.Add(emitter);
            emitter.Active = true;
            emitter.IsSpewing = true;
            emitter.CurrentLifeTime = 0;
            return emitter;
        }

        public void AddParticleExplosion(Vector2 position, ExplosionType explosion, int maxLifeTime, Color color, bool scaling = true)
        {
            ParticleExplosion particle = (ParticleExplosion)particlePool.Fetch(typeof(ParticleExplosion));
            particle.Initialize(physicsSimulator, content, explosion, maxLifeTime, color, scaling);
            particle.Position = position;
            particles.Add(particle);
        }

        /// <summary>
        /// The pool is seeded only with explosions, so the first line particles are built by the
        /// pool's fallback and reused once they expire. Each one links to the previous particle to
        /// form a trail and has a MaxLifeTime of 150.
        /// </summary>
        public ParticleLinePlayer AddParticleLinePlayer(Vector2 position, ParticleLinePlayer previousParticle)
        {
            ParticleLinePlayer particle = (ParticleLinePlayer)particlePool.Fetch(typeof(ParticleLinePlayer));
            particle.Initialize(physicsSimulator, content);
            particle.Position = position;
            particle.PreviousParticle = previousParticle;
            particle.MaxLifeTime = 150;
            particles.Add(particle);
            return particle;
        }

        /// <summary>
        /// The loaded textures are discarded here. ContentManager caches each asset, so later loads
        /// of the same name return the cached copy instead of reading from disk mid-game.
        /// </summary>
        public void PreLoadParticles()
        {
            content.Load<Texture2D>("Particles/explosion");
            content.Load<Texture2D>("Particles/explosion2");
            content.Load<Texture2D>("Particles/explosion3");
            content.Load<Texture2D>("Particles/explosion4");
            content.Load<Texture2D>("Particles/explosion5");
            content.Load<Texture2D>("Particles/Crescent");
            content.Load<Texture2D>("Particles/Crescent2");
            content.Load<Texture2D>("Particles/spark");
            content.Load<Texture2D>("Particles/explosion6");
            content.Load<Texture2D>("Particles/godRay");
            content.Load<Texture2D>("Particles/ring");
            content.Load<Texture2D>("Particles/dust");
            content.Load<Texture2D>("Particles/trail3");
            content.Load<Texture2D>("Particles/trail2");
            content.Load<Texture2D>("Particles/x");
            content.Load<Texture2D>("Particles/h");

            // 500 explosions and 50 emitters are created up front so normal play can fetch them
            // without allocating.
            for (int i = 0; i < 500; i++)
            {
                particlePool.Insert(new ParticleExplosion());
            }
            for (int i = 0; i < 50; i++)
            {
                emitterPool.Insert(new ParticleEmitter());
            }
        }

        /// <summary>
        /// Active particles are destroyed before both lists are emptied. Because the pool is also
        /// cleared, later fetches build new objects.
        /// </summary>
        public void ClearParticles()
        {
            for (int i = 0; i < particles.Count; i++)
            {
                particles[i].Destroy();
            }
            particlePool.Clear();
            particles.Clear();
        }

        /// <summary>
        /// Emitters are dropped here without being updated or destroyed.
        /// </summary>
        public void ClearEmmiters()
        {
            emitters.Clear();
            emitterPool.Clear();
        }

        /// <summary>
        /// Emitters are stepped before particles. Finished items are inserted into their pool and
        /// removed in place. i is stepped back so the item that slides into slot i is not skipped.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            for(int i = 0; i < emitters.Count; i++)
            {
                emitters[i].Update(gameTime);
                if (!emitters[i].Active)
                {
                    emitterPool.Insert(emitters[i]);
                    emitters.RemoveAt(i);
                    i--;
                }
            }
            for (int i = 0; i < particles.Count; i++)
            {
                particles[i].Update(gameTime);
                if (!particles[i].Active)
                {
                    // Destroy runs before the particle goes back to the pool, so it is torn down
                    // before a later Fetch reuses it.
                    particles[i].Destroy();
                    particlePool.Insert(particles[i]);
                    particles.RemoveAt(i);
                    i--;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            foreach (Particle particle in particles)
            {
                particle.Draw(spriteBatch);
            }
        }

        #region Variables
        private List<ParticleEmitter> emitters = new List<ParticleEmitter>();
        private List<Particle> particles = new List<Particle>();       
        private SmartPool<Particle> particlePool = new SmartPool<Particle>();
        private SmartPool<ParticleEmitter> emitterPool = new SmartPool<ParticleEmitter>();

        private PhysicsSimulator physicsSimulator;
        private ContentManager content;

        private ParticleEmitter emitter;
        #endregion
    }
}

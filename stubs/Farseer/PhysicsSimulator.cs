// Working replacement for the Farseer Physics 2 API that the game was written against; no registry
// serves that library. It carries only the members the game calls and hands the simulation on to
// Aether.Physics2D (a Box2D port). The game works in pixels and seconds; Aether in metres, so
// every length crosses the boundary through Units.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Springs;
using FarseerGames.FarseerPhysics.Mathematics;
using AetherWorld = nkast.Aether.Physics2D.Dynamics.World;
using AetherContact = nkast.Aether.Physics2D.Dynamics.Contacts.Contact;
using AetherManifold = nkast.Aether.Physics2D.Collision.Manifold;

namespace FarseerGames.FarseerPhysics
{
    /// <summary>
    /// Holds the world, steps it, runs the springs and calls the geoms' collision handlers for
    /// every step in which two geoms touch.
    /// </summary>
    public class PhysicsSimulator
    {
        #region Fields
        internal readonly AetherWorld World;
        internal readonly List<LinearSpring> Springs = new List<LinearSpring>();
        readonly List<Action> deferred = new List<Action>();
        readonly Dictionary<(Geom, Geom), bool> answered = new Dictionary<(Geom, Geom), bool>();
        nkast.Aether.Physics2D.Dynamics.Body ground;
        #endregion

        public PhysicsSimulator(Vector2 gravity)
        {
            World = new AetherWorld(Units.ToMeters(gravity));
            World.ContactManager.PreSolve = PreSolve;
        }

        #region Properties
        public int MaxContactsToDetect { get; set; }
        public int MaxContactsToResolve { get; set; }

        /// <summary> a static body at the origin, for joints fixed to the world </summary>
        internal nkast.Aether.Physics2D.Dynamics.Body Ground
        {
            get
            {
                if (ground == null)
                    ground = World.CreateBody(Vector2.Zero, 0, nkast.Aether.Physics2D.Dynamics.BodyType.Static);
                return ground;
            }
        }
        #endregion

        #region Methods
        /// <summary> steps the world by the given seconds </summary>
        public void Update(float seconds)
        {
            if (seconds <= 0)
                return;
            foreach (LinearSpring spring in Springs.ToArray())
                spring.Update();
            answered.Clear();
            World.Step(seconds);
            RunDeferred();
        }

        /// <summary> runs a change of the world now, or after the step when the world is locked </summary>
        internal void Change(Action change)
        {
            if (World.IsLocked || deferred.Count > 0)
                deferred.Add(change);
            else
                change();
        }

        void RunDeferred()
        {
            for (int i = 0; i < deferred.Count; i++)
                deferred[i]();
            deferred.Clear();
        }

        static bool CanCollide(Geom geom1, Geom geom2)
        {
            if (geom1 == null || geom2 == null || geom1.IsDisposed || geom2.IsDisposed)
                return false;
            if (!geom1.CollisionEnabled || !geom2.CollisionEnabled)
                return false;
            if (!geom1.Body.Enabled || !geom2.Body.Enabled)
                return false;
            return geom1.CollisionGroup == 0 || geom1.CollisionGroup != geom2.CollisionGroup;
        }

        /// <summary>
        /// Called by Aether for each touching contact before it is solved: asks both geoms'
        /// handlers once per pair and step, and cancels the push when one says no, or when either
        /// geom is a sensor or has its response off.
        /// </summary>
        void PreSolve(AetherContact contact, ref AetherManifold oldManifold)
        {
            Geom geom1 = (Geom)contact.FixtureA.Tag;
            Geom geom2 = (Geom)contact.FixtureB.Tag;
            if (!CanCollide(geom1, geom2))
            {
                contact.Enabled = false;
                return;
            }

            bool respond;
            if (!answered.TryGetValue((geom1, geom2), out respond) && !answered.TryGetValue((geom2, geom1), out respond))
            {
                ContactList contacts = ContactList.From(contact);
                respond = Ask(geom1.OnCollision, geom1, geom2, contacts);
                respond &= Ask(geom2.OnCollision, geom2, geom1, contacts);
                answered[(geom1, geom2)] = respond;
            }

            if (!respond || geom1.IsSensor || geom2.IsSensor || !geom1.CollisionResponseEnabled || !geom2.CollisionResponseEnabled)
                contact.Enabled = false;
        }

        static bool Ask(CollisionEventHandler handlers, Geom geom1, Geom geom2, ContactList contacts)
        {
            bool respond = true;
            if (handlers != null)
                foreach (CollisionEventHandler handler in handlers.GetInvocationList())
                    respond &= handler(geom1, geom2, contacts);
            return respond;
        }
        #endregion
    }
}

// Part of the Farseer Physics 2 replacement (see PhysicsSimulator.cs): the collision shape of a
// body, made of one or more convex Aether fixtures, with the game's collision handler.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Mathematics;
using nkast.Aether.Physics2D.Collision.Shapes;
using Fixture = nkast.Aether.Physics2D.Dynamics.Fixture;
using AetherContact = nkast.Aether.Physics2D.Dynamics.Contacts.Contact;

namespace FarseerGames.FarseerPhysics.Collisions
{
    /// <summary>
    /// Called for every step in which two geoms touch; false cancels the push for that step.
    /// </summary>
    public delegate bool CollisionEventHandler(Geom geometry1, Geom geometry2, ContactList contactList);

    public class Geom : IDisposable
    {
        #region Fields
        internal readonly Body Body;
        internal readonly List<Fixture> Fixtures = new List<Fixture>();
        float restitutionCoefficient;
        float frictionCoefficient = .2f;
        /// <summary> where the shapes were put on the body, in metres, so that a copy can be put elsewhere </summary>
        internal Vector2 Offset;
        internal float RotationOffset;

        public CollisionEventHandler OnCollision;
        #endregion

        /// <summary> attaches the shapes, given in body space and metres, to the body </summary>
        internal Geom(Body body, IEnumerable<Shape> shapes)
        {
            Body = body;
            foreach (Shape shape in shapes)
            {
                // Aether works out a shape's centroid, which its collision measures from, only for a
                // shape with density; the body's own mass is put back in Body.ApplyMass
                shape.Density = 1;
                Fixture fixture = new Fixture(shape);
                fixture.Tag = this;
                fixture.Friction = frictionCoefficient;
                Fixtures.Add(fixture);
            }
            body.Simulator.Change(() =>
            {
                Fixtures.ForEach(fixture => body.Inner.Add(fixture));
                body.ApplyMass();
            });
        }

        #region Properties
        public object Tag { get; set; }
        public bool IsDisposed { get; private set; }

        /// <summary> false: not even detected </summary>
        public bool CollisionEnabled { get; set; } = true;

        /// <summary> false: detected and reported, no push </summary>
        public bool CollisionResponseEnabled { get; set; } = true;

        public bool IsSensor { get; set; }

        /// <summary> geoms of the same non-zero group never collide </summary>
        public int CollisionGroup { get; set; }

        public float RestitutionCoefficient
        {
            get { return restitutionCoefficient; }
            set { restitutionCoefficient = value; Fixtures.ForEach(fixture => fixture.Restitution = value); }
        }

        public float FrictionCoefficient
        {
            get { return frictionCoefficient; }
            set { frictionCoefficient = value; Fixtures.ForEach(fixture => fixture.Friction = value); }
        }
        #endregion

        public void Dispose()
        {
            if (IsDisposed)
                return;
            IsDisposed = true;
            Body.Simulator.Change(() =>
            {
                if (!Body.IsDisposed)
                {
                    Fixtures.ForEach(fixture => Body.Inner.Remove(fixture));
                    Body.ApplyMass();
                }
            });
        }
    }

    /// <summary> one point where two geoms touch </summary>
    public class Contact
    {
        /// <summary> distance between the shapes at this point in pixels; negative when they overlap </summary>
        public float Separation { get; internal set; }
    }

    /// <summary> the points where two geoms touch in one step </summary>
    public class ContactList : List<Contact>
    {
        /// <summary> reads the points of an Aether contact, with the separations Box2D measures </summary>
        internal static ContactList From(AetherContact contact)
        {
            ContactList contacts = new ContactList();
            nkast.Aether.Physics2D.Collision.Manifold manifold = contact.Manifold;
            Fixture fixtureA = contact.FixtureA, fixtureB = contact.FixtureB;
            float radii = fixtureA.Shape.Radius + fixtureB.Shape.Radius;
            for (int i = 0; i < manifold.PointCount; i++)
            {
                float separation;
                switch (manifold.Type)
                {
                    case nkast.Aether.Physics2D.Collision.ManifoldType.Circles:
                        separation = Vector2.Distance(fixtureA.Body.GetWorldPoint(manifold.LocalPoint),
                            fixtureB.Body.GetWorldPoint(manifold.Points[i].LocalPoint)) - radii;
                        break;
                    case nkast.Aether.Physics2D.Collision.ManifoldType.FaceA:
                        separation = Vector2.Dot(fixtureB.Body.GetWorldPoint(manifold.Points[i].LocalPoint) - fixtureA.Body.GetWorldPoint(manifold.LocalPoint),
                            fixtureA.Body.GetWorldVector(manifold.LocalNormal)) - radii;
                        break;
                    default:
                        separation = Vector2.Dot(fixtureA.Body.GetWorldPoint(manifold.Points[i].LocalPoint) - fixtureB.Body.GetWorldPoint(manifold.LocalPoint),
                            fixtureB.Body.GetWorldVector(manifold.LocalNormal)) - radii;
                        break;
                }
                contacts.Add(new Contact { Separation = Units.ToPixels(separation) });
            }
            return contacts;
        }
    }
}

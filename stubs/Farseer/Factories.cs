// Part of the Farseer Physics 2 replacement (see PhysicsSimulator.cs): the factories the game
// makes bodies, geoms, joints and springs with. Sizes and positions are in pixels.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Dynamics.Springs;
using FarseerGames.FarseerPhysics.Mathematics;
using nkast.Aether.Physics2D.Collision.Shapes;

namespace FarseerGames.FarseerPhysics.Factories
{
    public class BodyFactory
    {
        static readonly BodyFactory instance = new BodyFactory();
        public static BodyFactory Instance { get { return instance; } }

        public Body CreateBody(PhysicsSimulator physicsSimulator, float mass, float momentOfInertia)
        {
            return new Body(physicsSimulator, mass, momentOfInertia);
        }

        public Body CreateCircleBody(PhysicsSimulator physicsSimulator, float radius, float mass)
        {
            return new Body(physicsSimulator, mass, mass * radius * radius / 2);
        }

        public Body CreateRectangleBody(PhysicsSimulator physicsSimulator, float width, float height, float mass)
        {
            return new Body(physicsSimulator, mass, mass * (width * width + height * height) / 12);
        }

        public Body CreatePolygonBody(PhysicsSimulator physicsSimulator, Vertices vertices, float mass)
        {
            return new Body(physicsSimulator, mass, mass * vertices.GetMomentOfInertia());
        }
    }

    public class GeomFactory
    {
        static readonly GeomFactory instance = new GeomFactory();
        public static GeomFactory Instance { get { return instance; } }

        public Geom CreateCircleGeom(PhysicsSimulator physicsSimulator, Body body, float radius, int numberOfEdges)
        {
            // numberOfEdges is ignored: this stub makes a true Aether circle, where Farseer 2
            // builds a polygon with that many edges, so round geoms here have no corners.
            return new Geom(body, new Shape[] { new CircleShape(Units.ToMeters(radius), 0) });
        }

        public Geom CreateRectangleGeom(PhysicsSimulator physicsSimulator, Body body, float width, float height, Vector2 offset, float rotationOffset)
        {
            Geom geom = new Geom(body, new Shape[] { new PolygonShape(nkast.Aether.Physics2D.Common.PolygonTools.CreateRectangle(
                Units.ToMeters(width / 2), Units.ToMeters(height / 2), Units.ToMeters(offset), rotationOffset), 0) });
            geom.Offset = Units.ToMeters(offset);
            geom.RotationOffset = rotationOffset;
            return geom;
        }

        /// <summary> the polygon, centred on its centroid, as the body's shape </summary>
        public Geom CreatePolygonGeom(PhysicsSimulator physicsSimulator, Body body, Vertices vertices, float collisionGridSize)
        {
            // collisionGridSize is ignored: this stub hands Aether convex pieces to collide, where
            // Farseer 2 samples the polygon into a distance grid of that cell size.
            return new Geom(body, vertices.ToShapes(Vector2.Zero, 0));
        }

        /// <summary> a copy of another geom's shape on a body, moved by an offset and rotation </summary>
        public Geom CreateGeom(PhysicsSimulator physicsSimulator, Body body, Geom geometry, Vector2 offset, float rotationOffset)
        {
            List<Shape> shapes = new List<Shape>();
            foreach (nkast.Aether.Physics2D.Dynamics.Fixture fixture in geometry.Fixtures)
            {
                PolygonShape polygon = fixture.Shape as PolygonShape;
                if (polygon == null)
                {
                    CircleShape circle = (CircleShape)fixture.Shape.Clone();
                    circle.Position = Units.ToMeters(offset);
                    shapes.Add(circle);
                    continue;
                }
                nkast.Aether.Physics2D.Common.Vertices moved = new nkast.Aether.Physics2D.Common.Vertices(polygon.Vertices);
                moved.Translate(-geometry.Offset);
                moved.Rotate(rotationOffset - geometry.RotationOffset);
                moved.Translate(Units.ToMeters(offset));
                shapes.Add(new PolygonShape(moved, 0));
            }
            Geom copy = new Geom(body, shapes);
            copy.Offset = Units.ToMeters(offset);
            copy.RotationOffset = rotationOffset;
            copy.RestitutionCoefficient = geometry.RestitutionCoefficient;
            copy.FrictionCoefficient = geometry.FrictionCoefficient;
            return copy;
        }
    }

    public class JointFactory
    {
        static readonly JointFactory instance = new JointFactory();
        public static JointFactory Instance { get { return instance; } }

        /// <summary> pins two bodies together at a point given in world pixels </summary>
        public RevoluteJoint CreateRevoluteJoint(PhysicsSimulator physicsSimulator, Body body1, Body body2, Vector2 initialAnchorPosition)
        {
            return new RevoluteJoint(physicsSimulator, body1.Inner, body2.Inner, initialAnchorPosition);
        }

        /// <summary> pins a body to the world at a point given in world pixels </summary>
        public FixedRevoluteJoint CreateFixedRevoluteJoint(PhysicsSimulator physicsSimulator, Body body, Vector2 anchor)
        {
            return new FixedRevoluteJoint(physicsSimulator, body.Inner, anchor);
        }
    }

    public class SpringFactory
    {
        static readonly SpringFactory instance = new SpringFactory();
        public static SpringFactory Instance { get { return instance; } }

        /// <summary> a spring between two points given in the bodies' own space; its rest length is their present distance </summary>
        public LinearSpring CreateLinearSpring(PhysicsSimulator physicsSimulator, Body body1, Vector2 attachPoint1, Body body2, Vector2 attachPoint2, float springConstant, float dampingConstant)
        {
            LinearSpring spring = new LinearSpring(body1, attachPoint1, body2, attachPoint2, springConstant, dampingConstant);
            physicsSimulator.Springs.Add(spring);
            return spring;
        }
    }
}

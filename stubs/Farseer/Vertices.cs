// Part of the Farseer Physics 2 replacement (see PhysicsSimulator.cs): a polygon in pixels,
// traced from a texture's alpha by Aether's texture tools and split into the convex pieces of at
// most eight vertices that Aether's polygons need.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Mathematics;
using nkast.Aether.Physics2D.Collision.Shapes;
using nkast.Aether.Physics2D.Common.Decomposition;
using nkast.Aether.Physics2D.Common.PolygonManipulation;
using AetherVertices = nkast.Aether.Physics2D.Common.Vertices;

namespace FarseerGames.FarseerPhysics.Collisions
{
    public class Vertices : List<Vector2>
    {
        public Vertices()
        {
        }

        public Vertices(IEnumerable<Vector2> vertices) : base(vertices)
        {
        }

        /// <summary> the outline of the opaque pixels of a texture, in texture pixels </summary>
        public static Vertices CreatePolygon(uint[] data, int width, int height)
        {
            AetherVertices outline = nkast.Aether.Physics2D.Common.PolygonTools.CreatePolygon(data, width);
            return new Vertices(SimplifyTools.DouglasPeuckerSimplify(outline, 1f));
        }

        /// <summary> the centre of the polygon's area </summary>
        public Vector2 GetCentroid()
        {
            return new AetherVertices(this).GetCentroid();
        }

        /// <summary> moment of inertia about the centroid, per unit of mass, in pixels squared </summary>
        internal float GetMomentOfInertia()
        {
            Vector2 centroid = GetCentroid();
            float numerator = 0, denominator = 0;
            for (int i = 0; i < Count; i++)
            {
                Vector2 a = this[i] - centroid, b = this[(i + 1) % Count] - centroid;
                float cross = Math.Abs(a.X * b.Y - a.Y * b.X);
                numerator += cross * (Vector2.Dot(a, a) + Vector2.Dot(a, b) + Vector2.Dot(b, b));
                denominator += cross;
            }
            return denominator > 0 ? numerator / (6 * denominator) : 0;
        }

        /// <summary> convex Aether shapes in metres, centred on the centroid and then moved by offset and rotation </summary>
        internal List<Shape> ToShapes(Vector2 offset, float rotation)
        {
            AetherVertices polygon = new AetherVertices(this);
            polygon.Translate(-GetCentroid());
            polygon.Rotate(rotation);
            polygon.Translate(offset);
            polygon.Scale(new Vector2(1 / Units.PixelsPerMeter));
            polygon.ForceCounterClockWise();

            List<Shape> shapes = new List<Shape>();
            List<AetherVertices> pieces = polygon.IsConvex() && polygon.Count <= nkast.Aether.Physics2D.Settings.MaxPolygonVertices
                ? new List<AetherVertices> { polygon }
                : Triangulate.ConvexPartition(polygon, TriangulationAlgorithm.Bayazit, true, 0.001f, false);
            foreach (AetherVertices piece in pieces)
                if (piece.Count >= 3 && piece.GetArea() > 1e-6f)
                    shapes.Add(new PolygonShape(piece, 0));
            return shapes;
        }
    }
}

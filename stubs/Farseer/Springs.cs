// Part of the Farseer Physics 2 replacement (see PhysicsSimulator.cs): springs, which Aether has
// no joint for. Each step before the world moves, a linear spring pushes its two bodies apart or
// together in proportion to how far it is stretched, with damping along its axis; stretched past
// its breakpoint it turns itself off and raises Broke.
using System;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerPhysics.Dynamics.Springs
{
    public abstract class Spring
    {
        public float SpringConstant { get; set; }
        public float DampingConstant { get; set; }
        public bool Enabled { get; set; } = true;

        /// <summary> the stretch, in pixels, past which the spring breaks </summary>
        public float Breakpoint { get; set; } = float.MaxValue;

        public event EventHandler<EventArgs> Broke;

        protected void Break()
        {
            Enabled = false;
            if (Broke != null)
                Broke(this, EventArgs.Empty);
        }
    }

    public class LinearSpring : Spring
    {
        Vector2 attachPoint1;
        Vector2 attachPoint2;

        internal LinearSpring(Body body1, Vector2 attachPoint1, Body body2, Vector2 attachPoint2, float springConstant, float dampingConstant)
        {
            Body1 = body1;
            Body2 = body2;
            this.attachPoint1 = attachPoint1;
            this.attachPoint2 = attachPoint2;
            SpringConstant = springConstant;
            DampingConstant = dampingConstant;
            RestLength = Vector2.Distance(WorldPoint(body1, attachPoint1), WorldPoint(body2, attachPoint2));
        }

        public Body Body1 { get; set; }
        public Body Body2 { get; set; }
        public float RestLength { get; set; }

        static Vector2 WorldPoint(Body body, Vector2 attachPoint)
        {
            return Units.ToPixels(body.Inner.GetWorldPoint(Units.ToMeters(attachPoint)));
        }

        /// <summary> applies this step's spring and damping forces </summary>
        internal void Update()
        {
            if (!Enabled || Body1 == null || Body2 == null || Body1 == Body2 || !Body1.Enabled || !Body2.Enabled)
                return;
            Vector2 point1 = WorldPoint(Body1, attachPoint1), point2 = WorldPoint(Body2, attachPoint2);
            Vector2 difference = point2 - point1;
            float length = difference.Length();
            float stretch = length - RestLength;
            if (Math.Abs(stretch) > Breakpoint)
            {
                Break();
                return;
            }
            if (length == 0)
                return;
            Vector2 direction = difference / length;
            Vector2 relativeVelocity = Units.ToPixels(Body2.Inner.GetLinearVelocityFromWorldPoint(Units.ToMeters(point2))
                - Body1.Inner.GetLinearVelocityFromWorldPoint(Units.ToMeters(point1)));
            Vector2 force = direction * (SpringConstant * stretch + DampingConstant * Vector2.Dot(relativeVelocity, direction));
            Body1.Inner.ApplyForce(Units.ToMeters(force), Units.ToMeters(point1));
            Body2.Inner.ApplyForce(Units.ToMeters(-force), Units.ToMeters(point2));
        }
    }
}

// Part of the Farseer Physics 2 replacement (see PhysicsSimulator.cs): revolute joints, handed on
// to Aether's RevoluteJoint. Anchors are in world pixels.
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Mathematics;
using AetherBody = nkast.Aether.Physics2D.Dynamics.Body;
using AetherRevoluteJoint = nkast.Aether.Physics2D.Dynamics.Joints.RevoluteJoint;

namespace FarseerGames.FarseerPhysics.Dynamics.Joints
{
    /// <summary> lets two bodies turn about one shared point </summary>
    public class RevoluteJoint
    {
        internal RevoluteJoint(PhysicsSimulator physicsSimulator, AetherBody body1, AetherBody body2, Vector2 anchor)
        {
            physicsSimulator.World.Add(new AetherRevoluteJoint(body1, body2, Units.ToMeters(anchor), true));
        }
    }

    /// <summary> lets a body turn about a point fixed in the world </summary>
    public class FixedRevoluteJoint : RevoluteJoint
    {
        internal FixedRevoluteJoint(PhysicsSimulator physicsSimulator, AetherBody body, Vector2 anchor)
            : base(physicsSimulator, physicsSimulator.Ground, body, anchor)
        {
        }
    }
}

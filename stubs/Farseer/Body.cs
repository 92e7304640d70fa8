// Part of the Farseer Physics 2 replacement (see PhysicsSimulator.cs): a rigid body in pixels,
// handed on to an Aether body in metres. The body keeps the mass and inertia it was made with;
// its geoms add shape, not mass.
using System;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Mathematics;
using AetherBody = nkast.Aether.Physics2D.Dynamics.Body;
using nkast.Aether.Physics2D.Dynamics;

namespace FarseerGames.FarseerPhysics.Dynamics
{
    public class Body : IDisposable
    {
        #region Fields
        internal readonly PhysicsSimulator Simulator;
        internal readonly AetherBody Inner;
        float mass;
        float inertia;
        float linearDragCoefficient = .001f;
        float rotationalDragCoefficient = .001f;
        bool enabled = true;
        /// <summary> a move asked for while Aether could not take it, made after the step </summary>
        (Vector2 position, float rotation)? pendingTransform;
        #endregion

        internal Body(PhysicsSimulator simulator, float mass, float inertia)
        {
            Simulator = simulator;
            Inner = new AetherBody();
            Inner.BodyType = BodyType.Dynamic;
            Inner.SleepingAllowed = false;
            simulator.Change(() => { if (!IsDisposed) simulator.World.Add(Inner); });
            Inner.Tag = this;
            this.mass = mass;
            this.inertia = inertia;
            ApplyMass();
        }

        #region Properties
        public object Tag { get; set; }
        public bool IsDisposed { get; private set; }

        public Vector2 Position
        {
            get { return pendingTransform?.position ?? Units.ToPixels(Inner.Position); }
            set { SetTransform(value, Rotation); }
        }

        public float Rotation
        {
            get { return pendingTransform?.rotation ?? Inner.Rotation; }
            set { SetTransform(Position, value); }
        }

        public Vector2 LinearVelocity
        {
            get { return Units.ToPixels(Inner.LinearVelocity); }
            set { Inner.LinearVelocity = Units.ToMeters(value); }
        }

        public float AngularVelocity
        {
            get { return Inner.AngularVelocity; }
            set { Inner.AngularVelocity = value; }
        }

        /// <summary> drag force per unit of speed </summary>
        public float LinearDragCoefficient
        {
            get { return linearDragCoefficient; }
            set { linearDragCoefficient = value; ApplyMass(); }
        }

        /// <summary> drag torque per unit of angular speed </summary>
        public float RotationalDragCoefficient
        {
            get { return rotationalDragCoefficient; }
            set { rotationalDragCoefficient = value; ApplyMass(); }
        }

        public float Mass
        {
            get { return mass; }
            set { inertia *= value / mass; mass = value; ApplyMass(); }
        }

        public bool IsStatic
        {
            get { return Inner.BodyType == BodyType.Static; }
            set { Simulator.Change(() => { Inner.BodyType = value ? BodyType.Static : BodyType.Dynamic; ApplyMass(); }); }
        }

        /// <summary> false takes the body and its geoms out of the simulation </summary>
        public bool Enabled
        {
            get { return enabled && !IsDisposed; }
            set
            {
                enabled = value;
                Simulator.Change(() => { if (!IsDisposed) Inner.Enabled = enabled; });
            }
        }

        public bool IgnoreGravity
        {
            get { return Inner.IgnoreGravity; }
            set { Inner.IgnoreGravity = value; }
        }
        #endregion

        #region Methods
        /// <summary> applies a force, in pixel units, at the centre of mass for the next step </summary>
        public void ApplyForce(Vector2 force)
        {
            Inner.ApplyForce(Units.ToMeters(force));
        }

        public void ApplyAngularImpulse(float impulse)
        {
            Inner.ApplyAngularImpulse(Units.ToMeters(Units.ToMeters(impulse)));
        }

        /// <summary> stops the body and clears the forces on it </summary>
        public void ResetDynamics()
        {
            Inner.ResetDynamics();
            Inner.LinearVelocity = Vector2.Zero;
            Inner.AngularVelocity = 0;
        }

        public void Dispose()
        {
            if (IsDisposed)
                return;
            IsDisposed = true;
            Simulator.Springs.RemoveAll(spring => spring.Body1 == this || spring.Body2 == this);
            Simulator.Change(() => { if (Inner.World != null) Simulator.World.Remove(Inner); });
        }

        /// <summary> moves the body now, or after the step when the world is locked </summary>
        void SetTransform(Vector2 position, float rotation)
        {
            bool queued = pendingTransform != null;
            pendingTransform = (position, rotation);
            if (!queued)
                Simulator.Change(() =>
                {
                    Vector2 meters = Units.ToMeters(pendingTransform.Value.position);
                    float angle = pendingTransform.Value.rotation;
                    pendingTransform = null;
                    Inner.SetTransformIgnoreContacts(ref meters, angle);
                });
        }

        /// <summary>
        /// gives Aether the mass, inertia and drag in its units, about the body's position, as Farseer
        /// bodies turn; Aether has moved the centre to its shapes' centroid when it last recomputed mass
        /// </summary>
        internal void ApplyMass()
        {
            if (IsStatic)
                return;
            Inner.LocalCenter = Vector2.Zero;
            Inner.Mass = mass;
            Inner.Inertia = Units.ToMeters(Units.ToMeters(inertia));
            Inner.LinearDamping = mass > 0 ? linearDragCoefficient / mass : 0;
            Inner.AngularDamping = inertia > 0 ? rotationalDragCoefficient / inertia : 0;
        }
        #endregion
    }
}

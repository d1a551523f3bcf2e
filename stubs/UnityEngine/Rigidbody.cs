// Stand-in for the engine's Rigidbody: a body of mass 1, half a unit high, that falls onto the floor at
// y 0, slows to a stop there, turns to the nearest face-aligned rotation and sleeps.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        const float gravity = 9.81f, halfHeight = 0.5f, friction = 3f;
        Vector3 velocity, angularVelocity;
        bool kinematic, sleeping;
        HashSet<BoxCollider> triggersInside;

        // A kinematic body moves only with its transform and counts as asleep.
        public bool isKinematic
        {
            get => kinematic;
            set
            {
                kinematic = value;
                if (value) velocity = angularVelocity = Vector3.zero;
            }
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (kinematic) return;
            velocity += force;
            sleeping = false;
        }

        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (kinematic) return;
            angularVelocity += torque;
            sleeping = false;
        }

        public void Sleep()
        {
            sleeping = true;
            velocity = angularVelocity = Vector3.zero;
        }

        public bool IsSleeping() => kinematic || sleeping;

        internal void Step()
        {
            if (!IsSleeping()) Move(Time.deltaTime);
            // Each trigger box that the body's position entered or left this frame tells the body.
            triggersInside ??= new HashSet<BoxCollider>();
            foreach (BoxCollider box in Host.Active<BoxCollider>())
            {
                bool inside = box.isTrigger && box.Contains(transform.position);
                if (inside == triggersInside.Contains(box)) continue;
                if (inside) triggersInside.Add(box);
                else triggersInside.Remove(box);
                gameObject.SendMessage(inside ? "OnTriggerEnter" : "OnTriggerExit", box);
            }
        }

        void Move(float dt)
        {
            velocity += Vector3.down * (gravity * dt);
            transform.position += velocity * dt;
            float degrees = angularVelocity.magnitude * dt * 180f / MathF.PI;
            transform.rotation = Quaternion.AngleAxis(degrees, angularVelocity) * transform.rotation;
            Vector3 p = transform.position;
            if (p.y > halfHeight) return;

            // On the floor: a fall strikes it, a fast one bounces a little, and friction slows the rest.
            if (velocity.y < -1f) gameObject.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = velocity });
            transform.position = new Vector3(p.x, halfHeight, p.z);
            float keep = MathF.Max(0f, 1f - friction * dt);
            velocity = new Vector3(velocity.x * keep, velocity.y < -2f ? -0.3f * velocity.y : 0f, velocity.z * keep);
            angularVelocity *= keep;
            if (velocity.magnitude < 0.1f && angularVelocity.magnitude < 0.1f)
            {
                transform.rotation = NearestAligned(transform.rotation);
                Sleep();
            }
        }

        // The nearest rotation by multiples of 90 degrees about each axis.
        static Quaternion NearestAligned(Quaternion rotation)
        {
            Quaternion best = rotation;
            float bestAngle = float.MaxValue;
            for (int i = 0; i < 64; i++)
            {
                Quaternion q = Quaternion.Euler(i % 4 * 90f, i / 4 % 4 * 90f, i / 16 * 90f);
                float angle = Quaternion.Angle(q, rotation);
                if (angle < bestAngle)
                {
                    best = q;
                    bestAngle = angle;
                }
            }
            return best;
        }
    }
}

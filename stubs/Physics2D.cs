// Plain stand-in for the Unity engine's 2D physics, not the engine: axis-aligned box colliders,
// overlap queries, bodies moved by their velocity and forces with drag, and trigger-enter messages.
// No gravity and no collisions: bodies pass through each other and fall nowhere.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal Vector2 center => (Vector2)transform.position + offset;
        internal virtual Vector2 half => Vector2.zero;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 half => size / 2;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>
        /// gravityScale is stored but Step never reads it, unlike Unity, where it scales the
        /// gravity applied to the body.
        /// </summary>
        public float mass = 1, drag, gravityScale = 1;
        Vector2 force;

        public void AddForce(Vector2 force) => this.force += force;

        internal void Step(float dt)
        {
            velocity = (velocity + force / mass * dt) / (1 + dt * drag);
            force = Vector2.zero;
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// The angle argument is ignored, so the query box is always axis-aligned, unlike Unity,
        /// which rotates the box by that angle.
        /// </summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask) =>
            Query(layerMask, c => Overlap(c, point, size / 2));

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) => Query(layerMask, c =>
        {
            float dx = Math.Max(Math.Abs(c.center.x - point.x) - c.half.x, 0), dy = Math.Max(Math.Abs(c.center.y - point.y) - c.half.y, 0);
            return dx * dx + dy * dy < radius * radius;
        });

        static bool Overlap(Collider2D c, Vector2 center, Vector2 half) =>
            Math.Abs(c.center.x - center.x) < c.half.x + half.x && Math.Abs(c.center.y - center.y) < c.half.y + half.y;

        static Collider2D[] Query(int layerMask, Func<Collider2D, bool> hit) =>
            Colliders().Where(c => (layerMask >> c.gameObject.layer & 1) != 0 && hit(c)).ToArray();

        static Collider2D[] Colliders() => Engine.Active<Collider2D>().Where(c => c.enabled).ToArray();

        /// <summary>Moves the active bodies, then tells both sides when a body's collider first overlaps a trigger.</summary>
        internal static void Step()
        {
            foreach (var body in Engine.Active<Rigidbody2D>().ToArray())
                body.Step(Time.deltaTime);
            var all = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var body in all.Where(c => c.GetComponent<Rigidbody2D>() != null))
                foreach (var trigger in all.Where(t => t.isTrigger && t.gameObject != body.gameObject && Overlap(body, t.center, t.half)))
                {
                    now.Add((body, trigger));
                    if (touching.Contains((body, trigger))) continue;
                    foreach (var c in body.gameObject.GetComponents<Component>()) Engine.Send(c, "OnTriggerEnter2D", trigger);
                    foreach (var c in trigger.gameObject.GetComponents<Component>()) Engine.Send(c, "OnTriggerEnter2D", body);
                }
            touching = now;
        }
    }
}

// Stand-in for the Unity engine's 2D physics: bodies, circle colliders, triggers and their messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float drag;
        public PhysicsMaterial2D sharedMaterial;
        internal Vector2 force;
        internal Vector3 previous;

        public void AddForce(Vector2 f) { force += f; }
    }

    public class PhysicsMaterial2D : Object
    {
        public float bounciness;
    }

    // A circle of the given radius around its object, solid or a trigger.
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
    }

    public static class Physics2D
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            foreach (var pair in new[] { (layer1, layer2), (layer2, layer1) })
                if (ignore) ignored.Add(pair); else ignored.Remove(pair);
        }

        static bool Overlap(Vector3 a, Vector3 b, float distance) => ((Vector2)(a - b)).magnitude < distance;

        // Forces and drag change the velocity, the velocity moves the body; then the contacts that
        // begin raise OnCollisionEnter2D or OnTriggerEnter2D on both objects, and the triggers
        // that part OnTriggerExit2D.
        internal static void Step(float dt)
        {
            List<Collider2D> colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.previous = body.transform.position;
                // No gravity is added here, unlike Unity, where a Rigidbody2D falls under gravity
                // unless its gravityScale is zero.
                body.velocity = (body.velocity + body.force * (dt / body.mass)) * (1 / (1 + dt * body.drag));
                body.force = new Vector2(0, 0);
                body.transform.position += (Vector3)(body.velocity * dt);
            }
            var touching = new List<(Collider2D a, Collider2D b, Vector2 relative)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = a.GetComponent<Rigidbody2D>(), bodyB = b.GetComponent<Rigidbody2D>();
                    if (bodyA == null && bodyB == null || ignored.Contains((a.gameObject.layer, b.gameObject.layer)))
                        continue;
                    if (Overlap(a.transform.position, b.transform.position, a.radius + b.radius))
                        touching.Add((a, b, (bodyA == null ? new Vector2(0, 0) : bodyA.velocity) - (bodyB == null ? new Vector2(0, 0) : bodyB.velocity)));
                }
            var now = new HashSet<(Collider2D, Collider2D)>();
            var stopped = new HashSet<Rigidbody2D>();
            foreach (var (a, b, relative) in touching)
            {
                if (a.destroyed || b.destroyed)
                    continue;
                Rigidbody2D body = a.GetComponent<Rigidbody2D>() ?? b.GetComponent<Rigidbody2D>();
                Collider2D wall = body == b.GetComponent<Rigidbody2D>() ? a : b;
                bool trigger = a.isTrigger || b.isTrigger, began = !contacts.Contains((a, b));
                // A body that runs into a solid collider without a body is put back, and stopped or
                // bounced.
                if (!trigger && wall.GetComponent<Rigidbody2D>() == null && began && !Overlap(body.previous, wall.transform.position, a.radius + b.radius))
                {
                    // Only a body meeting a solid collider that has no body is pushed back; two
                    // bodies, or a body that was already inside, pass through each other, while
                    // Unity separates them.
                    if (stopped.Add(body))
                    {
                        body.transform.position = body.previous;
                        Vector2 normal = ((Vector2)(body.previous - wall.transform.position)).normalized;
                        float bounce = body.sharedMaterial == null ? 0 : body.sharedMaterial.bounciness;
                        float along = body.velocity.x * normal.x + body.velocity.y * normal.y;
                        body.velocity = bounce > 0 ? (body.velocity - normal * (2 * along)) * bounce : new Vector2(0, 0);
                    }
                }
                else
                    now.Add((a, b));
                if (began)
                    Enter(a, b, trigger, relative);
            }
            // Only triggers get an exit message, and no Stay message is ever sent; Unity also
            // raises OnCollisionExit2D and the Stay messages.
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)))
            {
                if (!a.destroyed && !b.destroyed)
                {
                    Engine.Send(a.gameObject, "OnTriggerExit2D", b);
                    Engine.Send(b.gameObject, "OnTriggerExit2D", a);
                }
            }
            contacts = now;
        }

        static void Enter(Collider2D a, Collider2D b, bool trigger, Vector2 relative)
        {
            if (trigger)
            {
                Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
                return;
            }
            Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, relativeVelocity = relative });
            Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject, relativeVelocity = relative });
        }
    }
}

// Plain stand-in for Unity's 2D physics (UnityEngine): bodies fall and move, boxes push them out and send contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 linearVelocity;
    }

    // A box of this size, centred on its transform
    public class Collider2D : Component
    {
        /// <summary>
        /// The size ignores the transform's scale here, while Unity scales a box collider by it.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider.transform;
    }

    internal static class Physics2D
    {
        private const float gravity = -9.81f;
        private const float contactDistance = 0.01f;  // boxes this close still touch
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// One step runs per frame using deltaTime here, while Unity steps physics at
        /// fixedDeltaTime, zero or more times per frame.
        /// </summary>
        internal static void Step()
        {
            List<Collider2D> boxes = Engine.objects.SelectMany(obj => obj.components.OfType<Collider2D>()).ToList();
            foreach (Rigidbody2D body in Engine.objects.Select(obj => obj.GetComponent<Rigidbody2D>()).Where(body => body != null))
            {
                body.linearVelocity.y += gravity * Time.deltaTime;
                body.transform.position += new Vector3(body.linearVelocity.x, body.linearVelocity.y, 0) * Time.deltaTime;
                Collider2D box = body.GetComponent<Collider2D>();
                foreach (Collider2D other in boxes.Where(other => box != null && !box.isTrigger && !other.isTrigger && Root(other) != Root(box)))
                {
                    PushOut(body, box, other);
                }
            }

            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Vector2 overlap = Overlap(boxes[i], boxes[j]);
                    // Any two boxes touch here, even with no Rigidbody2D on either, while Unity
                    // needs one for contact messages.
                    if (overlap.x > -contactDistance && overlap.y > -contactDistance && Root(boxes[i]) != Root(boxes[j]))
                    {
                        touching.Add((boxes[i], boxes[j]));
                    }
                }
            }
            // Only Enter2D and Exit2D are sent here, while Unity also sends Stay2D each step while
            // two boxes keep touching.
            foreach (var (a, b) in touching.Except(contacts))
            {
                Send(a, b, "Enter2D");
            }
            foreach (var (a, b) in contacts.Except(touching))
            {
                Send(a, b, "Exit2D");
            }
            contacts = touching;
        }

        // Moves the body out of the other box along the shorter way, and stops its velocity into it
        private static void PushOut(Rigidbody2D body, Collider2D box, Collider2D other)
        {
            Vector2 overlap = Overlap(box, other);
            if (overlap.x <= 0 || overlap.y <= 0)
            {
                return;
            }
            Vector3 position = body.transform.position;
            if (overlap.x < overlap.y)
            {
                float side = MathF.Sign(box.transform.position.x - other.transform.position.x);
                body.transform.position = new Vector3(position.x + side * overlap.x, position.y, position.z);
                body.linearVelocity.x = body.linearVelocity.x * side < 0 ? 0 : body.linearVelocity.x;
            }
            else
            {
                float side = MathF.Sign(box.transform.position.y - other.transform.position.y);
                body.transform.position = new Vector3(position.x, position.y + side * overlap.y, position.z);
                body.linearVelocity.y = body.linearVelocity.y * side < 0 ? 0 : body.linearVelocity.y;
            }
        }

        // How far two boxes overlap on each axis (negative: the gap between them)
        private static Vector2 Overlap(Collider2D a, Collider2D b) => new Vector2(
            (a.size.x + b.size.x) / 2 - MathF.Abs(a.transform.position.x - b.transform.position.x),
            (a.size.y + b.size.y) / 2 - MathF.Abs(a.transform.position.y - b.transform.position.y));

        // Boxes of one hierarchy never touch
        private static Transform Root(Collider2D box)
        {
            Transform root = box.transform;
            while (root.parent != null)
            {
                root = root.parent;
            }
            return root;
        }

        // Tells both sides' scripts: OnTrigger... when either box is a trigger, else OnCollision...
        private static void Send(Collider2D a, Collider2D b, string contact)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                self.gameObject.Send((trigger ? "OnTrigger" : "OnCollision") + contact, trigger ? other : new Collision2D { collider = other });
            }
        }
    }
}

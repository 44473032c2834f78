// Plain stand-in for Unity's 2D physics (UnityEngine): bodies move by their velocity.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 linearVelocity;
    }

    // A box of this size, centred on its transform
    public class Collider2D : Component
    {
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
        // Moves every body by its velocity
        internal static void Step()
        {
            foreach (GameObject obj in Engine.objects)
            {
                Rigidbody2D body = obj.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    obj.transform.position += new Vector3(body.linearVelocity.x, body.linearVelocity.y, 0) * Time.deltaTime;
                }
            }
        }
    }
}

// Stand-in for Unity's engine API (not Unity itself): colliders as boxes, a CharacterController
// that stands on boxes of the "Ground" layer, a downward Raycast, and trigger messages for boxes
// that overlap a CharacterController. No real physics.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public struct LayerMask
    {
        /// <summary>The project's layer names by number (a project setting the host fills).</summary>
        public static readonly string[] layers = new string[32];
        public static int NameToLayer(string layerName) => System.Array.IndexOf(layers, layerName);
        public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(i => i >= 0).Aggregate(0, (m, i) => m | 1 << i);
    }

    public class Collider : Component
    {
        [SerializeField] bool enabledValue = true;
        public bool isTrigger;
        public bool enabled { get => enabledValue; set => enabledValue = value; }
        internal bool Live => enabledValue && !destroyed && gameObject.activeInHierarchy;

        /// <summary>World bounds: the object's unit box unless a collider says otherwise.</summary>
        internal virtual (Vector3 min, Vector3 max) Bounds()
        {
            Vector3 half = Abs(transform.lossyScale) * 0.5f;
            return (transform.position - half, transform.position + half);
        }

        internal static Vector3 Abs(Vector3 v) => new Vector3(System.Math.Abs(v.x), System.Math.Abs(v.y), System.Math.Abs(v.z));

        internal static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override (Vector3 min, Vector3 max) Bounds()
        {
            Vector3 c = transform.position + Vector3.Scale(transform.lossyScale, center);
            Vector3 half = Abs(Vector3.Scale(transform.lossyScale, size)) * 0.5f;
            return (c - half, c + half);
        }
    }

    /// <summary>
    /// Adds no shape of its own, so it uses the object's unit box scaled by lossyScale rather than
    /// a mesh as Unity's does.
    /// </summary>
    public class MeshCollider : Collider { }

    public class CharacterController : Collider
    {
        public Vector3 center = new Vector3(0, 1, 0);
        public float height = 2f;
        public float radius = 0.5f;
        public bool isGrounded { get; private set; }
        internal readonly HashSet<Collider> touching = new HashSet<Collider>();

        internal override (Vector3 min, Vector3 max) Bounds()
        {
            Vector3 c = transform.position + center;
            Vector3 half = new Vector3(radius, height / 2, radius);
            return (c - half, c + half);
        }

        /// <summary>Moves freely sideways; going down, it stops on the top of a Ground box below and is grounded.</summary>
        public void Move(Vector3 motion)
        {
            Vector3 pos = transform.position;
            float bottom = pos.y + center.y - height / 2;
            pos.x += motion.x;
            pos.z += motion.z;
            float newBottom = bottom + motion.y;
            isGrounded = false;
            if (motion.y <= 0)
            {
                float? top = Physics.GroundTop(pos, bottom + 0.01f);
                if (top is float t && newBottom <= t)
                {
                    newBottom = t;
                    isGrounded = true;
                }
            }
            pos.y = newBottom - center.y + height / 2;
            transform.position = pos;
        }
    }

    public static class Physics
    {
        static List<Collider> All() => Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).ToList();

        /// <summary>The highest top, at or below the given height, of a solid Ground box under the point.</summary>
        internal static float? GroundTop(Vector3 point, float atOrBelow, int mask = 0)
        {
            if (mask == 0) mask = LayerMask.GetMask("Ground");
            float? best = null;
            foreach (BoxCollider box in All().OfType<BoxCollider>())
            {
                if (box.isTrigger || (mask & 1 << box.gameObject.layer) == 0) continue;
                var b = box.Bounds();
                if (point.x < b.min.x || point.x > b.max.x || point.z < b.min.z || point.z > b.max.z || b.max.y > atOrBelow) continue;
                if (best == null || b.max.y > best) best = b.max.y;
            }
            return best;
        }

        /// <summary>Finds the Ground boxes below a point (rays are cast straight down).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float? top = GroundTop(ray.origin, ray.origin.y, layerMask);
            if (top is float t && ray.origin.y - t <= maxDistance)
            {
                hitInfo.point = new Vector3(ray.origin.x, t, ray.origin.z);
                hitInfo.distance = ray.origin.y - t;
                return true;
            }
            return false;
        }

        /// <summary>One physics step: Enter, Stay and Exit for each trigger a CharacterController overlaps, sent to both objects.</summary>
        internal static void Step()
        {
            List<Collider> all = All();
            foreach (CharacterController cc in all.OfType<CharacterController>())
            {
                var bounds = cc.Bounds();
                var now = new HashSet<Collider>(all.Where(c => c.isTrigger && !(c is CharacterController) && Overlap(c, bounds)));
                foreach (Collider c in cc.touching.Where(c => !now.Contains(c) && c.Live).ToList()) Message(cc, c, "OnTriggerExit");
                foreach (Collider c in now.ToList())
                {
                    if (c.Live && cc.Live) Message(cc, c, cc.touching.Contains(c) ? "OnTriggerStay" : "OnTriggerEnter");
                }
                cc.touching.Clear();
                cc.touching.UnionWith(now);
            }
        }

        static bool Overlap(Collider c, (Vector3, Vector3) bounds) => Collider.Overlap(c.Bounds(), bounds);

        static void Message(CharacterController cc, Collider other, string message)
        {
            foreach (MonoBehaviour mb in other.gameObject.components.OfType<MonoBehaviour>().Where(b => b.live).ToList()) Host.Send(mb, message, cc);
            foreach (MonoBehaviour mb in cc.gameObject.components.OfType<MonoBehaviour>().Where(b => b.live).ToList()) Host.Send(mb, message, other);
        }
    }
}

// Stand-in for the game engine (UnityEngine): cameras, renderers, meshes, colliders and raycasts,
// written from the scripts' calls. Nothing is drawn. Not the engine; see README.md.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        private float TanHalfHeight { get { return Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

        /// <summary>From the camera's position through a screen pixel; (0, 0) is the bottom left.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 local = new Vector3((2 * position.x / Screen.width - 1) * TanHalfHeight * aspect,
                                        (2 * position.y / Screen.height - 1) * TanHalfHeight, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        /// <summary>The pixel where a world point is seen; z is its depth, not positive behind.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((local.x / (local.z * TanHalfHeight * aspect) + 1) / 2 * Screen.width,
                               (local.y / (local.z * TanHalfHeight) + 1) / 2 * Screen.height, local.z);
        }
    }

    public class Material : Object
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        /// <summary>The world box of the mesh on the same object.</summary>
        public Bounds bounds
        {
            get
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                Vector3[] points = (filter == null ? new Vector3[0] : filter.mesh.vertices)
                    .Select(v => transform.position + transform.rotation * Vector3.Scale(transform.lossyScale, v))
                    .DefaultIfEmpty(transform.position).ToArray();
                Vector3 min = points[0], max = points[0];
                foreach (Vector3 p in points)
                {
                    min = new Vector3(MathF.Min(min.x, p.x), MathF.Min(min.y, p.y), MathF.Min(min.z, p.z));
                    max = new Vector3(MathF.Max(max.x, p.x), MathF.Max(max.y, p.y), MathF.Max(max.z, p.z));
                }
                return new Bounds { extents = (max - min) / 2 };
            }
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    public class Animator : Behaviour
    {
        /// <summary>The last trigger set; the stand-in keeps it for the host to read.</summary>
        public string lastTrigger { get; private set; }
        public void SetTrigger(string name) { lastTrigger = name; }
    }

    public class Canvas : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        /// <summary>No resource is shipped, so every path gives null.</summary>
        public static T Load<T>(string path) where T : Object { return null; }
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest active sphere collider that the ray enters; one whose sphere holds the ray's
        /// origin is not hit.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (SphereCollider collider in Object.FindObjectsOfType(typeof(SphereCollider)))
            {
                Vector3 scale = collider.transform.lossyScale;
                float radius = collider.radius * new[] { scale.x, scale.y, scale.z }.Max(MathF.Abs);
                Vector3 toCentre = collider.transform.position - ray.origin;
                float outside = Vector3.Dot(toCentre, toCentre) - radius * radius;
                float along = Vector3.Dot(toCentre, ray.direction);
                float discriminant = along * along - outside;
                if (outside <= 0 || along <= 0 || discriminant < 0) continue;
                float distance = along - MathF.Sqrt(discriminant);
                if (distance < nearest)
                {
                    nearest = distance;
                    hitInfo.transform = collider.transform;
                }
            }
            return nearest < float.MaxValue;
        }
    }
}

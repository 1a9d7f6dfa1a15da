// Stand-in for the Unity engine API (UnityEngine): cameras, colliders and ray tests, renderers,
// materials, textures, sprites and sound. Nothing is drawn or played.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float d) { return origin + direction * d; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
        public Transform transform { get { return collider ? collider.transform : null; } }
    }

    /// <summary>An orthographic camera: screen points map onto the plane it looks at, rays go along
    /// its forward axis.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public bool orthographic = true;
        public static Camera main
        {
            get
            {
                var cams = Engine.ActiveObjects().SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToList();
                // With no enabled camera tagged MainCamera, this stub falls back to the first
                // enabled camera, unlike Unity, which then gives null.
                return cams.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cams.FirstOrDefault();
            }
        }
        float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 origin = transform.position + transform.right * ((p.x - Screen.width / 2f) * UnitsPerPixel) + transform.up * ((p.y - Screen.height / 2f) * UnitsPerPixel);
            return new Ray(origin, transform.forward);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return ScreenPointToRay(p).GetPoint(p.z); }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 d = w - transform.position;
            return new Vector3(Screen.width / 2f + Vector3.Dot(d, transform.right) / UnitsPerPixel, Screen.height / 2f + Vector3.Dot(d, transform.up) / UnitsPerPixel, Vector3.Dot(d, transform.forward));
        }
    }

    /// <summary>A box aligned with the world axes, sized by the object's scale.</summary>
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal bool Raycast(Ray ray, out float distance)
        {
            Vector3 s = Vector3.Scale(transform.lossyScale, size) * 0.5f, c = transform.position + Vector3.Scale(transform.lossyScale, center);
            Vector3 min = c - new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)), max = c + new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            float tmin = 0, tmax = float.MaxValue;
            distance = 0;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
                float d = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
                float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z, hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) return false; continue; }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
                if (tmin > tmax) return false;
            }
            distance = tmin;
            return true;
        }
    }
    public class BoxCollider : Collider { }

    public static class Physics
    {
        /// <summary>
        /// In this stub, hits come back sorted nearest first, unlike Unity, which does not
        /// guarantee the order of RaycastAll results.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.MaxValue)
        {
            return Engine.ActiveObjects().SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled)
                .Select(c => { float d; return c.Raycast(ray, out d) && d <= maxDistance ? new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) } : (RaycastHit?)null; })
                .Where(h => h.HasValue).Select(h => h.Value).OrderBy(h => h.distance).ToArray();
        }
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.MaxValue); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance);
            hit = hits.FirstOrDefault();
            return hits.Length > 0;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(new Ray(origin, direction), out hit); }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        /// <summary>
        /// In this stub, reading material gives the shared material itself, unlike Unity, which
        /// copies it for this renderer on first access.
        /// </summary>
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
    }
    public class MeshRenderer : Renderer { }

    public class Texture : Object { public int width, height; }
    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>
        /// This stub ignores the pivot argument, unlike Unity, which stores it on the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, name = texture ? texture.name : "" }; }
    }

    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }
}

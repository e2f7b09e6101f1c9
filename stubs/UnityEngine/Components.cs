// Stand-in for the Unity engine (not Unity's code): cameras, plain box physics, and components whose
// rendering and sound are not rebuilt (they only keep their values).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>The first active, enabled camera tagged MainCamera.</summary>
        public static Camera main => Host.Components<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.CompareTag("MainCamera"));

        /// <summary>For an orthographic camera: screen pixels (origin bottom left) to world units.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // This stub treats every camera as orthographic and ignores its rotation, while Unity
            // uses perspective projection when the camera is set to it.
            float unit = orthographicSize / (Screen.height / 2f);
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public float pitch = 1, volume = 1;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public int sortingOrder;
    }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect textureRect { get; private set; }
        public float pixelsPerUnit { get; private set; }
        /// <summary>
        /// The pivot argument is dropped here, while Unity's sprite keeps it as its pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
            => new Sprite { texture = texture, textureRect = rect, pixelsPerUnit = pixelsPerUnit };
    }

    public class Mesh : Object
    {
        int[] triangleIndices = new int[0];
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        /// <summary>Indices past the vertices are refused with an error, as in Unity.</summary>
        public int[] triangles
        {
            get => triangleIndices;
            set
            {
                if (value.Any(i => i < 0 || i >= vertices.Length)) Debug.LogError("Mesh.triangles: an index is out of bounds of the vertices");
                else triangleIndices = value;
            }
        }
    }

    /// <summary>Keeps the parameters it is given; a trigger reads back as a true bool.</summary>
    public class Animator : Behaviour
    {
        /// <summary>
        /// This stub keeps any parameter name, while Unity's Animator only holds the parameters its
        /// controller defines and warns on others. Reading a name with another type's getter throws
        /// an InvalidCastException here.
        /// </summary>
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) ? (float)v : 0;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) ? (int)v : 0;
    }

    public class Rigidbody2D : Component
    {
        internal Vector2? target;
        public Vector2 velocity;
        public float gravityScale = 1;
        public RigidbodyConstraints2D constraints;
        public CollisionDetectionMode2D collisionDetectionMode;
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        /// <summary>Applied at the physics step, unless the body's solid box would then overlap another.</summary>
        public void MovePosition(Vector2 position) { target = position; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 Half => Vector2.zero;
        internal Vector2 Min => (Vector2)transform.position + offset - Half;
        internal Vector2 Max => (Vector2)transform.position + offset + Half;
        internal bool Overlaps(Collider2D o) => Min.x < o.Max.x && o.Min.x < Max.x && Min.y < o.Max.y && o.Min.y < Max.y;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Half => size * 0.5f;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        internal virtual Vector3 Half => Vector3.zero;
        internal bool Overlaps(Collider o)
        {
            Vector3 d = transform.position - o.transform.position, h = Half + o.Half;
            return Math.Abs(d.x) < h.x && Math.Abs(d.y) < h.y && Math.Abs(d.z) < h.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Half => size * 0.5f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
    }

    public static class Physics2D
    {
        static IEnumerable<Collider2D> InMask(int layerMask)
            => Host.Components<Collider2D>().Where(c => c.isActiveAndEnabled && (layerMask & 1 << c.gameObject.layer) != 0);

        /// <summary>The nearest box that the ray meets within distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            var best = new RaycastHit2D { distance = float.MaxValue };
            foreach (var c in InMask(layerMask))
            {
                float near = 0, far = distance;
                Vector2 min = c.Min, max = c.Max;
                bool hit = Slab(origin.x, d.x, min.x, max.x, ref near, ref far) && Slab(origin.y, d.y, min.y, max.y, ref near, ref far);
                if (hit && near < best.distance) best = new RaycastHit2D { collider = c, distance = near, point = origin + d * near };
            }
            return best.collider == null ? default : best;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-7f) return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            near = Math.Max(near, Math.Min(a, b));
            far = Math.Min(far, Math.Max(a, b));
            return near <= far;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
            => InMask(layerMask).FirstOrDefault(c =>
            {
                Vector2 min = c.Min, max = c.Max;
                var closest = new Vector2(Mathf.Clamp(point.x, min.x, max.x), Mathf.Clamp(point.y, min.y, max.y));
                return Vector2.Distance(point, closest) <= radius;
            });
    }

    /// <summary>Editor drawing: draws nothing.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; alignment = other.alignment; normal.textColor = other.normal.textColor; }
    }

    public class GUISkin { public GUIStyle button = new GUIStyle(); }

    /// <summary>Keeps what the frame drew; rects are in GUI coordinates (origin top left).</summary>
    public static class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();
        /// <summary>
        /// Only the text is kept here; position and style are ignored and nothing is drawn, unlike
        /// Unity.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Host.Labels.Add(text);

        /// <summary>True on the frame the left mouse goes down inside the rect.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Host.Buttons.Add(text);
            // This stub returns true on the frame the mouse goes down over the rect, while Unity's
            // GUI.Button returns true when the press is released over the button.
            return Host.mouseDown && position.Contains(new Vector2(Host.MousePosition.x, Screen.height - Host.MousePosition.y));
        }
    }
}

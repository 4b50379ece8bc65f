// Stand-in for the Unity engine (UnityEngine): physics, rendering, sound and the other components
// the game's scripts use. Colliders are boxes, rigidbodies move by their velocity; nothing is drawn,
// sounds are printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
    public class Collider : Component { }

    public class BoxCollider : Collider { }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public class Mesh : Object { }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) =>
            Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers);

        // Each collider is its object's scaled unit box; a ray that starts inside a box misses that box.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float best = distance;
            bool found = false;
            foreach (var col in Engine.Live<Collider>().Where(c => ((1 << c.gameObject.layer) & layerMask) != 0))
            {
                Matrix4x4 toLocal = col.transform.worldToLocalMatrix;
                Vector3 o = toLocal.MultiplyPoint(origin), d = toLocal.MultiplyVector(dir);
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int axis = -1;
                float sign = 0;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                    if (Math.Abs(di) < 1e-9f) { miss = oi < -0.5f || oi > 0.5f; continue; }
                    float t1 = (-0.5f - oi) / di, t2 = (0.5f - oi) / di;
                    float s = -1;
                    if (t1 > t2) { (t1, t2) = (t2, t1); s = 1; }
                    if (t1 > near) { near = t1; axis = i; sign = s; }
                    far = Math.Min(far, t2);
                }
                if (miss || axis < 0 || near > far || near < 0 || near > best) continue;
                var n = new Vector3(axis == 0 ? sign : 0, axis == 1 ? sign : 0, axis == 2 ? sign : 0);
                best = near;
                found = true;
                hitInfo = new RaycastHit
                {
                    point = origin + dir * near, collider = col,
                    normal = toLocal.transpose.MultiplyVector(n).normalized
                };
            }
            return found;
        }
    }

    /// <summary>
    /// No gravity acts on this body; only drag and the set velocity move it, whereas in Unity a new
    /// rigidbody falls under gravity by default.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;

        // One physics step: drag slows the body, then it moves by its velocity.
        internal void Step(float dt)
        {
            velocity = velocity * Math.Max(0, 1 - drag * dt);
            transform.position += velocity * dt;
        }
    }

    public class Texture : Object
    {
        public float mipMapBias;
        public Texture(string name) { this.name = name; }
    }

    public class Font : Object { }

    public class Material : Object
    {
        internal Dictionary<string, Color> colors = new Dictionary<string, Color> { ["_Color"] = new Color(1, 1, 1, 1) };
        public Texture mainTexture;
        public Color color { get => colors["_Color"]; set => colors["_Color"] = value; }
        public void SetColor(string property, Color c) => colors[property] = c;
        public Color GetColor(string property) => colors[property];
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        internal override Component CopyTo(GameObject go)
        {
            var r = (Renderer)base.CopyTo(go);
            r.material = new Material { mainTexture = material.mainTexture, colors = new Dictionary<string, Color>(material.colors) };
            return r;
        }
    }

    public class Camera : Behaviour { }

    public class GUIText : Behaviour
    {
        public string text = string.Empty;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Engine.Print("sound: " + (clip != null ? clip.name : name));
        public void PlayOneShot(AudioClip c) => Engine.Print("sound: " + (c != null ? c.name : name));
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}

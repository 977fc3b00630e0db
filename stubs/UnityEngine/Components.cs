// Stand-in for the Unity engine (UnityEngine.dll): the built-in components. Nothing is heard,
// animated or drawn here: audio, animation, cameras, renderers and GUI only keep their state
// (playing, enabled, parameters, colours) so that a run can be read. Physics casts rays against
// a box around each active collider.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioSource : Behaviour
    {
        bool playing;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get; set; } = 1;
        public AudioRolloffMode rolloffMode { get; set; }

        /// <summary>Clips are not heard here: a clip plays until it is stopped or its source is switched off.</summary>
        public bool isPlaying => playing && isActiveAndEnabled;

        /// <summary>The last clip played through PlayOneShot.</summary>
        public AudioClip lastOneShot { get; private set; }

        public void Play()
        {
            if (!isActiveAndEnabled) Debug.LogWarning("Can not play a disabled audio source");
            else playing = clip != null;
        }

        public void Stop() => playing = false;

        public void PlayOneShot(AudioClip oneShot) => lastOneShot = oneShot;

        internal override void OnEnabled()
        {
            if (playOnAwake && clip != null) playing = true;
        }

        internal override void OnDisabled() => playing = false;
    }

    public class AudioListener : Behaviour { }

    public class AnimationState
    {
        public string name { get; internal set; }
        public float speed { get; set; } = 1;
        public float length { get; set; }
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string current;

        /// <summary>
        /// Any name gives a state, made on first use; Unity gives null for a clip it does not hold.
        /// </summary>
        public AnimationState this[string clipName] =>
            states.TryGetValue(clipName, out AnimationState s) ? s : states[clipName] = new AnimationState { name = clipName };

        /// <summary>The clip last played, kept until Stop.</summary>
        public string playing => isActiveAndEnabled ? current : null;
        public bool isPlaying => playing != null;
        public bool IsPlaying(string clipName) => playing == clipName;

        public bool Play() => Play("default");

        /// <summary>
        /// Always returns true and plays any name, while Unity returns false when no such clip
        /// exists.
        /// </summary>
        public bool Play(string clipName)
        {
            current = this[clipName].name;
            return true;
        }

        public void Stop() => current = null;

        internal override void ResetForClone(GameObject newOwner)
        {
            base.ResetForClone(newOwner);
            states = new Dictionary<string, AnimationState>(states);
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Any name is stored; Unity warns when the controller has no such parameter and keeps
        /// nothing.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool b) && b;

        internal override void ResetForClone(GameObject newOwner)
        {
            base.ResetForClone(newOwner);
            bools = new Dictionary<string, bool>(bools);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;

        /// <summary>A point at screen centre lies on the camera's axis; z is the distance in front of it.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // Ignores the field of view: offsets from the centre scale as for a fixed 90 degree
            // vertical view.
            float scale = 2f * Math.Max(p.z, 0.01f) / Screen.height;
            return transform.position + transform.right * ((p.x - Screen.width / 2f) * scale)
                 + transform.up * ((p.y - Screen.height / 2f) * scale) + transform.forward * p.z;
        }
    }

    public class Texture : Object { }

    public class RenderTexture : Texture
    {
        /// <summary>What was last blitted into this texture, and through which material.</summary>
        public Texture blitSource { get; internal set; }
        public Material blitMaterial { get; internal set; }
    }

    public class Sprite : Object { }

    public class Shader : Object
    {
        /// <summary>
        /// Always a new shader, while Unity returns null for a name it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; name = shader?.name; }
        public Material() { }

        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }

        public void SetFloat(string name, float value) => properties[name] = value;
        public float GetFloat(string name) => properties.TryGetValue(name, out object v) ? (float)v : 0;
        public void SetVector(string name, Vector4 value) => properties[name] = value;
        public Vector4 GetVector(string name) => properties.TryGetValue(name, out object v) ? (Vector4)v : default;
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
            dest.blitSource = source;
            dest.blitMaterial = mat;
        }
    }

    public class Renderer : Component
    {
        Material own;
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Unity copies the shared material on first access; here it is a new white material named
        /// after the object.
        /// </summary>
        public Material material { get => own ??= new Material { name = name }; set => own = value; }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        internal virtual Vector3 Size => Vector3.one;
        internal virtual Vector3 Center => Vector3.zero;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 Size => size;
        internal override Vector3 Center => center;
    }

    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider { }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Moves the full motion with no collision checks and returns nothing, unlike Unity's,
        /// which returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public class Collision
    {
        /// <summary>For the host and tests: nothing here collides by itself.</summary>
        public Collision(Collider other) => collider = other;

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) =>
            Raycast(origin, direction, out hitInfo, float.PositiveInfinity);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            RaycastHit[] hits = RaycastAll(origin, direction, maxDistance);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        /// <summary>Every active collider's box that the ray meets within maxDistance, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            Vector3 d = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled) continue;
                // The box keeps to the world axes, so the collider's rotation is ignored.
                Vector3 half = Vector3.Scale(c.Size, c.transform.lossyScale) * 0.5f;
                Vector3 centre = c.transform.TransformPoint(c.Center);
                // A ray starting inside a box hits it at distance 0; Unity's raycasts skip
                // colliders containing their origin.
                if (Enter(origin, d, centre - Abs(half), centre + Abs(half), out float t) && t <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = t });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));

        static bool Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
        {
            float near = 0, far = float.PositiveInfinity;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-9f)
                {
                    if (oo[i] < lo[i] || oo[i] > hi[i]) { t = 0; return false; }
                    continue;
                }
                float a = (lo[i] - oo[i]) / dd[i], b = (hi[i] - oo[i]) / dd[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            t = near;
            return near <= far;
        }
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset { get; set; }

        /// <summary>Its screen rectangle: the transform's viewport position and scale, plus the inset in pixels.</summary>
        public bool HitTest(Vector3 screenPosition)
        {
            Vector3 p = transform.position, s = transform.localScale;
            float w = Screen.width, h = Screen.height;
            var r = new Rect(p.x * w - s.x * w / 2 + pixelInset.x, p.y * h - s.y * h / 2 + pixelInset.y,
                             s.x * w + pixelInset.width, s.y * h + pixelInset.height);
            return r.Contains(screenPosition);
        }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) { }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public class Button : Behaviour { }
}

// Stand-in for the Unity engine: blank art (animation, audio, rendering), unsimulated physics, Resources and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    // ---- animation: every clip is a blank placeholder (the art is missing) ----

    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public sealed class AnimationState
    {
        public string name { get; internal set; }
        public float speed { get; set; } = 1;
        public float time { get; set; }
        /// <summary>
        /// Always 0 in this stub; in Unity it is the clip's length in seconds.
        /// </summary>
        public float length => 0;
    }

    public class Animation : Behaviour
    {
        [NonSerialized] private Dictionary<string, AnimationState> states;

        /// <summary>
        /// Always false here, so nothing that waits for an animation to end ever waits; Unity
        /// reports true while any clip plays.
        /// </summary>
        public bool isPlaying => false;

        public AnimationState this[string name]
        {
            get
            {
                states ??= new Dictionary<string, AnimationState>();
                // Any name gets a state, made on first use and kept; Unity gives null for a clip
                // the component does not have.
                if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }

        /// <summary>
        /// Plays nothing and always returns true; Unity returns false when the clip cannot be
        /// played.
        /// </summary>
        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer) => true;
        public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers) => this[animation];
        public void CrossFade(string animation, float fadeLength = 0.3f) { }
        public AnimationState CrossFadeQueued(string animation, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers) =>
            this[animation];
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    // Linear between keys, clamped at the ends.
    [Serializable]
    public class AnimationCurve
    {
        private Keyframe[] keyList;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get => (Keyframe[])keyList.Clone();
            set => keyList = (value ?? new Keyframe[0]).OrderBy(k => k.time).ToArray();
        }

        public int length => keyList.Length;

        public float Evaluate(float time)
        {
            Keyframe[] k = keyList;
            if (k.Length == 0) return 0;
            if (time <= k[0].time) return k[0].value;
            for (int i = 1; i < k.Length; i++)
                if (time < k[i].time)
                    return Mathf.Lerp(k[i - 1].value, k[i].value, (time - k[i - 1].time) / (k[i].time - k[i - 1].time));
            return k[k.Length - 1].value;
        }
    }

    // ---- audio: nothing is heard; one-shot sounds are printed ----

    public class AudioClip : Object { }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1;
    }

    public class AudioSource : Behaviour
    {
        private bool playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        // A blank clip ends at once unless it loops.
        public bool isPlaying => playing && loop;

        public void Play() => playing = true;
        public void Stop() => playing = false;

        /// <summary>
        /// Only prints the clip's name; Unity creates a temporary object with an AudioSource at the
        /// position, plays the clip through it and destroys it afterwards.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) =>
            Engine.Out.WriteLine("sound: " + (clip != null ? clip.name : "null"));
    }

    // ---- rendering ----

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Font : Object { }
    public class Material : Object { }

    public class Renderer : Component
    {
        private Material[] mats = new Material[1];

        public bool enabled { get; set; } = true;
        public Material sharedMaterial
        {
            get => mats.Length > 0 ? mats[0] : null;
            set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
        }
        /// <summary>
        /// Returns the shared material itself, creating one only when none is set; Unity instead
        /// gives the renderer its own copy of the shared material on first access.
        /// </summary>
        public Material material { get => sharedMaterial ?? (sharedMaterial = new Material()); set => sharedMaterial = value; }
        public Material[] sharedMaterials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }
    }

    // A blank system: it has nothing to emit, so it is never playing.
    public class ParticleSystem : Component
    {
        public bool isPlaying => false;
        public void Play() { }
        public void Stop() { }
        public void Clear() { }
    }

    public sealed class LightmapData
    {
        public Texture2D lightmapFar { get; set; }
    }

    public sealed class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }

    // ---- physics: values are held, nothing moves; the host reports hits with Collision ----

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        /// <summary>
        /// Ignored here; Unity adds the force in the body's local space.
        /// </summary>
        public void AddRelativeForce(Vector3 force) { }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public Vector3 center { get; set; }
    }

    public class CapsuleCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public struct ContactPoint
    {
        public ContactPoint(Vector3 point, Vector3 normal) { this.point = point; this.normal = normal; }
        public Vector3 point { get; }
        public Vector3 normal { get; }
    }

    public class Collision
    {
        public Collision(Collider collider, ContactPoint[] contacts) { this.collider = collider; this.contacts = contacts; }
        public Collider collider { get; }
        public ContactPoint[] contacts { get; }
        public GameObject gameObject => collider.gameObject;
    }

    // ---- loading ----

    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; } = "";
    }

    // A text file under Resources/ beside the program, else a blank placeholder of the asked type.
    public sealed class Resources
    {
        private static readonly string[] textExtensions = { ".txt", ".json", ".csv", ".xml", ".html", ".htm", ".yaml" };
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance;
            string key = systemTypeInstance.FullName + ":" + path;
            if (loaded.TryGetValue(key, out Object found) && found) return found;
            string last = path.Substring(path.LastIndexOf('/') + 1);
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir)
                ? Directory.GetFiles(dir, last + ".*").FirstOrDefault(f => textExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
                : null;
            // Where Unity returns null for a path with no asset, this stub never returns null, and
            // a repeat call with the same type and path returns the cached object while it lives.
            Object o;
            if (file != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                o = new TextAsset(File.ReadAllText(file));
            else if (type == typeof(GameObject))
                o = new GameObject(last, true);
            else if (typeof(Component).IsAssignableFrom(type))
                o = new GameObject(last, true).AddComponent(type);
            else
                o = (Object)Activator.CreateInstance(type, true);
            o.name = last;
            return loaded[key] = o;
        }
    }

    // A real HTTP GET in the background (HttpClient honours http_proxy); 5 s timeout.
    public sealed class WWW
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        private volatile bool done;
        private string body, failure;
        private static int running;

        // Whether any download is still running (the host's wait gives it real time).
        public static bool inFlight => running > 0;

        public WWW(string url)
        {
            this.url = url;
            System.Threading.Interlocked.Increment(ref running);
            Task.Run(async () =>
            {
                try
                {
                    using HttpResponseMessage r = await client.GetAsync(url);
                    if (r.IsSuccessStatusCode) body = await r.Content.ReadAsStringAsync();
                    else failure = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                catch (Exception e) { failure = e.Message; }
                finally { done = true; System.Threading.Interlocked.Decrement(ref running); }
            });
        }

        public string url { get; }
        public bool isDone => done;
        public string text => done ? body ?? "" : "";
        public string error => done ? failure : null;
    }
}

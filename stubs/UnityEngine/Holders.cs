// Stands in for Unity's rendering, animation, audio, light, particle, quality and immediate-mode GUI classes
// (Renderer, Material, Shader, Texture, Sprite, Animation, Animator, AudioSource, Light, ParticleSystem, GUI, ...):
// plain holders that keep what the game sets on them. Nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public Material sharedMaterial { get; set; }
        // World-space bounds of a unit mesh under this transform (no meshes are modelled).
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public List<Vector3> points = new List<Vector3>();
        public int positionCount { get { return points.Count; } }

        public void SetVertexCount(int count)
        {
            while (points.Count > count) points.RemoveAt(points.Count - 1);
            while (points.Count < count) points.Add(Vector3.zero);
        }

        public void SetPosition(int index, Vector3 position) { points[index] = position; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        // The same name gives the same shader, as in Unity.
        public static Shader Find(string name)
        {
            Shader shader;
            if (!shaders.TryGetValue(name, out shader))
            {
                shader = new Shader();
                shader.name = name;
                shaders[name] = shader;
            }
            return shader;
        }

        public bool isSupported { get { return true; } }
    }

    public class Material : Object
    {
        public Shader shader;
        public Dictionary<string, float> floats = new Dictionary<string, float>();
        public Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        public Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            floats = new Dictionary<string, float>(source.floats);
            vectors = new Dictionary<string, Vector4>(source.vectors);
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; floats.TryGetValue(name, out v); return v; }
        public void SetVector(string name, Vector4 value) { vectors[name] = value; }
        public Vector4 GetVector(string name) { Vector4 v; vectors.TryGetValue(name, out v); return v; }
        public void SetTexture(string name, Texture value) { textures[name] = value; }
        public Texture GetTexture(string name) { Texture v; textures.TryGetValue(name, out v); return v; }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class RenderTexture : Texture
    {
        public int depth;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
    }

    public class Sprite : Object { }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
        public float time;
        public WrapMode wrapMode;
    }

    // Legacy Animation. Clips are not modelled: every name is a state, made on first use; a played
    // animation stays current until another one is played or Stop is called.
    public class Animation : Behaviour
    {
        public WrapMode wrapMode;
        public string currentAnimation;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!states.TryGetValue(name, out state))
                {
                    state = new AnimationState { name = name, wrapMode = wrapMode };
                    states[name] = state;
                }
                return state;
            }
        }

        public bool isPlaying { get { return currentAnimation != null; } }
        public bool IsPlaying(string name) { return currentAnimation == name; }
        public bool Play(string name) { this[name].time = 0f; currentAnimation = name; return true; }
        public void CrossFade(string name) { currentAnimation = name; }
        public void Stop() { currentAnimation = null; }
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; bools.TryGetValue(name, out v); return v; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; floats.TryGetValue(name, out v); return v; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.length = (float)lengthSamples / frequency;
            return clip;
        }
    }

    // A started clip counts as playing until Stop or Pause (no time passes for sound here).
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public int oneShots;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { oneShots++; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class Light : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public Color startColor = Color.white;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public class GUISkin : Object { }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        // Immediate mode: the window's contents run at once.
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            func(id);
            return clientRect;
        }
    }

    public static class GUILayout
    {
        static string queued;
        static string current;

        // Host: the button with this label is clicked in the next frame.
        public static void EngineClick(string label) { queued = label; }

        // Core, at the start of each frame.
        internal static void BeginFrame() { current = queued; queued = null; }

        // True for the clicked label; the click is used up by the first button that takes it.
        public static bool Button(string text)
        {
            if (current == null || text != current) return false;
            current = null;
            return true;
        }
    }
}

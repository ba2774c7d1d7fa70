// Stand-in for the engine's plain components and assets: Camera (screen/world math), Renderer,
// Material, Shader, Texture2D, Mesh, MeshFilter, GUITexture, GUIText, TextMesh, Font, Light,
// ParticleEmitter, ParticleSystem, Rigidbody, AudioClip and AudioSource. No rendering or sound:
// each keeps the state the scripts set and read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, orthographicSize = 5f, depth;
        public bool orthographic;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Rect rect = new Rect(0, 0, 1, 1);
        public static Camera main => Loop.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        float W => rect.width * Screen.width;
        float H => rect.height * Screen.height;
        // Perspective or orthographic projection to pixels; z is the distance along the view axis.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var l = transform.InverseTransformDirection(position - transform.position);
            float hy = orthographic ? orthographicSize : l.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
            float hx = hy * W / H;
            return new Vector3(rect.x * Screen.width + (l.x / hx + 1) * W / 2, rect.y * Screen.height + (l.y / hy + 1) * H / 2, l.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float hy = orthographic ? orthographicSize : position.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
            float hx = hy * W / H;
            var l = new Vector3(((position.x - rect.x * Screen.width) * 2 / W - 1) * hx, ((position.y - rect.y * Screen.height) * 2 / H - 1) * hy, position.z);
            return transform.position + transform.TransformDirection(l);
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        // A 1x1 transparent PNG: the blank picture written for screenshots.
        internal static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        // A blank texture of the file's size when it is a PNG, else 1x1.
        internal static Texture2D FromFile(string file)
        {
            var b = File.ReadAllBytes(file);
            bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
            return png ? new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]) : new Texture2D(1, 1);
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; props = new Dictionary<string, object>(source.props); name = source.name; }
        public Texture mainTexture { get => props.TryGetValue("_MainTex", out var t) ? (Texture)t : null; set => props["_MainTex"] = value; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string propertyName) => props.TryGetValue(propertyName, out var c) ? (Color)c : Color.white;
        public void SetColor(string propertyName, Color color) => props[propertyName] = color;
        public Vector2 GetTextureOffset(string propertyName) => props.TryGetValue(propertyName + "@offset", out var o) ? (Vector2)o : Vector2.zero;
        public void SetTextureOffset(string propertyName, Vector2 offset) => props[propertyName + "@offset"] = offset;
        internal override Object CloneAsset() => new Material(this);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;
        [NonSerialized] bool own;
        // As in Unity, reading `material` gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!own) { shared = shared == null ? new Material((Shader)null) : new Material(shared); own = true; }
                return shared;
            }
            set { shared = value; own = true; }
        }
    }
    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public void RecalculateNormals() { }   // no lighting here: normals are never read
        internal override Object CloneAsset() => new Mesh { name = name, vertices = (Vector3[])vertices.Clone(), uv = (Vector2[])uv.Clone(), triangles = (int[])triangles.Clone() };
    }

    public class MeshFilter : Component
    {
        Mesh shared;
        [NonSerialized] bool own;
        public Mesh mesh
        {
            get
            {
                if (!own) { shared = shared == null ? new Mesh() : (Mesh)shared.CloneAsset(); own = true; }
                return shared;
            }
            set { shared = value; own = true; }
        }
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class Font : Object
    {
        public Material material = new Material((Shader)null);
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Font font = new Font();
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    // Plays (for `duration` seconds, or for ever when `loop`) each time its object becomes active.
    public class ParticleSystem : Component
    {
        public float duration = 5f;
        public bool loop = true;
        [NonSerialized] float started;
        [NonSerialized] bool wasActive;
        public bool IsAlive() { Tick(); return gameObject.activeInHierarchy && (loop || Time.time - started < duration); }
        internal void Tick()
        {
            bool active = gameObject.activeInHierarchy;
            if (active && !wasActive) started = Time.time;
            wasActive = active;
        }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) { }   // OnGUI is never called here
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public class Collision { }

    public class AudioClip : Object
    {
        public float length { get; }
        // Host-facing: Unity loads clips from assets; here the host makes them with a length.
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    // Plays nothing; isPlaying follows real play time: a clip that does not loop ends after its length.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute, loop;
        bool playing;
        float started;
        public bool isPlaying => playing && (loop || clip == null || clip.length <= 0 || Time.realtimeSinceStartup - started < clip.length);
        public void Play() { playing = clip != null; started = Time.realtimeSinceStartup; }
        public void Stop() => playing = false;
    }
}

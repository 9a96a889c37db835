// Stand-in for the Unity engine's rendering, sound and particles: plain components that hold their
// state (enabled, colour, what plays) for `show`, and the camera's projection on an 800x600 screen.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public int pixelWidth { get { return 800; } }
        public int pixelHeight { get { return 600; } }
        public float aspect { get { return pixelWidth / (float)pixelHeight; } }

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tanHalf = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float depth = System.Math.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
            return new Vector3((local.x / (depth * tanHalf * aspect) + 1f) * 0.5f, (local.y / (depth * tanHalf) + 1f) * 0.5f, local.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tanHalf = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float nx = position.x / pixelWidth * 2f - 1f, ny = position.y / pixelHeight * 2f - 1f;
            return new Ray(transform.position, transform.rotation * new Vector3(nx * tanHalf * aspect, ny * tanHalf, 1f));
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Play does nothing in this stub, whereas Unity's Animator switches to the named state.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { }
    }

    public class Texture : Object { }
    public class Cubemap : Texture { }
    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            foreach (var kv in source.textures) textures[kv.Key] = kv.Value;
        }
        public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
        public Texture GetTexture(string propertyName) { return textures.TryGetValue(propertyName, out Texture t) ? t : null; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>
        /// Every renderer here starts with one white material, whereas in Unity a renderer added by
        /// AddComponent has no material.
        /// </summary>
        Material[] shared = { new Material() };
        bool instanced;

        public Material sharedMaterial { get { return shared.FirstOrDefault(); } set { shared = new[] { value }; instanced = false; } }

        /// <summary>This renderer's own copies of its materials, made on first use.</summary>
        public Material[] materials
        {
            get
            {
                if (!instanced) { shared = shared.Select(m => new Material(m)).ToArray(); instanced = true; }
                return shared;
            }
        }
        public Material material { get { return materials.FirstOrDefault(); } set { sharedMaterial = value; instanced = true; } }
        internal string ShownColor() { return shared.Length > 0 ? shared[0].color.ToString() : "none"; }
    }

    public class MeshRenderer : Renderer { }

    public class Light : Behaviour { }

    public class LensFlare : Behaviour { }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public class EllipsoidParticleEmitter : ParticleEmitter { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        internal readonly List<string> played = new List<string>();
        public IList<string> Played { get { return played; } }
        /// <summary>
        /// PlayOneShot only records the clip's name in Played, whereas Unity plays the sound.
        /// </summary>
        public void PlayOneShot(AudioClip c) { if (c) played.Add(c.name); }
    }
}

/*
 * Stand-in of the Unity engine (not Unity itself): audio, animation, particles, renderers, lights
 * and cameras. Nothing is heard or seen; each keeps what the scripts set, for the host to read.
 */
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public float panStereo;
        float clipEnds = -1, oneShotsEnd = -1;

        public bool isPlaying => enabled && gameObject.activeInHierarchy && Time.time < Math.Max(clipEnds, oneShotsEnd);

        public void Play()
        {
            if (clip != null) clipEnds = loop ? float.MaxValue : Time.time + clip.length;
        }

        public void Play(ulong delay) => Play();

        public void Stop() => clipEnds = oneShotsEnd = -1;

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            if (clip != null) oneShotsEnd = Math.Max(oneShotsEnd, Time.time + clip.length);
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        string state;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
        // Blend parameters drive no animation here.
        public void SetFloat(string name, float value) { }
    }

    public class Animation : Behaviour
    {
        string playing;

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        public bool IsPlaying(string name) => playing == name;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material(Shader shader) => name = shader?.name;
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared, instance;

        public Material sharedMaterial
        {
            get => shared;
            set
            {
                shared = value;
                instance = null;
            }
        }

        // The renderer's own copy of its material, made when first asked for.
        public Material material
        {
            get => instance ??= shared == null ? new Material((Shader)null) : new Material(shared);
            set => instance = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class Light : Behaviour
    {
        public float shadowBias = 0.05f;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position, transform.forward);
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static float fogDensity = 0.01f;
    }

    public class Texture2D : Object { }

    public struct Rect { }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
    }
}

// Stand-in for Unity's engine API (not Unity itself): art, lights, camera, renderers, particles
// and sound as plain data with the members the scripts call. Nothing is drawn or heard.
namespace UnityEngine
{
    public class Material : Object { }
    public class Mesh : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public class Skybox : Behaviour
    {
        public Material material;
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public float time { get; private set; }
        public void Play() { isPlaying = true; time = 0; }
        public void Stop() { }
        public void Simulate(float t, bool withChildren, bool restart) { time = restart ? t : time + t; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        /// <summary>Host side: every clip this source was asked to play, in order.</summary>
        public readonly System.Collections.Generic.List<AudioClip> Played = new System.Collections.Generic.List<AudioClip>();

        public void Play() => Played.Add(clip);

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) => Played.Add(oneShot);

        public void Stop() { }
    }
}

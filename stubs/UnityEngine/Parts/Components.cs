// Part of the plain stand-in for the game engine: components without rendering, sound output or physics.
namespace UnityEngine
{
    /// <summary>
    /// These components only hold state. AudioSource.PlayOneShot logs the clip name instead of
    /// playing it. Collider.bounds reuses the mesh's world box rather than the collider's own
    /// shape, as Unity does.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }

        public void Pause()
        {
            playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("PlayOneShot: " + clip.name);
        }
    }

    public class ParticleSystem : Component
    {
        bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    // Shaped like the object's mesh.
    public class Collider : Component
    {
        public Bounds bounds { get { return Renderer.WorldBounds(this); } }
    }

    public class Rigidbody : Component
    {
    }

    public class Light : Behaviour
    {
    }

    public class Animation : Behaviour
    {
    }

    public class NetworkView : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }
}

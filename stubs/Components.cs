// Plain stand-in for the Unity engine, not the engine: renderers, audio, particles and the
// animator keep what the scripts give them, so that the host can read it; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Vector2 size;
    }

    public class ParticleSystem : Component
    {
        public float emissionRate;
        public Color startColor = Color.white;
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool loop, playOnAwake = true;
        bool playing;

        public bool isPlaying => playing && enabled;
        public void Play() => playing = true;
        public void Stop() => playing = false;

        void Awake()
        {
            if (playOnAwake && clip != null) playing = true;
        }
    }
}

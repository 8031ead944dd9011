// Stand-in for the Unity engine's assets and media components (Sprite, Texture, Material, AudioClip,
// AudioSource, Animator, ParticleSystem, SpriteRenderer): they keep their state and make no sound or
// picture. An AudioSource plays for its clip's length; an Animator remembers the state it was told to play.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Rect rect { get; set; } = new Rect(0, 0, 100, 100);
    }
    public class Texture : Object { }
    public class RenderTexture : Texture { }
    public class Material : Object { }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1;
    }

    public class AudioSource : Behaviour
    {
        float playedAt = -1;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        /// <summary>How many times Play was called, for a host to read.</summary>
        public int playCount { get; private set; }

        public bool isPlaying => playedAt >= 0 && (loop || clip == null || Time.time - playedAt < clip.length);
        public void Play() { playedAt = Time.time; playCount++; }
        public void Stop() => playedAt = -1;
        public void Pause() => playedAt = -1;
    }

    public class Animator : Behaviour
    {
        /// <summary>The last state given to Play, for a host to read.</summary>
        public string currentState { get; private set; }

        public void Play(string stateName) => currentState = stateName;
        public void Play(string stateName, int layer, float normalizedTime = 0) => currentState = stateName;
    }

    /// <summary>Emission rate and shape switch, the parts of a particle system the scripts set.</summary>
    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constant;
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve { constant = constant };
        }
        public struct EmissionModule
        {
            internal ParticleSystem system;
            public MinMaxCurve rateOverTime { get => system.rate; set => system.rate = value; }
        }
        public struct ShapeModule
        {
            internal ParticleSystem system;
            public bool enabled { get => system.shapeEnabled; set => system.shapeEnabled = value; }
        }
        internal MinMaxCurve rate = 10;
        internal bool shapeEnabled = true;
        public EmissionModule emission => new EmissionModule { system = this };
        public ShapeModule shape => new ShapeModule { system = this };
    }

    public class SpriteRenderer : Component
    {
        public Vector2 size { get; set; } = Vector2.one;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}

// Stand-in for the game engine's renderer, camera, particle, audio and animation components
// (UnityEngine), which can't be had here: nothing is drawn or heard; each keeps the state the
// scripts set, for the example to show.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;

        public readonly Material material = new Material();
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Camera : Component
    {
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        /// <summary>Every clip played since the scene was cleared, the latest last.</summary>
        public static readonly List<AudioClip> played = new List<AudioClip>();

        public AudioClip clip;

        public void Play()
        {
            played.Add(this.clip);
        }
    }

    public enum WrapMode
    {
        Loop,
        ClampForever
    }

    public class AnimationClip : Object
    {
    }

    public class AnimationState
    {
        public WrapMode wrapMode;

        public float speed = 1;
    }

    /// <summary>Plays one clip at a time until another is played.</summary>
    public class Animation : Component
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        private string playing;

        public AnimationState this[string name]
        {
            get { return this.states[name]; }
        }

        public void AddClip(AnimationClip clip, string name)
        {
            this.states[name] = new AnimationState();
        }

        public void Play(string name)
        {
            this.playing = this.states.ContainsKey(name) ? name : this.playing;
        }

        public bool IsPlaying(string name)
        {
            return this.playing == name;
        }
    }
}

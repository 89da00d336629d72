// Stand-in for the engine (not the engine itself): blank art, clips, animation and audio with no renderer
// and no sound device, written from what the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Blank art: a name only.
    /// </summary>
    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AnimationState
    {
        public float length { get; internal set; }
        public float speed { get; set; } = 1;
        public float time { get; set; }
    }

    /// <summary>
    /// Keeps which clip plays and runs it on over frames, from its time at its speed, until it ends; it
    /// moves nothing.
    /// </summary>
    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>
        /// Stand-in only: the clip that plays, or null, for the host's screen.
        /// </summary>
        public string playingClip { get; private set; }

        public bool isPlaying { get { return playingClip != null; } }

        public AnimationState this[string name] { get { return states[name]; } }

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { length = clip.length };
        }

        public bool Play(string animation)
        {
            playingClip = animation;
            return true;
        }

        /// <summary>
        /// Stops and rewinds every clip.
        /// </summary>
        public void Stop()
        {
            playingClip = null;
            foreach (AnimationState state in states.Values)
                state.time = 0;
        }

        private void Update()
        {
            if (playingClip == null)
                return;
            AnimationState state = states[playingClip];
            state.time += Time.deltaTime * state.speed;
            if (state.time >= state.length || state.time <= 0)
                Stop();
        }
    }

    /// <summary>
    /// Keeps what plays and prints a line for each sound that starts.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("sound: " + clip.name);
        }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
    }

    public class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }
    }
}

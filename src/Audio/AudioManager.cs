/*
 * Keeps audio clips in named groups loaded from Resources and plays them through one AudioSource
 * per channel. Awake creates a source for each AudioSourceNames value and an empty group for each
 * AudioSoundsGroupNames value. LoadAudioSourceGroup replaces a group's list with Sounds built from
 * the clips under "Audio/<group>", either immediately or one frame later. The play methods look up
 * a clip by SoundNames across all groups; a sound whose group is not loaded yet resolves to null.
 * Every call needs Awake to have run, since the dictionary and the list are created there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Torvotor.Audio
{
    /// <summary>
    /// Clip names; a clip under Resources is known by its file name.
    /// </summary>
    public enum SoundNames
    {
        Background,
        Scream1,
        Scream2,
        Scream3,
        Impact1,
        Impact2,
        Impact3
    }

    public enum AudioSourceNames
    {
        Music,
        SoundEffect
    }

    /// <summary>
    /// Each group is loaded from the Resources folder "Audio/" + its name.
    /// </summary>
    public enum AudioSoundsGroupNames
    {
        Background,
        Screams,
        Impacts
    }

    [Serializable]
    public class Sound
    {
        public SoundNames soundName;
        public AudioClip audioClip;
    }

    [Serializable]
    public class AudioSoundsGroup
    {
        public AudioSoundsGroupNames groupName;
        public List<Sound> audioSourceList;
    }

    /// <summary>
    /// Plays loaded sounds through one AudioSource per AudioSourceNames.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        #region private field
        /// <summary>
        /// Filled in Awake with a key for every AudioSourceNames value.
        /// </summary>
        private Dictionary<AudioSourceNames, AudioSource> audioSources;
        /// <summary>
        /// One entry per group name, in enum order.
        /// </summary>
        private List<AudioSoundsGroup> audioSoundsGroups;
        #endregion

        #region scene methods
        private void Awake()
        {
            audioSources = new Dictionary<AudioSourceNames, AudioSource>();
            foreach (AudioSourceNames sourceName in Enum.GetValues(typeof(AudioSourceNames)))
            {
                // Both sources live on this GameObject.
                audioSources[sourceName] = gameObject.AddComponent<AudioSource>();
            }
            audioSoundsGroups = new List<AudioSoundsGroup>();
            foreach (AudioSoundsGroupNames groupName in Enum.GetValues(typeof(AudioSoundsGroupNames)))
            {
                audioSoundsGroups.Add(new AudioSoundsGroup { groupName = groupName, audioSourceList = new List<Sound>() });
            }
        }
        #endregion

        #region public methods
        public AudioSoundsGroup GetAudioSoundsGroup(AudioSoundsGroupNames groupName)
        {
            // Returns null for a name without a group, which cannot happen after Awake for a
            // defined enum value.
            return audioSoundsGroups.Find(g => g.groupName == groupName);
        }

        /// <summary>
        /// Fills the group with a Sound for each of its clips; async leaves it to the next frame.
        /// </summary>
        public void LoadAudioSourceGroup(AudioSoundsGroupNames groupName, bool async)
        {
            // With async the group stays empty until the next frame, so sounds played before then
            // get no clip.
            if (async)
                StartCoroutine(LoadAudioSourceGroupNextFrame(groupName));
            else
                LoadAudioSourceGroup(groupName);
        }

        public void PlayOneShot(SoundNames soundName, AudioSourceNames sourceName)
        {
            // A one-shot plays on top of whatever the source is already playing and leaves
            // source.clip unchanged.
            audioSources[sourceName].PlayOneShot(GetClip(soundName));
        }

        public void PlayLoop(SoundNames soundName, AudioSourceNames sourceName)
        {
            AudioSource source = audioSources[sourceName];
            // Replaces the source's current clip; the loop runs until Stop or another PlayLoop on
            // the same source.
            source.clip = GetClip(soundName);
            source.loop = true;
            source.Play();
        }

        public void Stop(AudioSourceNames sourceName)
        {
            audioSources[sourceName].Stop();
        }
        #endregion

        #region private methods
        private void LoadAudioSourceGroup(AudioSoundsGroupNames groupName)
        {
            List<Sound> sounds = new List<Sound>();
            foreach (AudioClip clip in Resources.LoadAll<AudioClip>("Audio/" + groupName))
            {
                // Enum.Parse throws on a clip name that is not a SoundNames member; that stops the
                // load, and the group keeps its previous list because it is replaced only at the
                // end.
                sounds.Add(new Sound { soundName = (SoundNames)Enum.Parse(typeof(SoundNames), clip.name), audioClip = clip });
            }
            // Replacing the list means a reload does not duplicate sounds.
            GetAudioSoundsGroup(groupName).audioSourceList = sounds;
        }

        private AudioClip GetClip(SoundNames soundName)
        {
            // Groups are searched in enum order, and the first matching sound wins.
            foreach (AudioSoundsGroup group in audioSoundsGroups)
            {
                Sound sound = group.audioSourceList.Find(s => s.soundName == soundName);
                if (sound != null)
                    return sound.audioClip;
            }
            return null;
        }

        private IEnumerator LoadAudioSourceGroupNextFrame(AudioSoundsGroupNames groupName)
        {
            // yield return null resumes on the next frame.
            yield return null;
            LoadAudioSourceGroup(groupName);
        }
        #endregion
    }
}

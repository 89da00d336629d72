using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Torvotor.Audio;

namespace Torvotor.RedHands.Audio
{
	/// <summary>
	/// Red hands audio manager.
	/// </summary>
	public class RedHandsAudioManager : AudioManager
	{
		/// <summary>
		/// The instance.
		/// </summary>
		private static RedHandsAudioManager instance;

		/// <summary>
		/// The _impact sounds.
		/// </summary>
		private List<SoundNames> _impactSounds;

		/// <summary>
		/// The _scream sounds.
		/// </summary>
		private List<SoundNames> _screamSounds;

		/// <summary>
		/// The is effects loaded.
		/// </summary>
		public bool EffectsLoaded { get; set; }

		/// <summary>
		/// The mute effects.
		/// </summary>
		private bool muteEffects;

		/// <summary>
		/// The current scream.
		/// </summary>
		private SoundNames CurrentScream;

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>The instance.</value>
		public static RedHandsAudioManager Instance
		{
			// The prefab is created lazily on first access and kept across scene loads so only one
			// manager exists.
			get
			{
				if(instance == null)
				{
					// Load the prefab from the Resources folder.
					instance = Instantiate(Resources.Load<RedHandsAudioManager>("Audio/AudioManager/RedHandsAudioManager"));
					
					// Set the name.
					instance.name = "AudioManager";

					//Make it persist.
					DontDestroyOnLoad(instance);
				}
				
				return instance;
			}
		}

		/// <summary>
		/// Gets the current scream lenght.
		/// </summary>
		/// <returns>The current scream lenght.</returns>
		public float GetCurrentScreamLenght()
		{
			// Muted callers get a fixed one second so any wait timed on the scream still ends.
			if(muteEffects)
				return 1.0f;
			// Find returns null when no scream has played or the lists were rebuilt without it,
			// and reading audioClip then throws.
			return GetAudioSoundsGroup(AudioSoundsGroupNames.Screams).audioSourceList.Find(p => p.soundName == CurrentScream).audioClip.length;
		}

		/// <summary>
		/// Plaies the random scream.
		/// </summary>
		public void PlayRandomScream()
		{
			if(muteEffects)
				return;
			// Random.Range with ints excludes the maximum, so with three screams the index is 0, 1
			// or 2; an empty or unbuilt list throws.
			CurrentScream = _screamSounds[Random.Range(0, _screamSounds.Count)];
			PlayOneShot(CurrentScream, AudioSourceNames.SoundEffect);
		}

		/// <summary>
		/// Plaies the random impact.
		/// </summary>
		public void PlayRandomImpact()
		{
			if(muteEffects)
				return;
			PlayOneShot(_impactSounds[Random.Range(0, _impactSounds.Count)], AudioSourceNames.SoundEffect);
		}

		/// <summary>
		/// Mutes the effects.
		/// </summary>
		/// <param name="mute">If set to <c>true</c> mute.</param>
		public void MuteEffects(bool mute)
		{
			muteEffects = mute;
		}

		/// <summary>
		/// Mutes the background music.
		/// </summary>
		/// <param name="mute">If set to <c>true</c> mute.</param>
		public void MuteBackgroundMusic(bool mute)
		{
			// Uses the static instance, so this fails if called before Instance was ever read.
			if(mute)
				instance.Stop(AudioSourceNames.Music);
			else
				instance.PlayLoop(SoundNames.Background, AudioSourceNames.Music);
		}

		/// <summary>
		/// Generates the sounds list.
		/// </summary>
		/// <param name="delay">Delay.</param>
		public void GenerateSoundsList(float delay = 0.0f)
		{
			// Stopping by name cancels a pending delayed build so repeated requests do not build
			// twice.
			StopCoroutine("GenerateSoudsListWithDelay");

			StartCoroutine("GenerateSoudsListWithDelay", delay);
		}

		/// <summary>
		/// Generates the soudslist.
		/// </summary>
		public void generateSoundsList()
		{
			// The lists are recreated, not appended, so calling this again never duplicates
			// entries.
			_screamSounds = new List<SoundNames>();
			_impactSounds = new List<SoundNames>();

			List<Sound> tempSoundList = GetAudioSoundsGroup(AudioSoundsGroupNames.Screams).audioSourceList;
			foreach(Sound s in tempSoundList)
			{
				_screamSounds.Add(s.soundName);
			}

			tempSoundList = GetAudioSoundsGroup(AudioSoundsGroupNames.Impacts).audioSourceList;
			foreach(Sound s in tempSoundList)
			{
				_impactSounds.Add(s.soundName);
			}
		}

		/// <summary>
		/// Generates the soudslist with delay.
		/// </summary>
		/// <returns>The soudslist with delay.</returns>
		/// <param name="delay">Delay.</param>
		private IEnumerator GenerateSoudsListWithDelay(float delay)
		{
			// With a delay of zero the build still waits for the next frame.
			yield return new WaitForSeconds(delay);
			generateSoundsList();
		}
	}
}

/*
 * Persistent singleton that sets texture quality from screen width and memory, loads the saved
 * Settings and starts the background music muted or not to match them. Instance creates a new
 * GameObject when none exists, and AddComponent runs Awake at once, so the setup finishes before
 * Instance returns.
 */
using Torvotor.RedHands.Audio;
using Torvotor.Audio;
using System;
using UnityEngine;

namespace Torvotor.RedHands.Utils
{
    public class GameManager : MonoBehaviour
    {
        private static GameManager _instance;

        public static GameManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject gameObj = new GameObject();
                    _instance = gameObj.AddComponent<GameManager>();
                    // DontDestroyOnLoad on the component keeps its whole GameObject across scene
                    // loads.
                    DontDestroyOnLoad(_instance);
                }
                return _instance;
            }
        }

        private Settings _settings;
        public Settings Settings { get { return _settings; } }

        public Action OnNoAdsPurchased;

        public void Awake()
        {
            // A second GameManager leaves the instance unchanged but still runs the setup below;
            // only the instance saves on destroy.
            if (_instance == null)
            {
                _instance = this;
                DontDestroyOnLoad(this);
            }
            this.gameObject.name = "GameManager";
            
            InitPerformancesSettings();
            LoadSettings();
            // Settings must load first, because the background sound reads Sounds.
            LoadBackgroundSound();
        }

        public void OnDestroy()
        {
            // A second GameManager's settings may be out of date, so it does not save over the instance's.
            if (_instance == this)
                _settings.Save();
        }

        private void InitPerformancesSettings()
        {
            // Needs a camera tagged MainCamera; systemMemorySize is in megabytes, and a limit of 1
            // drops the top mipmap, halving texture resolution.
            if (Camera.main.pixelWidth <= 1200 || SystemInfo.systemMemorySize < 700)
                QualitySettings.masterTextureLimit = 1;
            else
                QualitySettings.masterTextureLimit = 0;
        }

        private void LoadSettings()
        {
            // The Settings constructor reads PlayerPrefs and mutes effects, while background music
            // is handled in LoadBackgroundSound.
            _settings = new Settings();
        }

        private void LoadBackgroundSound()
        {
            RedHandsAudioManager.Instance.LoadAudioSourceGroup(AudioSoundsGroupNames.Background, false);
            RedHandsAudioManager.Instance.MuteBackgroundMusic(!_settings.Sounds);
        }
    }
}

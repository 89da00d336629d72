/*
 * Wraps a SettingsHelper kept in PlayerPrefs: the constructor loads it, or builds and saves
 * defaults (English, with all sounds and ads on) when none comes back. Each setter stores the
 * value, saves at once, applies any audio mute and then calls its change handler with the new
 * value. The constructor mutes only effects, leaving background music to GameManager.
 */
using Torvotor.RedHands.Audio;
using Torvotor.Utils;
using UnityEngine;

namespace Torvotor.RedHands.Utils
{
    public class Settings
    {
        /// <summary>
        /// Handlers get the new value boxed as object, such as a bool or a Languages value.
        /// </summary>
        public delegate void ChangeSettingsHandler(object arg);

        public ChangeSettingsHandler OnLanguageChanged;
        public ChangeSettingsHandler OnSoundsChanged;
        public ChangeSettingsHandler OnSoundEffectsChanged;
        public ChangeSettingsHandler OnAdsAllowedChanged;

        private SettingsHelper helper;

        public Settings()
        {
            // A null result takes the default path below.
            helper = SerializationExtensions.LoadFromPlayerPrefs<SettingsHelper>(Constants.SETTINGS_SERIALIZE_KEY);
            if (helper == null)
            {
                Debug.Log("New settings");
                helper = new SettingsHelper();
                helper.Language = Languages.English;
                helper.SoundEffects = true;
                helper.Sounds = true;
                helper.AdsAllowed = true;
                Save();
            }
            SetupAudioManager();
        }

        public Languages Language
        {
            get
            {
                return helper.Language;
            }
            set
            {
                helper.Language = value;
                Save();
                if (OnLanguageChanged != null)
                    OnLanguageChanged(helper.Language);
            }
        }

        public bool Sounds
        {
            get
            {
                return helper.Sounds;
            }
            set
            {
                helper.Sounds = value;
                // Muting is the inverse of the flag, so Sounds set to false mutes the music.
                RedHandsAudioManager.Instance.MuteBackgroundMusic(!value);
                Save();
                if (OnSoundsChanged != null)
                    OnSoundsChanged(helper.Sounds);
            }
        }

        public bool SoundEffects
        {
            get
            {
                return helper.SoundEffects;
            }
            set
            {
                helper.SoundEffects = value;
                RedHandsAudioManager.Instance.MuteEffects(!value);
                Save();
                if (OnSoundEffectsChanged != null)
                    OnSoundEffectsChanged(helper.SoundEffects);
            }
        }

        public bool AdsAllowed
        {
            get
            {
                return helper.AdsAllowed;
            }
            set
            {
                helper.AdsAllowed = value;
                // Unlike the sound setters, this setter changes no audio state.
                Save();
                if (OnAdsAllowedChanged != null)
                    OnAdsAllowedChanged(helper.AdsAllowed);
            }
        }

        /// <summary>
        /// Writes the whole helper under one key, so every setter rewrites all four fields.
        /// </summary>
        public void Save()
        {
            SerializationExtensions.SaveToPlayerPrefs(helper, Constants.SETTINGS_SERIALIZE_KEY);
        }

        private void SetupAudioManager()
        {
            RedHandsAudioManager.Instance.MuteEffects(!helper.SoundEffects);
        }
    }
}

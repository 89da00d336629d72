/*
 * Serializable record of the four saved settings that Settings reads and writes; ToString formats
 * all four values on one line.
 */
using System;

namespace Torvotor.RedHands.Utils
{
    [Serializable]
    public class SettingsHelper
    {
        public Languages Language;
        public bool Sounds;
        public bool SoundEffects;
        public bool AdsAllowed;

        public override string ToString()
        {
            return string.Format("[SettingsHelper: language: {0}, sounds: {1}. sound effects: {2}, ads allowed: {3}]", Language, Sounds, SoundEffects, AdsAllowed);
        }
    }

}

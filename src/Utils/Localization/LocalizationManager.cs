using UnityEngine;

namespace Torvotor.Utils.Localization
{
    /// <summary>
    /// Holds the language the texts are shown in; it starts as the system's language.
    /// </summary>
    public class LocalizationManager
    {
        private static LocalizationManager instance;

        public static LocalizationManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new LocalizationManager();
                return instance;
            }
        }

        public SystemLanguage Language { get; private set; }

        private LocalizationManager()
        {
            Language = Application.systemLanguage;
        }

        public void SetLanguage(SystemLanguage language)
        {
            Language = language;
        }
    }
}

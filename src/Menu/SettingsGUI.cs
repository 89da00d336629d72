/*
 * Wires the settings popup: AddEvents finds the language and sound buttons and hooks each panel
 * button to a handler. The sound toggles flip the stored setting and redraw the button from it.
 * The language button swaps between English and Polish and reloads the menu scene, and the other
 * buttons hide the panel or open store and studio pages.
 */
using Torvotor.RedHands.UI;
using Torvotor.RedHands.Utils;
using Torvotor.Utils.Localization;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Torvotor.RedHands.Menu
{
    public class SettingsGUI : MonoBehaviour
    {
        private SettingButton SoundsEffectsButton;
        private SettingButton SoundsButton;
        private LanguageButton LanguageButton;

        /// <summary>
        /// Reads the fields that FindButtons assigns, so AddEvents must run before this Awake;
        /// otherwise those fields are still null.
        /// </summary>
        protected void Awake()
        {
            SoundsEffectsButton.SetActive(GameManager.Instance.Settings.SoundEffects);
            SoundsButton.SetActive(GameManager.Instance.Settings.Sounds);
        }

        public void AddEvents() {
            FindButtons();

            LanguageButton.OnClick = LanguageClick;
            SoundsEffectsButton.OnClick = SoundsEffectsClick;
            SoundsButton.OnClick = SoundsClick;

            AddEventToButton(transform.Find("Panel/Exit"), ExitClick);
            AddEventToButton(transform.Find("Panel/About"), AboutClick);
            AddEventToButton(transform.Find("Panel/MoreApps"), MoreAppClick);
            AddEventToButton(transform.Find("Panel/Rate"), RateAppClick);
        }

        private void FindButtons() {
            LanguageButton = transform.Find("Panel/Language").GetComponent<LanguageButton>();
            SoundsEffectsButton = transform.Find("Panel/SoundsEffects").GetComponent<SettingButton>();
            SoundsButton = transform.Find("Panel/Sounds").GetComponent<SettingButton>();
        }

        private void AddEventToButton(Transform button, System.Action e) {
            button.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => e());
        }

        private void ExitClick() {
            gameObject.SetActive(false);
        }

        private void LanguageClick(LanguageButton button) {
            // Toggles between the two handled languages; any other stored language is left
            // unchanged, but the scene still reloads.
            if(GameManager.Instance.Settings.Language == Languages.English)
            {
                LocalizationManager.Instance.SetLanguage(SystemLanguage.Polish);
                GameManager.Instance.Settings.Language = Languages.Polish;
            }
            else if(GameManager.Instance.Settings.Language == Languages.Polish)
            {
                LocalizationManager.Instance.SetLanguage(SystemLanguage.English);
                GameManager.Instance.Settings.Language = Languages.English;
            }

            // Reloading recreates the menu, and MenuGUIController's static settingsActive is still
            // true, so the popup is shown again.
            SceneManager.LoadScene(Constants.MENU_SCENE_NAME);
        }

        private void SoundsClick(SettingButton button) {
            // The new value is the inverse of what the button shows. The Settings setter saves it
            // and mutes or unmutes, and then the button is redrawn from the stored value.
            GameManager.Instance.Settings.Sounds = !button.Active;
            button.SetActive(GameManager.Instance.Settings.Sounds);
        }

        private void SoundsEffectsClick(SettingButton button) {
            GameManager.Instance.Settings.SoundEffects = !button.Active;
            button.SetActive(GameManager.Instance.Settings.SoundEffects);
        }

        private void AboutClick() {
            Application.OpenURL(Constants.TORVOTOR_URL);
        }

        private void MoreAppClick() {
            Application.OpenURL(Constants.MORE_APP_URL);
        }

        private void RateAppClick() {
            Application.OpenURL(Constants.APP_URL);
        }
    }
}

/*
 * Wires the pause panel's buttons. The two setting toggles write the sound flags in GameManager's
 * settings, Exit and Continue hide the panel and raise OnDisable, Restart hides the popup and
 * restarts the GameController, and Quit loads the menu scene. AddEvents finds the buttons by path
 * and Awake reads them to show the stored settings, so AddEvents has to run before the object is
 * first activated.
 */
using Torvotor.RedHands.UI;
using Torvotor.RedHands.Utils;
using Torvotor.RedHands.Popup;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Torvotor.RedHands.Game
{

    public class PauseGUI : MonoBehaviour
    {
        /// <summary>
        /// Raised after the panel deactivates itself from either Exit or Continue, and both paths
        /// behave the same.
        /// </summary>
        public Action OnDisable;

        private SettingButton SoundsEffectsButton;

        private SettingButton SoundsButton;

        protected void Awake()
        {
            SoundsEffectsButton.SetActive(GameManager.Instance.Settings.SoundEffects);
            SoundsButton.SetActive(GameManager.Instance.Settings.Sounds);
        }

        public void AddEvents()
        {
            SoundsEffectsButton = transform.Find("Panel/SoundEffects").GetComponent<SettingButton>();
            SoundsButton = transform.Find("Panel/Sounds").GetComponent<SettingButton>();
            SoundsButton.OnClick = SoundsClick;
            SoundsEffectsButton.OnClick = SoundsEffectsClick;
            AddEventToButton(transform.Find("Panel/Exit"), ExitClick);
            AddEventToButton(transform.Find("Panel/Restart"), RestartClick);
            AddEventToButton(transform.Find("Panel/Continue"), ResumeClick);
            AddEventToButton(transform.Find("Panel/Quit"), QuitClick);
        }

        private void AddEventToButton(Transform button, Action e)
        {
            button.GetComponent<Button>().onClick.AddListener(e.Invoke);
        }

        private void ExitClick()
        {
            gameObject.SetActive(false);
            OnDisable?.Invoke();
        }

        private void SoundsClick(SettingButton button)
        {
            // The new value is the opposite of what the button shows now, and the button is then
            // redrawn from the stored setting so that the two stay in step.
            GameManager.Instance.Settings.Sounds = !button.Active;
            button.SetActive(GameManager.Instance.Settings.Sounds);
        }

        private void SoundsEffectsClick(SettingButton button)
        {
            GameManager.Instance.Settings.SoundEffects = !button.Active;
            button.SetActive(GameManager.Instance.Settings.SoundEffects);
        }

        private void RestartClick()
        {
            GetComponent<PopupController>().Hide();
            // Searches the parent and its children for the GameController, so the pause panel must
            // sit under the same parent as the game.
            transform.parent.GetComponentInChildren<GameController>().Restart();
        }

        private void QuitClick()
        {
            SceneManager.LoadScene("MenuScene");
        }

        private void ResumeClick()
        {
            gameObject.SetActive(false);
            OnDisable?.Invoke();
        }
    }
}

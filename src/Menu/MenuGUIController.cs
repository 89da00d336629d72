/*
 * Drives the main menu: Play waits out the hand's tap animation, shows the loading panel and loads
 * the game scene from the callback given to the full-screen ad call. Settings and Escape open
 * popups and lock the menu buttons until those popups close. The static flags outlive scene
 * reloads, so the splash flow runs only on the first menu load, and a settings popup left open is
 * shown again when the menu scene reloads.
 */
using Torvotor.RedHands.Popup;
using Torvotor.RedHands.Utils;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GleyPlugins.Torvotor;

namespace Torvotor.RedHands.Menu
{
    public class MenuGUIController : MonoBehaviour
    {
        /// <summary>
        /// True only until the first Awake in the process; because it is static, later loads of the
        /// menu scene skip the splash flow.
        /// </summary>
        private static bool afterAppStart = true;
        /// <summary>
        /// Static, so it survives the reload that SettingsGUI.LanguageClick triggers, and Init then
        /// reopens the settings popup.
        /// </summary>
        private static bool settingsActive;

        private PopupController SettingsPopup;
        private PopupController ExitPopup;

        private HandController HandController;
        private GameObject LoadingPanel;

        private float HandTapAnimationTime;
        private List<Button> Buttons;

        private void Awake()
        {
            if (afterAppStart)
            {
                afterAppStart = false;
                // Init is deferred until the splash-screen ad flow calls back; until then
                // SettingsPopup is null and Update ignores Escape.
                AdsManager.Instance.SplashScreenInit(Init, 0f, false, 30f);
            }
            else
            {
                Init();
            }
        }

        private void Init()
        {
            LoadingPanel = transform.Find("Canvas/Loading").gameObject;
            HandController = GetComponentInChildren<HandController>(true);
            // Collected once: GetComponentsInChildren without includeInactive gets only the
            // buttons active now, and the null checks in DisableButtons and EnableButtons skip any
            // destroyed since.
            Buttons = new List<Button>(GetComponentsInChildren<Button>());
            SetupSettingsPopup();
            SetupExitPopup();
            if(settingsActive)
            {
                SettingsPopup.Show();
                DisableButtons();
            }
        }

        private void Update()
        {
            // Escape closes settings first, then the exit popup, and opens the exit popup only
            // when neither is showing.
            if (SettingsPopup != null && Input.GetKeyDown(KeyCode.Escape))
            {
                if(SettingsPopup.IsActive)
                {
                    SettingsPopup.Hide();
                    settingsActive = false;
                    EnableButtons();
                }
                else if(ExitPopup.IsActive)
                {
                    ExitPopup.Hide();
                    EnableButtons();
                }
                else
                {
                    ExitPopup.Show();
                    DisableButtons();
                }
            }
        }

        public void OnPlayClick()
        {
            // A coroutine runs up to its first yield as soon as it starts, so this field is
            // already set when the wait reads it.
            HandTapAnimationTime = HandController.PlayTapAnimation();
            StartCoroutine(ChangeSceneAfterTapAnimation());
        }

        public void OnSettingsClick()
        {
            SettingsPopup.Show();
            settingsActive = true;
            DisableButtons();
        }

        public void OnHowToPlayClick()
        {
            SceneManager.LoadScene(Constants.TUTORIAL_SCENE_NAME);
        }

        private void SetupSettingsPopup()
        {
            SettingsPopup = transform.Find("SettingsPopup").gameObject.GetComponent<PopupController>();
            SettingsPopup.GetComponent<SettingsGUI>().AddEvents();
            // GetComponentInChildren returns the first Button found depth-first. That can also be
            // a LanguageButton or SettingButton, since both derive from Button, and clicking it
            // re-enables the menu.
            SettingsPopup.GetComponentInChildren<Button>().onClick.AddListener(() => { EnableButtons(); settingsActive = false; });
        }

        private void SetupExitPopup()
        {
            ExitPopup = transform.Find("ExitPopup").GetComponent<PopupController>();
            ExitPopup.GetComponent<ExitGUI>().AddEvents();
            ExitPopup.GetComponent<ExitGUI>().OnExit = () => { EnableButtons(); settingsActive = false; };
        }

        private void DisableButtons()
        {
            foreach (var button in Buttons)
            {
                if(button != null)
                    button.interactable = false;
            }
        }

        private void EnableButtons()
        {
            foreach (var button in Buttons)
            {
                if (button != null)
                    button.interactable = true;
            }
        }

        private IEnumerator ChangeSceneAfterTapAnimation()
        {
            yield return new WaitForSeconds(HandTapAnimationTime);
            LoadingPanel.SetActive(true);
            AdsManager.Instance.TryShowFullScreenAd(() => { SceneManager.LoadScene(Constants.GAME_SCENE_NAME); }, false);
        }
    }
}

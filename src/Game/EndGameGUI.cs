/*
 * Shows or hides the end-of-game panel, optionally turned upside down, and routes its buttons to
 * restart the game or load MenuScene, each only after a full-screen ad request completes.
 */
using GleyPlugins.Torvotor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Torvotor.RedHands.Game
{
    public class EndGameGUI : MonoBehaviour
    {
        #region events

        public void AddEvents()
        {
            // Buttons come in hierarchy order and indices 0 to 3 are read, so at least four child
            // buttons must exist or this throws.
            Button[] buttons = GetComponentsInChildren<Button>();
            buttons[0].onClick.AddListener(RestartClick);
            buttons[1].onClick.AddListener(ExitClick);
            buttons[2].onClick.AddListener(RestartClick);
            buttons[3].onClick.AddListener(ExitClick);
        }

        #endregion

        #region public methods

        public void Show(bool upsidedown = false)
        {
            if (upsidedown)
            {
                // Negating x and y turns the panel 180 degrees, used when the winner sits on the
                // top side.
                transform.localScale = new Vector3(-1, -1, 1);
            }
            else
            {
                transform.localScale = Vector3.one;
            }
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        #endregion

        #region private methods

        private void ExitClick()
        {
            AdsManager.Instance.TryShowFullScreenAd(() =>
            {
                SceneManager.LoadScene("MenuScene");
            }, false);
        }

        private void RestartClick()
        {
            AdsManager.Instance.TryShowFullScreenAd(() =>
            {
                GetComponentInParent<GameController>().Restart();
            }, false);
        }

        #endregion
    }
}

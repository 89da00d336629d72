/*
 * Runs the exit confirmation popup, where AddEvents finds the Yes, No and Exit buttons under Panel
 * and wires them. Yes quits the application, while No and Exit both raise OnExit and then hide the
 * popup through its PopupController.
 */
using Torvotor.RedHands.Popup;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Torvotor.RedHands.Menu
{
    public class ExitGUI : MonoBehaviour
    {

        public Action OnExit { get; set; }

        private Button YesButton;
        private Button NoButton; 
        private Button ExitButton;

        /// <summary>
        /// Has to be called once before the popup is used, since each further call adds another
        /// listener to every button.
        /// </summary>
        public void AddEvents()
        {
            FindButtons();
            AddEventToButton(YesButton, YesClick);
            AddEventToButton(NoButton, NoClick);
            AddEventToButton(ExitButton, ExitClick);
        }

        private void FindButtons()
        {
            YesButton = transform.Find("Panel/Yes").GetComponent<Button>();
            NoButton = transform.Find("Panel/No").GetComponent<Button>();
            ExitButton = transform.Find("Panel/Exit").GetComponent<Button>();
        }

        private void AddEventToButton(Button button, Action e)
        {
            button.onClick.AddListener(e.Invoke);
        }

        private void YesClick()
        {
            Application.Quit();
        }

        private void NoClick()
        {
            OnExit?.Invoke();
            GetComponent<PopupController>().Hide();
        }

        private void ExitClick()
        {
            OnExit?.Invoke();
            GetComponent<PopupController>().Hide();
        }
    }
}

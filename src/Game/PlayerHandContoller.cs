/*
 * Lets a player browse hands through a child HandsPanelController and then confirm a choice. Next
 * and Prev are passed straight to the panel. Choose stores the panel's selected hand, marks it as
 * chosen, disables all three buttons and raises OnChooseClick. Reset clears the stored hand and
 * re-enables and shows the buttons, which undoes the choice.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Torvotor.RedHands.Game.Helpers;

namespace Torvotor.RedHands.Game
{
    public class PlayerHandContoller : MonoBehaviour
    {
        #region Fields

        public System.Action OnChooseClick { get; set; }

        private HandsPanelController handPanel;

        private Button ChooseButton;
        private Button PrevButton;
        private Button NextButton;

        #endregion
        #region MonoBehaviour

        private void Awake()
        {
            handPanel = GetComponentInChildren<HandsPanelController>();

            FindButtons();

            AddEvents();
        }

        #endregion
        #region Public

        public void Reset()
        {
            // Hand returns null until ChooseClick runs again.
            _hand = null;
            NextButton.interactable = true;
            PrevButton.interactable = true;
            ChooseButton.interactable = true;
            ChooseButton.gameObject.SetActive(true);
            handPanel.Reset();
        }

        private Hand _hand;
        /// <summary>
        /// Null before any choice and after Reset, and otherwise the hand that was selected when
        /// Choose was clicked.
        /// </summary>
        public Hand Hand { get { return _hand; } }

        #endregion
        #region Private

        private void FindButtons()
        {
            ChooseButton = transform.Find("Button").GetComponent<Button>();
            PrevButton = transform.Find("PrevHandButton").GetComponent<Button>();
            NextButton = transform.Find("NextHandButton").GetComponent<Button>();
        }

        private void AddEvents()
        {
            ChooseButton.onClick.AddListener(ChooseClick);
            NextButton.onClick.AddListener(NextHandClick);
            PrevButton.onClick.AddListener(PrevHandClick);
        }

        private void DisableButtons()
        {
            ChooseButton.interactable = false;
            NextButton.interactable = false;
            PrevButton.interactable = false;
        }

        private void ChooseClick()
        {
            _hand = handPanel.GetSelectedHand();
            handPanel.SetAsChoosed();
            DisableButtons();
            // Raised last, so listeners find Hand already set and the buttons already disabled.
            OnChooseClick?.Invoke();
        }

        private void PrevHandClick()
        {
            handPanel.PrevHandClick();
        }

        private void NextHandClick()
        {
            handPanel.NextHandClick();
        }

        #endregion
    }
}

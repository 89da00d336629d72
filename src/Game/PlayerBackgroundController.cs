/*
 * Lets a player step through background sprites from a BackgroundModel and confirm one, and the
 * chosen sprite is read back through BackgroundColor. Awake finds the model, hand panel, tattoo
 * and buttons and wires the clicks. Setup then paints the current background and the player's
 * hand, with its tattoo if it has one. Choosing disables all three buttons, shows the Done marker
 * and raises OnChooseClick.
 */
using Torvotor.RedHands.Game.Helpers;
using Torvotor.RedHands.Model;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Torvotor.RedHands.Game
{
    public class PlayerBackgroundController : MonoBehaviour
    {
        public Action OnChooseClick { get; set; }

        private Button ChooseButton;
        private Button PrevButton;
        private Button NextButton;

        private HandPanelResizer handPanel;
        private TattooController tattoo;
        private Image background;

        private BackgroundModel model;
        /// <summary>
        /// Starts at 0 and moves by one on each Next or Prev click. It has no bounds here, so it
        /// can go below zero or past the last colour, and GetColor receives it unchanged.
        /// </summary>
        private int colorIndex;

        public Sprite BackgroundColor { get { return model.GetColor(colorIndex); } }


        private void Awake()
        {
            model = FindObjectOfType<BackgroundModel>();
            handPanel = GetComponentInChildren<HandPanelResizer>();
            // The true argument also searches inactive children, so the tattoo is found while
            // hidden, and FindObjects runs before Setup can call SetString.
            tattoo = GetComponentInChildren<TattooController>(true);
            background = transform.Find("Background").GetComponent<Image>();
            tattoo.FindObjects();
            FindButtons();
            AddEvents();
        }

        public void Setup(Hand hand)
        {
            SetBackground(model.GetColor(colorIndex));
            handPanel.SetHandSprite(hand.Sprite);
            if (hand.IsTattoo)
            {
                tattoo.SetString(hand.TattooString);
                tattoo.Show();
            }
            else
                tattoo.Hide();
        }

        private void FindButtons()
        {
            ChooseButton = transform.Find("ReadyButton").GetComponent<Button>();
            PrevButton = transform.Find("PrevBackgroundButton").GetComponent<Button>();
            NextButton = transform.Find("NextBackgroundButton").GetComponent<Button>();
        }

        private void AddEvents()
        {
            ChooseButton.onClick.AddListener(ChooseClick);
            NextButton.onClick.AddListener(NextBackgroundClick);
            PrevButton.onClick.AddListener(PrevBackgroundClick);
        }

        private void DisableButtons()
        {
            ChooseButton.interactable = false;
            NextButton.interactable = false;
            PrevButton.interactable = false;
        }

        private void SetBackground(Sprite sprite)
        {
            background.sprite = sprite;
        }

        private void SetAsChoosed()
        {
            transform.Find("Done").gameObject.SetActive(true);
        }

        private void ChooseClick()
        {
            // Nothing in this class re-enables the buttons, so a choice stays final for this
            // object.
            DisableButtons();
            SetAsChoosed();
            OnChooseClick?.Invoke();
        }

        private void NextBackgroundClick()
        {
            colorIndex += 1;
            SetBackground(model.GetColor(colorIndex));
        }

        private void PrevBackgroundClick()
        {
            colorIndex -= 1;
            SetBackground(model.GetColor(colorIndex));
        }
    }
}

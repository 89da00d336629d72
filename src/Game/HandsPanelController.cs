using Torvotor.RedHands.Game.Helpers;
using Torvotor.RedHands.Model;
using UnityEngine;

namespace Torvotor.RedHands.Game
{
    /// <summary>
    /// One player's hand browser: shows a hand of HandsModel in the chosen skin, with the skin panel for
    /// hands with skins and the tattoo and its letters for the tattoo hand.
    /// </summary>
    public class HandsPanelController : MonoBehaviour
    {
        #region private field
        private HandsModel model;
        private HandPanelResizer handPanel;
        private TattooController tattoo;
        private SkinPanelController skinPanel;
        private TattooPanelController tattooPanel;

        private int handIndex;
        private TypeHands skin;

        /// <summary>
        /// The hand's sprites hold a pair (hand, locked hand) for each skin in TypeHands order.
        /// </summary>
        private int SpriteIndex { get { return (int)skin * 2; } }
        #endregion

        #region scene methods
        private void Awake()
        {
            model = FindObjectOfType<HandsModel>();
            handPanel = GetComponentInChildren<HandPanelResizer>(true);
            tattoo = GetComponentInChildren<TattooController>(true);
            tattoo.FindObjects();
            skinPanel = GetComponentInChildren<SkinPanelController>(true);
            skinPanel.SetupPanel(this);
            tattooPanel = GetComponentInChildren<TattooPanelController>(true);
            tattooPanel.SetupPanel(tattoo);
        }

        private void Start()
        {
            ShowHand(0);
        }
        #endregion

        #region public methods
        public void NextHandClick()
        {
            ShowHand(handIndex + 1);
        }

        public void PrevHandClick()
        {
            ShowHand(handIndex - 1);
        }

        public void SetHandSkin(TypeHands skin)
        {
            this.skin = skin;
            handPanel.SetHandSprite(model.GetHand(handIndex)[SpriteIndex]);
        }

        public Hand GetSelectedHand()
        {
            Sprite[] sprites = model.GetHand(handIndex);
            bool isTattoo = model.CheckTattoo(handIndex);
            return new Hand(sprites[SpriteIndex], sprites[SpriteIndex + 1], isTattoo, isTattoo ? tattoo.GetTattoo() : null);
        }

        public void SetAsChoosed()
        {
            transform.Find("Done").gameObject.SetActive(true);
            skinPanel.Hide();
            tattooPanel.Hide();
        }

        public void Reset()
        {
            transform.Find("Done").gameObject.SetActive(false);
            ShowHand(0);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Shows the hand in the White skin; the skin panel is hidden first so it starts from White too.
        /// </summary>
        private void ShowHand(int index)
        {
            handIndex = index;
            SetHandSkin(TypeHands.White);
            skinPanel.Hide();
            if (model.CheckSkins(handIndex))
                skinPanel.Show();
            if (model.CheckTattoo(handIndex))
            {
                tattoo.Show();
                tattooPanel.Show();
            }
            else
            {
                tattoo.Hide();
                tattooPanel.Hide();
            }
        }
        #endregion
    }
}

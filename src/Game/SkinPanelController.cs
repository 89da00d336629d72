/*
 * Runs a skin picker for the hands: SetupPanel stores the hands panel, collects the child Images
 * as buttons and fills them from skins, with skins[3] as the current choice. A click swaps the
 * clicked button's sprite with the current one. The new choice is then mapped to a hand type and
 * passed to the hands panel. Hide restores the starting layout before hiding.
 */
using Torvotor.RedHands.Model;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Torvotor.RedHands.Game {
    public class SkinPanelController : MonoBehaviour {

        private HandsPanelController handsController;
        public Sprite[] skins;
        List<Image> buttonsImages;
        Sprite selectedSprite;

        public void Show() { gameObject.SetActive( true ); }
        public void Hide() {
            if (isActiveAndEnabled) {
                Reset();
                gameObject.SetActive( false );
            }
        }
        public void SetupPanel(HandsPanelController handsController) {
            this.handsController = handsController;
            buttonsImages = new List<Image>( GetComponentsInChildren<Image>( true ) );
            // The first Image found is dropped, so buttonsImages[i] lines up with skins[i] for the
            // rest.
            buttonsImages.RemoveAt( 0 );
            Reset();
        }
        /// <summary>
        /// skins needs at least four entries and at least one per button, or indexing throws.
        /// </summary>
        void Reset() {
            for (int i = 0; i < buttonsImages.Count; i++) {
                buttonsImages[i].sprite = skins[i];
            }
            selectedSprite = skins[3];
        }
        /// <summary>
        /// If buttons show A, B, C and the current choice is D, SwapSprites(1) makes B the choice
        /// and shows A, D, C.
        /// </summary>
        void SwapSprites(int param) {
            Sprite sprite = selectedSprite;
            selectedSprite = buttonsImages[param].sprite;
            buttonsImages[param].sprite = sprite;
        }
        TypeHands GetSelectedHand() {
            // The hand type comes from the first letter of the sprite's name, and any other letter
            // falls back to White.
            switch ( selectedSprite.name[0].ToString() ) {
                case "w": return TypeHands.White;
                case "d": return TypeHands.Dark;
                case "r": return TypeHands.Red;
                case "y": return TypeHands.Yellow;
                default: return TypeHands.White;
            }
        }
        public void SkinClick(int param) {
            SwapSprites( param );
            handsController.SetHandSkin( GetSelectedHand() );
        }
    }
}

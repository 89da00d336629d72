/*
 * Wires a panel of input fields to a TattooController. SetupPanel stores the controller and
 * subscribes one handler per field, so each edit to field n rewrites letter n of the tattoo with
 * the field's full text. Each call to SetupPanel adds another set of listeners.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Torvotor.RedHands.Game {
    public class TattooPanelController : MonoBehaviour {

        TattooController tattooController;

        public void Show() { gameObject.SetActive( true ); }
        public void Hide() {
            if (isActiveAndEnabled) {
                gameObject.SetActive( false );
            }
        }
        public void SetupPanel(TattooController tattooController) {
            this.tattooController = tattooController;
            AddEvents();
        }
        void AddEvents() {
            // Needs at least four fields, and their order in the hierarchy decides which letter
            // each one controls.
            InputField[] inputFields = GetComponentsInChildren<InputField>();
            inputFields[0].onValueChanged.AddListener( FirstLetterChanged );
            inputFields[1].onValueChanged.AddListener( SecondLetterChanged );
            inputFields[2].onValueChanged.AddListener( ThirdLetterChanged );
            inputFields[3].onValueChanged.AddListener( FourthLetterChanged );
        }
        void FirstLetterChanged(string value) {
            tattooController.SetLetter( value, 0 );
        }
        void SecondLetterChanged(string value) {
            tattooController.SetLetter( value, 1 );
        }
        void ThirdLetterChanged(string value) {
            tattooController.SetLetter( value, 2 );
        }
        void FourthLetterChanged(string value) {
            tattooController.SetLetter( value, 3 );
        }
    }
}

/*
 * Shows a tattoo as a row of child Text letters. FindObjects must run first to collect them.
 * Letters are then set all at once or by index, and GetTattoo joins them back in order.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Torvotor.RedHands.Game {
    public class TattooController : MonoBehaviour {

        Text[] letters;

        public void FindObjects() {
            letters = GetComponentsInChildren<Text>();
        }
        /// <summary>
        /// str needs at least one character per letter, or indexing throws, and extra characters
        /// are ignored.
        /// </summary>
        public void SetString(string str) {
            for (int i = 0; i < letters.Length; i++) {
                letters[i].text = str[i].ToString();
            }
        }
        public void SetLetter(string letter, int index) {
            letters[index].text = letter;
        }
        public void Show() { gameObject.SetActive( true ); }
        public void Hide() {
            if (isActiveAndEnabled) {
                gameObject.SetActive( false );
            }
        }
        public string GetTattoo() {
            string tattoo = string.Empty;
            foreach (Text l in letters) {
                tattoo += l.text;
            }
            return tattoo;
        }
    }
}

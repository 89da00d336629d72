/*
 * Marks used dodges on the dot Images found under this object, inactive ones included. SetCount
 * colors one dot with COUNTER_COLOR, and Reset turns them all white again.
 */
using Torvotor.RedHands.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Torvotor.RedHands.Game
{
    /// <summary>
    /// Three dots; a used dodge marks its dot with the counter color.
    /// </summary>
    public class DodgeCounter : MonoBehaviour
    {
        private Image[] dots;

        private void Awake()
        {
            dots = GetComponentsInChildren<Image>(true);
        }

        public void Reset()
        {
            foreach (Image dot in dots)
            {
                dot.color = Color.white;
            }
        }

        public void SetCount(int count)
        {
            // Zero-based: count 0 marks the first dot, and a count past the last dot throws.
            dots[count].color = Constants.COUNTER_COLOR;
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}

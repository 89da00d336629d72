using UnityEngine;

namespace Torvotor.RedHands.Popup
{
    /// <summary>
    /// Shows and hides the popup's GameObject.
    /// </summary>
    public class PopupController : MonoBehaviour
    {
        public bool IsActive { get { return gameObject.activeSelf; } }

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

using UnityEngine;
using UnityEngine.UI;

namespace Torvotor.RedHands.Game
{
    /// <summary>
    /// The hand object: shows a hand sprite in its Image.
    /// </summary>
    public class HandPanelResizer : MonoBehaviour
    {
        public Image Image { get { return GetComponent<Image>(); } }

        public void SetHandSprite(Sprite sprite)
        {
            Image.sprite = sprite;
        }

        public void SetZ(float z)
        {
            Vector3 position = transform.localPosition;
            position.z = z;
            transform.localPosition = position;
        }
    }
}

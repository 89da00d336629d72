/*
 * Makes the background's height follow the canvas width.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Torvotor.RedHands.Utils
{
    public class BackgroundResizer : MonoBehaviour
    {
        private void Awake()
        {
            RectTransform canvasTransform = GetComponentInParent<Canvas>().GetComponent<RectTransform>();           
            RectTransform backgroundTransform = GetComponent<RectTransform>();
            // sizeDelta is relative to the anchors: an x of 0 keeps the anchors' width, and y adds
            // the canvas width to their vertical span.
            backgroundTransform.sizeDelta = new Vector2(0, canvasTransform.rect.width);
        }
    }
}

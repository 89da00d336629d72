/*
 * On Start, moves one vertical edge of this RectTransform by half the canvas height, chosen by
 * type. With anchors stretched over the canvas, Bottom leaves the lower half and Top leaves the
 * upper half.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Torvotor.RedHands.Utils
{
    public class CanvasResizer : MonoBehaviour
    {

        public enum Type
        {
            Top,
            Bottom,
        }

        public Type type;

        private void Start()
        {
            switch(type)
            {
                case Type.Bottom:
                    ScaleBottom();
                    break;
                case Type.Top:
                    ScaleTop();
                    break;
                default:
                    break;
            }
        }

        private void ScaleBottom()
        {
            Vector2 offset = GetComponent<RectTransform>().offsetMax;
            // With a 1920-high canvas, the top edge sits 960 below the top anchor.
            offset.y = -GetComponentInParent<Canvas>().GetComponent<RectTransform>().rect.height / 2;
            GetComponent<RectTransform>().offsetMax = offset;
        }

        private void ScaleTop()
        {
            Vector2 offset = GetComponent<RectTransform>().offsetMin;
            // With the same 1920-high canvas, the bottom edge sits 960 above the bottom anchor.
            offset.y = GetComponentInParent<Canvas>().GetComponent<RectTransform>().rect.height / 2;
            GetComponent<RectTransform>().offsetMin = offset;
        }
    }
}

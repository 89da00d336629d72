/*
 * At Start, builds a row of evenly spaced dot prefabs across the canvas: one at the centre and
 * pairs mirrored to the left and right.
 */
using UnityEngine;

namespace Torvotor.RedHands.Utils
{
    public class LineGenerator : MonoBehaviour
    {
        public GameObject prefab;
        float width;
        public void Start()
        {
            RectTransform rect = prefab.GetComponent<RectTransform>();
            width = rect.sizeDelta.x;
            float canvasWidth = GetComponentInParent<Canvas>().GetComponent<RectTransform>().sizeDelta.x;
            // Example: a canvas 1080 wide, dots 20 wide and a gap of 10 give 1080/30/2 = 18 pairs
            // at ±30 to ±540. A fractional count rounds up, since the loop runs while i is below
            // it.
            float iterLenth = (canvasWidth / (width + Constants.DOT_SPACE) / 2);

            GameObject startDot = Instantiate(prefab);
            // SetParent keeps the world position by default, so scale and local position are reset
            // after it.
            startDot.transform.SetParent(transform);
            startDot.transform.localScale = Vector3.one;
            startDot.transform.localPosition = Vector3.zero;

            float distance = width + Constants.DOT_SPACE;
            Vector3 translate = Vector3.zero;

            for (int i = 0; i < iterLenth; i++) {
                // Reassigned on each pass, which undoes the sign flip below before the next pair.
                translate.x = distance;
                GameObject circle = Instantiate(prefab);
                circle.transform.SetParent(transform);
                circle.transform.localScale = Vector3.one;
                circle.transform.localPosition = translate;

                GameObject circle2 = Instantiate(prefab);
                circle2.transform.SetParent(transform);
                circle2.transform.localScale = Vector3.one;
                translate.x = -translate.x;
                circle2.transform.localPosition = translate;

                distance += width + Constants.DOT_SPACE;
            }
        }
    }
}

/*
 * Plays the HandTapAnimation clip on this object's Animation component and returns that clip's
 * length in seconds, so the caller knows how long it runs.
 */
using UnityEngine;

namespace Torvotor.RedHands.Menu
{
    public class HandController : MonoBehaviour
    {
        private const string ANIMATION_NAME = "HandTapAnimation";

        private Animation animation;

        private void Awake()
        {
            animation = GetComponent<Animation>();
        }

        public float PlayTapAnimation()
        {
            animation.Play(ANIMATION_NAME);
            return animation[ANIMATION_NAME].length;
        }
    }
}

/*
 * Drives one hand's Animation and scale. Attack and Dodge play their clips forward from the start,
 * ReturnToDefaultPosition plays a clip backward from its end, and MoveToDefaultPosition stops
 * playback and snaps back to the position recorded in Awake. Hide and Show scale the hand over
 * HIDE_HAND_ANIMAITION_DURATION, each cancelling any scale in progress. The Canvas override
 * sorting can be switched on or off.
 */
using System.Collections;
using Torvotor.RedHands.Utils;
using UnityEngine;

namespace Torvotor.RedHands.Game
{
    /// <summary>
    /// Plays the player's hand clips (named by Constants) and scales the hand out and in on a swap.
    /// </summary>
    public class HandAnimationController : MonoBehaviour
    {
        #region public field
        /// <summary>
        /// Length of the attack clip: the hit window.
        /// </summary>
        public const float ANIMATION_LENGHT = 0.3f;
        public const float RETURN_FROM_DODGE_LENGHT = 0.3f;
        #endregion

        #region private field
        private Animation handAnimation;
        private Canvas canvas;
        private Vector3 defaultPosition;
        #endregion

        #region scene methods
        private void Awake()
        {
            handAnimation = GetComponent<Animation>();
            canvas = GetComponent<Canvas>();
            // Recorded before any clip moves the hand.
            defaultPosition = transform.localPosition;
        }
        #endregion

        #region public methods
        public void Attack()
        {
            Play(Constants.ATTACK_ANIMATION_NAME, 1, 0);
        }

        public void Dodge()
        {
            Play(Constants.DODGE_ANIMATION_NAME, 1, 0);
        }

        /// <summary>
        /// Plays back to its start the clip that took the hand out.
        /// </summary>
        public void ReturnToDefaultPosition(bool isAttacker)
        {
            string clip = isAttacker ? Constants.ATTACK_ANIMATION_NAME : Constants.MOVE_TO_DEFAULT_POSITION_ANIMATION_NAME;
            // Speed -1 starting at the clip's length plays it from end to start; a 0.3 s attack
            // clip rewinds over 0.3 s.
            Play(clip, -1, handAnimation[clip].length);
        }

        public void MoveToDefaultPosition()
        {
            handAnimation.Stop();
            transform.localPosition = defaultPosition;
        }

        public void Hide()
        {
            // Stopping first keeps a Hide and a Show from scaling at the same time.
            StopAllCoroutines();
            StartCoroutine(Scale(1, 0));
        }

        public void Show()
        {
            StopAllCoroutines();
            StartCoroutine(Scale(0, 1));
        }

        public void EnableOverrideSorting()
        {
            canvas.overrideSorting = true;
        }

        public void DisableOverrideSorting()
        {
            canvas.overrideSorting = false;
        }
        #endregion

        #region private methods
        private void Play(string clip, float speed, float time)
        {
            handAnimation[clip].speed = speed;
            handAnimation[clip].time = time;
            handAnimation.Play(clip);
        }

        private IEnumerator Scale(float from, float to)
        {
            float time = 0;
            // On the last frame time / duration can exceed 1, but Mathf.Lerp clamps t, so the
            // scale ends exactly at `to`.
            while (time < Constants.HIDE_HAND_ANIMAITION_DURATION)
            {
                time += Time.deltaTime;
                transform.localScale = Vector3.one * Mathf.Lerp(from, to, time / Constants.HIDE_HAND_ANIMAITION_DURATION);
                yield return null;
            }
        }
        #endregion
    }
}

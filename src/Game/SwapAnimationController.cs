/*
 * Plays the role-swap animation on this object and a separate line transform. The two child images
 * fade from clear to green and red, both transforms rotate to 180 or 0 degrees, and then the
 * images fade back to clear. SwapPlayers stops any running step and starts FadeOut, which chains
 * Rotate, which in turn chains FadeIn, each started by name. Setup must supply the line before a
 * swap reaches Rotate, and Start fills the image array first.
 */
using Torvotor.RedHands.Utils;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Torvotor.RedHands.Game
{
    public class SwapAnimationController : MonoBehaviour
    {
        private Transform line;
        private bool attackerOnBottom;

        private Image[] images;

        /// <summary>
        /// Index 0 is the defender and 1 the attacker, in GetComponentsInChildren order, which puts
        /// an Image on this object itself first.
        /// </summary>
        private Image Attacker { get { return images[1]; } }
        private Image Defender { get { return images[0]; } }

        private void Start()
        {
            images = GetComponentsInChildren<Image>();
        }

        public void Setup(Transform line)
        {
            this.line = line;
        }

        public void SwapPlayers(bool attackerOnBottom)
        {
            this.attackerOnBottom = attackerOnBottom;
            // Stopping all coroutines breaks the current chain at whatever step it has reached.
            // The new swap then restarts its colours from clear and its rotation from the angle
            // already reached.
            StopAllCoroutines();
            StartCoroutine("FadeOut");
        }

        private IEnumerator FadeIn()
        {
            float ElapsedTime = 0.0f;
            float TotalTime = Constants.FADE_DURATION;

            while (ElapsedTime < TotalTime)
            {
                ElapsedTime += Time.deltaTime;
                Defender.color = Color.Lerp(Constants.GREEN, Color.clear, (ElapsedTime / TotalTime));
                Attacker.color = Color.Lerp(Constants.RED, Color.clear, (ElapsedTime / TotalTime));
                yield return null;
            }
        }

        private IEnumerator FadeOut()
        {
            float ElapsedTime = 0.0f;
            float TotalTime = Constants.FADE_DURATION;

            while (ElapsedTime < TotalTime)
            {
                ElapsedTime += Time.deltaTime;
                Defender.color = Color.Lerp(Color.clear, Constants.GREEN, (ElapsedTime / TotalTime));
                Attacker.color = Color.Lerp(Color.clear, Constants.RED, (ElapsedTime / TotalTime));
                yield return null;
            }
            StartCoroutine("Rotate");
        }

        private IEnumerator Rotate()
        {
            // The angle is read fresh on each swap, so an interrupted swap rotates on from its
            // partial angle, and because Mathf.Lerp clamps, the last frame lands exactly on the
            // target.
            float startAngle = transform.eulerAngles.z;
            // Turns on to 180 when the attacker was on the bottom, else to 360 (0), so a swap that
            // cuts another short still ends level.
            float targetAngle = attackerOnBottom ? 180 : 360;

            float ElapsedTime = 0.0f;
            float TotalTime = Constants.SWAP_DURATION;

            while (ElapsedTime < TotalTime)
            {
                ElapsedTime += Time.deltaTime;
                // Modulo keeps z within 0 to 360 when the angles reach a full turn, e.g.
                // 180→360 ends at 0.
                float rotateZ = (Mathf.Lerp(startAngle, targetAngle, ElapsedTime / TotalTime)) % 360;
                Vector3 rotation = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, rotateZ);
                transform.eulerAngles = rotation;
                line.eulerAngles = rotation;
                yield return null;
            }
            StartCoroutine("FadeIn");
        }
    }
}

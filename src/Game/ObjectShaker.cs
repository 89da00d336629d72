/*
 * Jitters this object's rotation for a short time after Shake is called. Shake sets the intensity
 * and decay, and Update applies and reduces them once per frame. When the intensity runs out, the
 * last jittered rotation stays in place until StopShake restores the rotation captured in Awake.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Torvotor.RedHands.Game
{
    public class ObjectShaker : MonoBehaviour
    {
        private Vector3 originPosition;
        private Quaternion originRotation;
        private float shake_decay;
        private float shake_intensity;
        private Quaternion cachedQuaterion = new Quaternion();

        private void Awake()
        {
            originPosition = this.transform.position;
            originRotation = this.transform.rotation;
        }

        private void Update()
        {
            if (shake_intensity > 0)
            {
                // Offsets the raw quaternion z component, not an Euler angle, by up to ±0.2 ×
                // intensity, which is ±0.08 on the first frame with the starting 0.4 and shrinks
                // after that.
                cachedQuaterion.z = originRotation.z + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .2f;
                this.transform.rotation = cachedQuaterion;
                // With a start of 0.4 and a step of 0.02, the shake lasts about 20 frames before
                // the intensity reaches zero.
                shake_intensity -= shake_decay;
            }
        }

        public void StopShake()
        {
            shake_intensity = 0.0f;
            this.transform.rotation = originRotation;        
        }

        public void Shake()
        {
            // Shake copies x, y and w because Update only writes z, so Shake has to run before
            // Update uses the cached quaternion.
            cachedQuaterion.x = originRotation.x;
            cachedQuaterion.y = originRotation.y;
            cachedQuaterion.w = originRotation.w;            
            shake_intensity = .4f;
            shake_decay = 0.02f;
        }

        IEnumerator ShakeCoroutine()
        {
            while (shake_intensity > 0)
            {
                cachedQuaterion.z = originRotation.z + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .2f;
                this.transform.rotation = cachedQuaterion;
                shake_intensity -= shake_decay;
                yield return null;
            }
        }
    }
}

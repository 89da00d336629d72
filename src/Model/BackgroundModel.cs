/*
 * Hands out background sprites by index, wrapping any integer into the list's range; backgrounds
 * must not be empty, since the wrap divides by its count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Torvotor.RedHands.Model
{
    public class BackgroundModel : MonoBehaviour
    {

        public List<Sprite> backgrounds;

        public Sprite GetColor(int index) {
            PrepareIndex(ref index);
            if (index < 0 && index >= backgrounds.Count) {
                Debug.LogError("Wrong index: " + index);
                return backgrounds[0];
            }
            return backgrounds[index];
        }

        private void PrepareIndex(ref int index) {
            // C# % keeps the dividend's sign: with 5 sprites, -7 gives -2, which becomes 3.
            index %= backgrounds.Count;
            if (index < 0) {
                index += backgrounds.Count;
            }
        }
    }
}

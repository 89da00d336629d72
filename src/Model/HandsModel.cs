/*
 * Holds sixteen inspector-set sprite arrays for hands and answers lookups by any integer index,
 * wrapping the index into range. Awake gathers the arrays into one list in order and records which
 * indices hold more than two sprites, and CheckSkins then tests against that record.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Torvotor.RedHands.Model
{
    public class HandsModel : MonoBehaviour
    {
        [HideInInspector]
        public List<int> handsWithSkins;
        [HideInInspector]
        public const int handWithTatoo = 15;

        public Sprite[] Hand1;
        public Sprite[] Hand2;
        public Sprite[] Hand3;
        public Sprite[] Hand4;
        public Sprite[] Hand5;
        public Sprite[] Hand6;
        public Sprite[] Hand7;
        public Sprite[] Hand8;
        public Sprite[] Hand9;
        public Sprite[] Hand10;
        public Sprite[] Hand11;
        public Sprite[] Hand12;
        public Sprite[] Hand13;
        public Sprite[] Hand14;
        public Sprite[] Hand15;
        public Sprite[] Hand16;

        private List<Sprite[]> hands;

        private void Awake() {
            SetupHands();
            FindHandsWithSkins();
        }

        public bool CheckSkins(int index) {
            PrepareIndex(ref index);
            return handsWithSkins.Contains(index);
        }

        public bool CheckTattoo(int index) {
            PrepareIndex(ref index);
            // Index 15 is the sixteenth entry, Hand16, and the string overload matches the name
            // "hand16".
            return index == handWithTatoo;
        }

        public bool CheckTattoo(string name) {
            return name == "hand16";
        }

        public Sprite[] GetHand(int index) {
            PrepareIndex(ref index);
            return hands[index];
        }

        private void PrepareIndex(ref int index) {
            // With 16 hands, 17 becomes 1, and -1 stays -1 here and then becomes 15.
            index %= hands.Count;
            if(index < 0) {
                index += hands.Count;
            }
        }

        private void SetupHands() {
            // The order of Add calls fixes each index: Hand1 is 0 and Hand16 is 15.
            hands = new List<Sprite[]>();
            hands.Add(Hand1);
            hands.Add(Hand2);
            hands.Add(Hand3);
            hands.Add(Hand4);
            hands.Add(Hand5);
            hands.Add(Hand6);
            hands.Add(Hand7);
            hands.Add(Hand8);
            hands.Add(Hand9);
            hands.Add(Hand10);
            hands.Add(Hand11);
            hands.Add(Hand12);
            hands.Add(Hand13);
            hands.Add(Hand14);
            hands.Add(Hand15);
            hands.Add(Hand16);
        }

        private void FindHandsWithSkins() {
            for (int i = 0; i < hands.Count; i++) {
                // Only arrays with more than two sprites count; the indices are appended, so
                // handsWithSkins must exist before Awake.
                if(hands[i].Length > 2)
                    handsWithSkins.Add(i);
            }
        }

    }
}

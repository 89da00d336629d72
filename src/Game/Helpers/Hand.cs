using System;
using UnityEngine;

namespace Torvotor.RedHands.Game.Helpers
{
    /// <summary>
    /// A chosen hand: its sprite, the sprite shown while it is locked and, for the tattoo hand, its
    /// letters.
    /// </summary>
    [Serializable]
    public class Hand
    {
        public Sprite Sprite;
        public Sprite Locked;
        public bool IsTattoo;
        public string TattooString;

        public Hand(Sprite sprite, Sprite locked, bool isTattoo, string tattooString)
        {
            Sprite = sprite;
            Locked = locked;
            IsTattoo = isTattoo;
            TattooString = tattooString;
        }
    }
}

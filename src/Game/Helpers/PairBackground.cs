/*
 * Holds a pair of sprites, one for the player's background and one for the opponent's, which are
 * set only through the constructor.
 */
using UnityEngine;

namespace Torvotor.RedHands.Game.Helpers
{
    public struct PairBackground
    {
        public PairBackground(Sprite myBg, Sprite opponentBg) : this()
        {
            MyBackground = myBg;
            OpponentBackground = opponentBg;
        }

        public Sprite MyBackground { get; private set; }

        public Sprite OpponentBackground { get; private set; }
    }
}

namespace Torvotor.RedHands.Game.Helpers
{
    /// <summary>
    /// Pairs the hand of this player with the opponent's; immutable once built.
    /// </summary>
    public struct PairHand
    {
        public PairHand(Hand myHand, Hand opponentHand) : this()
        {
            MyHand = myHand;
            OpponentHand = opponentHand;
        }

        public Hand MyHand { get; private set; }

        public Hand OpponentHand { get; private set; }
    }
}

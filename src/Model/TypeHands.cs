namespace Torvotor.RedHands.Model
{
    /// <summary>
    /// Skins in the order of a hand's sprite pairs in HandsModel: each skin is a pair of hand and
    /// locked hand.
    /// </summary>
    public enum TypeHands
    {
        White,
        Dark,
        Red,
        Yellow
    }
}

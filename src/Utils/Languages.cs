namespace Torvotor.RedHands.Utils
{
    public enum Languages
    {
        English,
        Polish
    }
}

namespace BoardController
{
    public enum CardType
    {
        Red = 0,
        Yellow = 1,
        Green = 2
    }
}

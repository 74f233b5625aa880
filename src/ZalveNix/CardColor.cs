namespace ZalveNix
{
    /// <summary>
    /// The colour block a card belongs to in CardStore.
    /// </summary>
    public enum CardColor
    {
        Red,
        Blue,
        Green,
        Purple,
        Yellow
    }
}

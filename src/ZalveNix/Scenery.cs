namespace ZalveNix
{
    /// <summary>
    /// A card's preferred scenery. EnvironmentController indexes a slot array with (int)scenery, so
    /// the real sceneries must stay 0..2 and None must lie outside that range.
    /// </summary>
    public enum Scenery
    {
        None = -1,
        Forest = 0,
        Sea = 1,
        SpringFestival = 2
    }
}

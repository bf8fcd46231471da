public static class GameMode
{
    /// <summary>
    /// The mode the level select started: 0 industrial, 1 night city.
    /// </summary>
    public static int gameModes;
}

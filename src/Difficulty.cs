namespace MemorySpeed
{
    /// <summary>
    /// The levels offered on the main menu; MainPage passes the name in Board's URI and Settings
    /// derives the board size and match display time from it.
    /// </summary>
    public enum Difficulty
    {
        Easy,
        Normal,
        Hard
    }
}

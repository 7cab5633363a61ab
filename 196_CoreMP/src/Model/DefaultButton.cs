namespace Core.MP.Model
{
    /// <summary>
    /// Which of up to three dialog buttons is the default.
    /// </summary>
    public enum DefaultButton
    {
        Button1 = 0,
        Button2 = 1,
        Button3 = 2
    }
}

namespace Core.MP.Model
{
    /// <summary>
    /// Display format of a calculation box; Text is the default.
    /// </summary>
    public enum CalcBoxFormat
    {
        Text = 0,
        Currency,
        Rate,
        Number
    }
}

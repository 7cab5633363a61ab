namespace Core.Data
{
    /// <summary>
    /// How a report section repeats, as stored in its iterative attribute: No for a section that
    /// does not repeat; any other value makes the section iterative.
    /// </summary>
    public enum Iterative
    {
        No,
        ByVariation
    }
}

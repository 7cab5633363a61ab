namespace Jalterel.Core.Project
{
    /// <summary>
    /// None is 0. Coverage is the only translation.
    /// </summary>
    public enum TranslateEnum
    {
        None = 0,
        Coverage = 1,
        // Named by 256 (Shared.Forms) for a member this enum holds under another name; added at the end as the same number, no number moved.
        CoverageDescription = Coverage
    }
}

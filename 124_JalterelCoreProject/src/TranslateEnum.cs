namespace Jalterel.Core.Project
{
    /// <summary>
    /// None is 0. Coverage is the only translation.
    /// </summary>
    public enum TranslateEnum
    {
        None = 0,
        Coverage = 1
    }
}

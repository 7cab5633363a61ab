namespace Jalterel.Core.Project
{
    /// <summary>
    /// Explicit values 0 to 5.
    /// </summary>
    public enum TransferItemType
    {
        Item = 0,
        Note = 1,
        Image = 2,
        Sound = 3,
        Header = 4,
        TopLevelHeader = 5
    }
}

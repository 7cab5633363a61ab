namespace Core.Sys
{
    /// <summary>
    /// The number of a tag name, as XMLTagStrings hands it out: the index of the name in its
    /// tables. Element stores it in two bytes in its attribute pool, so it is ushort-sized.
    /// </summary>
    public enum XMLTag : ushort
    {
    }
}

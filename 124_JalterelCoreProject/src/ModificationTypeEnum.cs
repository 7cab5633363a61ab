namespace Jalterel.Core.Project
{
    /// <summary>
    /// The lowercase names are what ToString yields. Renaming them changes any text built from
    /// them.
    /// </summary>
    public enum ModificationTypeEnum
    {
        depreciation,
        price

    }
}

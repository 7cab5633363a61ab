namespace Jalterel.Core.Project
{
    /// <summary>
    /// The lowercase names are what ToString yields. Renaming them changes any text built from
    /// them.
    /// </summary>
    public enum ModificationTypeEnum
    {
        depreciation,
        price,
        // Named by Ixrerio.Busi.Transfer's TransferExtensions (the split history entries a summary item keeps),
        // which no version of the enum held; added at the end, no number moved.
        Split

    }
}

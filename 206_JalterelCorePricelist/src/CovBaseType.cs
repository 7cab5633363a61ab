namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Coverage base. PlaceHolder does not denote real coverage.
    /// </summary>
    public enum CovBaseType
    {
        Structural = 0,
        OtherStructures = 1,            
        Contents = 2,
        PlaceHolder = 3,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        Coverage = 4
    }
}

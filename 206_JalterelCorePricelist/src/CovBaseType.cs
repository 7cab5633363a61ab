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
        PlaceHolder = 3
    }
}

namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// ZENLELIX code entry containing its phases.
    /// </summary>
    public interface ICSICodeDoc
    {
        IPhasesDoc Phases { get; }
        string ID { get; set; }
        bool HasRemove { get; set; }
    }
}

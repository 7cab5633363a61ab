namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Interface to the Core C# 'SupportingEvent' object.
    /// </summary>
    public partial interface ISupportingEventDoc
    {
        /// <summary>
        /// IdString and Div have no setter, so they follow from other members of the event rather
        /// than being assigned.
        /// </summary>
        string IdString { get; }
        string Div { get; }
        int ID { get; set; }
        string Code { get; set; }
        string Desc { get; set; }
        double Rate { get; set; }
    }
}

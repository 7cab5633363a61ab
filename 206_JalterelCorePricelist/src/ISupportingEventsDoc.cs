namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Interface to the Core C# 'SupportingEvent' object.
    /// </summary>
    public interface ISupportingEventsDoc
    {
        /// <summary>
        /// Each division of supporting events is exposed as its own typed collection.
        /// </summary>
        ILaborSupportingEventsDoc LaborSupportingEvents { get; }
        IMaterialSupportingEventsDoc MaterialSupportingEvents { get; }
        IEquipmentSupportingEventsDoc EquipmentSupportingEvents { get; }
    }
}

namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Supporting event for a labor, material or equipment assembly. Its IdString is the persisted
    /// key, and Code is only its code part.
    /// </summary>
    public interface ISupportingEventDoc
    {
        /// <summary>
        /// Composite 'id'. (primarily referred to as "CDC" internally).
        /// Globally unique value.  This value is persisted and is used as a key between sketches and price lists.
        /// Use <see cref="GetErrorProneID"/> to retrieve the 'id' of a white listed items. 
        /// This will show a warning/error if a committed code is not used/is used incorrectly. 
        /// </summary>
        /// <remarks>
        /// Never expose this to the UI?  This ends up exposed in existing Fendanex applications.
        /// </remarks>
        /// <returns>The category 'id'.</returns>
        string IdString { get; }

        /// <summary>
        /// Retrieves the event's id.
        /// </summary>
        int ID { get; }

        /// <summary>
        /// Retrieves the event's code.
        /// </summary>
        string Code { get; }

        /// <summary>
        /// Returns the event's description.
        /// </summary>
        string Desc { get; }

        /// <summary>
        /// Returns the event's rate.
        /// </summary>
        double Rate { get; }
    }

	/// <summary>
	/// Groups the supporting events of a price list by division.
	/// </summary>
	public interface ISupportingEventsDoc
    {
		/// <summary>
		/// Labor events carry the extra rest and total rates.
		/// </summary>
		ILaborSupportingEventsDoc LaborSupportingEvents { get; }
		IMaterialSupportingEventsDoc MaterialSupportingEvents { get; }
		IEquipmentSupportingEventsDoc EquipmentSupportingEvents { get; }
	}
}

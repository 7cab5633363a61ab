/*
 * Describes a price-list supporting event with its code, description and rate, RSR factor and
 * breakout data, and new construction rate; ITransferSupportingEventsDoc groups them into labor,
 * material and equipment sets with lookup by ID.
 */
namespace Jalterel.Core.Project.Busi.Transfer
{
    public interface ITransferSupportingEventBaseDoc
    {
        string PLId { get; set; }
        string Code { get; set; }
        string Desc { get; set; }
        double Rate { get; set; }
        int RefID { get; set; }
        string RSRFactorDesc { get; set; }
        string RSRBreakoutDesc { get; set; }
        double RSRBreakoutRate { get; set; }
        string NewConstructionDesc { get; set; }
        double NewConstructionRate { get; set; }
        int ID { get; set; }
        /// <summary>
        /// RSRFactorRate is read-only while RSRBreakoutRate and NewConstructionRate are settable,
        /// so the implementation supplies this one.
        /// </summary>
        double RSRFactorRate { get; }
        /// <summary>
        /// IsHomeowner is write-only; callers can set it but not read it back.
        /// </summary>
        bool IsHomeowner { set; }
    }

    public interface ITransferSupportingEventsDoc
    {
        ITransferLaborSupportingEventsDoc LaborSupportingEvents { get; }
        ITransferMaterialSupportingEventsDoc MaterialSupportingEvents { get; }
        ITransferEquipmentSupportingEventsDoc EquipmentSupportingEvents { get; }
        ITransferSupportingEventBaseDoc GetByID(int id);
    }
}

/*
 * Declares the common shape of a transferred supporting event and the container grouping labor,
 * material and equipment events. Each event carries a code, description and several
 * rate-and-description pairs; the container exposes its three collections read-only and finds
 * events by integer id.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public interface ITransferSupportingEventBaseDoc
    {
        string          PLId { get; set; }
        string          Code { get; set; }
        string          Desc { get; set; }
        /// <summary>
        /// Rate, RSRBreakoutRate, NewConstructionRate and RSRFactorRate are separate doubles, each
        /// with its own description string.
        /// </summary>
        double          Rate { get; set; }
        int             RefID { get; set; }
        string          RSRFactorDesc { get; set; }
        string          RSRBreakoutDesc { get; set; }
        double          RSRBreakoutRate { get; set; }
        string          NewConstructionDesc { get; set; }
        double          NewConstructionRate { get; set; }
        int             ID { get; set; }
        double          RSRFactorRate { get; set; }
        bool            IsHomeowner { get; set; }

    } // ITransferSupportingEventBaseDoc

    public interface ITransferSupportingEventsDoc
    {
        ITransferLaborSupportingEventsDoc     LaborSupportingEvents { get; }
        ITransferMaterialSupportingEventsDoc  MaterialSupportingEvents { get; }
        ITransferEquipmentSupportingEventsDoc EquipmentSupportingEvents { get; }

        /// <summary>
        /// Returns the base event type, so callers needing labor-, material- or equipment-specific
        /// members must cast.
        /// </summary>
        ITransferSupportingEventBaseDoc GetByID(int id);

    } // ITransferSupportingEventsDoc
} // namespace

using System;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// Data for the final report. Per the existing summary, DateConstructed holds the claim entry
    /// date, so it should not be read as a construction year.
    /// </summary>
    public interface IFinalRptDoc
    {
        /// <summary>
        /// Retrieve the date of when the claim was initially entered.
        /// </summary>
        DateTime DateConstructed { get; }
        /// <summary>
        /// Retrieve the date of when the final report was generated.
        /// </summary>
        DateTime ReportDate { get; }

        /// <summary>
        /// Date the insured was at the premises; it is read-only, like the other dates here.
        /// </summary>
        DateTime InsuredAtPremiseDate { get; }

        /// <summary>
        /// Retrieve a collection of monatery values relative to the building. 
        /// </summary>
        ICovValueDoc BldgMain { get; }
        /// <summary>
        /// Retrieve a collection of monatery values relative to the unit of the building. 
        /// </summary>
        ICovValueDoc BldgUnit { get; }
        /// <summary>
        /// Retrieve a collection of monatery values relative to the contents of the building. 
        /// </summary>
        ICovValueDoc CntsMain { get; }
        /// <summary>
        /// Retrieve a collection of monatery values relative to the contents of the building's unit. 
        /// </summary>
        ICovValueDoc CntsUnit { get; }
    }
}

using System;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Dates when contents were sent out and returned.
    /// </summary>
    public interface IExportContentsItemsRecordDoc
    {
        /// <summary>
        /// Retrieve/Set the date of when the contents were sent to the cleaners. 
        /// </summary>
        DateTime Date { get; set; }
        /// <summary>
        /// Retrieve/Set the date of when the contents that were being cleaned were returned.
        /// </summary>
        DateTime ReturnedDate { get; set; }
    }
}

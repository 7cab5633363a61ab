/*
 * General identifying information: a GUID, project ID and name, Mfn, vendor and carrier IDs and
 * names, sender and version strings, and a date.
 */
using Sketch.CoreEnumerations;
using System;

namespace Jalterel.Core.Project
{
    public interface IGeneralInfoDoc
    {
        /// <summary>
        /// The GUID is kept as a string, not as a System.Guid.
        /// </summary>
        string Guid { get; set; }
        string ProjectID { get; set; }
        string ProjectName { get; set; }
        string Mfn { get; set; }
        string VendorID { get; set; }
        string SenderXNA { get; set; }
        string CarrierID { get; set; }
        string CarrierName { get; set; }
        string VendorName { get; set; }
        string JalterelVersion { get; set; }
        DateTime Date { get; set; }
    }
}

/*
 * Descriptive data of a price list: id, name and text, profile code, creation, change and
 * sales-tax change times, version, user, creation type, currency and culture, protection flags and
 * base variables. HasProfileState and LcmUsed are read-only, so their values come from the
 * implementation rather than from callers.
 */
using System;

using Jalterel.Core.Pricelist;


namespace Jalterel.Core.Pricelist
{
    public interface IPLInfoDoc
    {
        string PLId { get; set; }
        ICustomGraphics CustomGraphics { get; }
        string Name { get; set; }
        string Desc { get; set; }
        string AssignmentStamp { get; set; }
        /// <summary>
        /// ProfileCodes.IsRealProfileCode can tell a real code stored here from a sentinel such as
        /// Unknown or ProfileLess.
        /// </summary>
        string ProfileCode { get; set; }
        bool HasProfileState { get; }
        DateTime Created { get; set; }
        DateTime Modified { get; set; }
        DateTime SalesTaxesModified { get; set; }
        string Note { get; set; }
        /// <summary>
        /// Version here is a string, while IPLDoc.Version is a double.
        /// </summary>
        string Version { get; set; }
        int SketchTagsVersion { get; set; }
        string User { get; set; }
        PLCreationType CreationType { get; set; }
        int Currency { get; set; }
        int OrigCurrency { get; set; } 
        string Culture { get; set; }
        bool FendanexPricing { get; set; }
        int InspectionTagsVersion { get; set; }  
        string Password { get; set; }
        int Flags { get; set; }     
        bool ProtectModify { get; set; }
        bool ProtectDelete { get; set; }
        bool ProtectDuplicate { get; set; }
        LCMType LcmUsed { get; }
        IBaseVariablesDoc BaseVariables { get; }
    }
}

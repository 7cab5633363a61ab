/*
 * Copies a building description onto an existing destination, assigning each listed property in
 * turn. This covers make, model, serial number, type, occupancy and residency, title verification
 * and its source, construction status, FirmDate with the PreFirm and PostFirm values, and prior
 * condition. Nothing is derived.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IBuildingDoc helpers. </summary>
    public static class BuildingDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IBuildingDoc source, IBuildingDoc dest)
        {
            dest.Make = source.Make;
            dest.Model = source.Model;
            dest.Occupancy = source.Occupancy;
            dest.Residency = source.Residency;
            dest.SerialNo = source.SerialNo;
            dest.SourceOfVerification = source.SourceOfVerification;
            dest.TitleVerified = source.TitleVerified;
            dest.Type = source.Type;
            dest.UnderConstruction = source.UnderConstruction;
            dest.FirmDate = source.FirmDate;
            dest.PreFirm = source.PreFirm;
            dest.PostFirm = source.PostFirm;
            dest.PriorCondition = source.PriorCondition;
        }
    }
}

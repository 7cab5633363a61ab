/*
 * Defines the contract for checking an EDPL against inspection rules. Each InspectAsync overload
 * passes the resulting violations to the oncomplete callback instead of returning them, and
 * InspectionStatus reduces such a list to a status for a launch mode.
 */
using Core.Data;
using Core.Busi.XCMil;
using Core.Sys.NoRes;
using Ixrerio.Busi.Inspections;
using Ixrerio.Data.Forms;
using NodaTime;
using System;
using System.Collections.Generic;
using Ixrerio.Busi.EDPL;

namespace Ixrerio.Busi
{
    public interface IProjMasterInspectDataNew
    {
        IInspectionRulesCache InspectionSettings { get; }
        Dictionary<ProjMasterInspectDataNew.RequiredInfoSections, List<string>> RequiredFieldsForProfile { get; }
        void InspectAsync([NotNull] EDPL.EDPL edpl, InspSettingsEnum inspLaunchMode, bool doLog,
            Action<List<Violation>> oncomplete);
        /// <summary>
        /// The rules list is marked as allowed to be null, unlike the EDPL argument.
        /// </summary>
        void InspectAsync([NotNull] EDPL.EDPL edpl, [CanBeNull] List<string> rules, InspSettingsEnum inspLaunchMode,
            bool doLog, Action<List<Violation>> oncomplete);

        ProjMasterInspectDataNew.InspStatus InspectionStatus(List<Violation> violations, InspSettingsEnum launchMode,
            bool ignoreViolationsWithBypassNote);
    }
}

/*
 * Extends the inspector contract with a required-field check over an EDPL and the required field
 * names grouped by section.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RulesEngine.Shared.Evaluation;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;

namespace RulesEngine.Shared.AntiCorruption
{
    internal interface ILegacyInspector : IInspector
    {
        Task<List<Violation>> InspectRequiredFieldsAsync(EDPL edpl, Interfaces.InspectionRunMode runMode);

        /// <summary>
        /// Same dictionary type that InspectionResults exposes as RequiredFieldsForProfile.
        /// </summary>
        Dictionary<ProjMasterInspectDataNew.RequiredInfoSections, List<string>> RequiredFieldsForProfile { get; }
    }
}

using Ixrerio.Interface.ITables;
using Core.Sys;
using System.Windows;

namespace Ixrerio.MP.GlobalChanges.Model
{
    /// <summary>
    /// Kinds of bulk change the global-changes screens can apply.
    /// </summary>
    public enum GlobalChangesTypeEnum
    {
        Coverage,
        Factoring,
        TOPRB,
        Tags,
        Depreciation,
        JobTaxType,
        CatSel,
        Notes,
        LaborMinimum,
        // Named by 160, which no version of the enum held; added at the end, no number moved.
        None
    }
}

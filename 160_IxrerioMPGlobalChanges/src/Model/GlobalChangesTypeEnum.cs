using Core.MP.DataInterfaces;
using Core.MP.ITables;
using Ixrerio.Interface.ITables;
using Core.Sys;
using Core.Sys.ITables;
using System.Windows;
using Ixrerio.Data.Entity;
using Ixrerio.Interface.DataInterface;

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
        LaborMinimum
    }
}

/*
 * Fixes ClaimManagerView's three type arguments to PreliminaryReportPresenter,
 * PreliminaryReportModel and FloodFlag, giving a preliminary report view a concrete non-generic
 * base type.
 */
using Core.UI;
using Core.MP;

using Ixrerio.Data.Res;
using Ixrerio.UI.Global;

using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Proj;

using Ixrerio.Data.SystemDoc;

using Ixrerio.Rpt.DataParse;

using Ixrerio.UI.Proj;
using Ixrerio.UI.PrintLib;
using Ixrerio.MP.ClaimManager;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.UI.ClaimManager;
using System.Windows.Controls;
using Core.UI.Reporting;
using System.Windows;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Rpt.ProjAB;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;
using Core.Rpt.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Changing a type argument here changes which presenter and model the inherited
    /// ClaimManagerView members work with in every class deriving from this wrapper.
    /// </summary>
    public class PreliminaryReportViewWrapper : ClaimManagerView<PreliminaryReportPresenter, PreliminaryReportModel, FloodFlag>
    {
    }
}

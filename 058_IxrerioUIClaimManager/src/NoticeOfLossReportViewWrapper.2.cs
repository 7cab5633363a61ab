/*
 * Closes the generic ClaimManagerView over NoticeOfLossPresenter, NoticeOfLossModel and FloodFlag,
 * so the partial NoticeOfLossReportView can derive from a single non-generic type; the wrapper
 * adds no members of its own.
 */
using Core.UI;
using Core.MP;
using Core.Sys;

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

using Ixrerio.Data.ClaimDoc;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.UI.ClaimManager
{
    public class NoticeOfLossReportViewWrapper : ClaimManagerView<NoticeOfLossPresenter, NoticeOfLossModel, FloodFlag>
    {
        
    }
}

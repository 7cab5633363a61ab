/*
 * Binds ClaimManagerView to the preliminary damage assessment presenter and model, with FloodFlag
 * as the third type argument, so PreliminaryDamageAssessmentView can derive from one non-generic
 * type.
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

using Ixrerio.Data.ClaimDoc;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// The empty body means all behaviour is inherited from ClaimManagerView.
    /// </summary>
    public class PreliminaryDamageAssessmentViewWrapper : ClaimManagerView<PreliminaryDamageAssessmentPresenter, PreliminaryDamageAssessmentModel, FloodFlag>
    {
     
    }
}

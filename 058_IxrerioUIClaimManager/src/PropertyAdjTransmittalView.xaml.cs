/*
 * Fixes ClaimManagerView's three type arguments to the PropertyAdjTransmittal presenter, its model
 * and GaltavexReportFlag in one non-generic class.
 */
using Core.Sys;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.UI.ClaimManager
{
    public class PropertyAdjTransmittalViewWrapper :
        ClaimManagerView<
            PropertyAdjTransmittalPresenter,
            Ixrerio.MP.ClaimManager.Model.PropertyAdjTransmittalModel, 
            Ixrerio.Data.ProjDoc.GaltavexReportFlag>
    {
    }
}

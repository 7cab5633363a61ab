/*
 * Closes WindowBase over the gather-items-type presenter and model and adds nothing, giving
 * SFPurchaseOrderGatherItemsTypeView a non-generic base whose inherited _presenter its Closed
 * handler reads.
 */
using Core.Data;
using Core.MP;
using Core.Sys;
using Core.Sys.Windows;
using Core.UI;
using Core.UI.Reporting;
using Telerik.Windows.Controls;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;

namespace Ixrerio.UI.Print
{
    public class SFPurchaseOrderGatherItemsTypeViewWrapper : WindowBase<SFPurchaseOrderGatherItemsTypePresenter, SFPurchaseOrderGatherItemsTypeModel>
    {
        #region Constructors
        #endregion
    }
}

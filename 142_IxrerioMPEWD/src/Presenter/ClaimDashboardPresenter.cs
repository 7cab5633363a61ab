/*
 * Dialog presenter for the claim dashboard; it only passes its model to the base dialog presenter
 * and does nothing on initialization.
 */
using Core.Data;
using Core.MP.Presenter;
using Core.Sys;
using Microsoft.Win32;
using Ixrerio.Busi;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.InspRes;
using Ixrerio.MP.EWD.Model;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Presenter
{
	public class ClaimDashboardPresenter : PresenterDialog<ClaimDashboardModel>
	{
		public ClaimDashboardPresenter([NotNull]ClaimDashboardModel model)
			: base(model)
		{
		}
		public override void Initialized()
		{	
		}
	}
}

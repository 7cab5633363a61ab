/*
 * Window for updating a sublimit coverage, typed to its presenter and model through the wrapper
 * base class, with only component setup here.
 */
using Core.UI;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;

namespace Ixrerio.UI.CovLoss
{
	public class UpdateSublimitCoverageViewWrapper : WindowBase<UpdateSublimitCoveragePresenter, UpdateSublimitCoverageModel>
	{
	}

	public partial class UpdateSublimitCoverageView : UpdateSublimitCoverageViewWrapper
	{
		#region constructor

		public UpdateSublimitCoverageView()
		{
			this.InitializeComponent();
		}

		#endregion
	}
}

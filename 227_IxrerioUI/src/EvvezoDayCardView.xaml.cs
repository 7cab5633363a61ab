using Core.UI;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.UI;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj;

namespace Ixrerio.UI
{
    /// <summary>
    /// ViewWrapper base class for the EvvezoDayCardView.
    /// </summary>
	public class EvvezoDayCardViewWrapper : WindowBase<EvvezoDayCardPresenter, EvvezoDayCardModel>
	{
        /// <summary>
        /// Constructor
        /// </summary>
		public EvvezoDayCardViewWrapper()
		{
		    // The title is set in the wrapper's constructor, so every EvvezoDayCardView gets the
		    // localized day card title before its XAML loads.
		    Title = RS.ACTIVITY_DAYCARD;
		}
	}
}

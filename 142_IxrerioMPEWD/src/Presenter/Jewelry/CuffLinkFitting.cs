/*
 * Two cufflink fittings, each tagged with a Description string.
 */
using Ixrerio.MP.EWD.Model.Jewelry;

namespace Ixrerio.MP.EWD.Presenter.Jewelry {
	public enum CuffLinkFitting {
		[Description("CUFFLINK_FITTING_CHAIN")]
		chain,
		[Description("CUFFLINK_FITTING_BAR")]
		bar
	}
}

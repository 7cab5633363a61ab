/*
 * Four cufflink shapes numbered zero to three, each tagged with a Description string.
 */
using Ixrerio.MP.EWD.Model.Jewelry;

namespace Ixrerio.MP.EWD.Presenter.Jewelry {
	public enum CuffLinkShape {
		[Description("CUFFLINK_SHAPE_ROUND")]
		round,
		[Description("CUFFLINK_SHAPE_OVAL")]
		oval,
		[Description("CUFFLINK_SHAPE_SQUARE")]
		square,
		[Description("CUFFLINK_SHAPE_OBLONG")]
		oblong

	}
}

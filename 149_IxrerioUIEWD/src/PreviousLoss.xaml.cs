namespace Ixrerio.UI.EWD
{
	public partial class PreviousLoss : EstimateChild
	{
		/// <summary>
		/// Only loads its markup; views come from bindings and templates.
		/// </summary>
		public PreviousLoss()
		{
			this.InitializeComponent();
		}
	}

	/// <summary>
	/// The ISO claim search page: the same page as a type of its own, since the tab strip keeps one page per type.
	/// </summary>
	public class PreviousLossClaimSearch : PreviousLoss
	{
	}
}

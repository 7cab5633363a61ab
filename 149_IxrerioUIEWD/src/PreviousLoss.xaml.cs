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
}

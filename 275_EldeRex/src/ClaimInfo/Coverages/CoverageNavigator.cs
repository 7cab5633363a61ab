/*
 * Moves between the coverage list, coverage edit and sublimit screens through the injected
 * fragment changer. Forward moves slide in from the right and returns slide in from the left. Each
 * call builds a new target fragment from ids, and the edit screens read the current project's
 * coverage model to fill their arguments.
 */
using System.Linq;

namespace EldeRex.ClaimInfo.Coverages
{
	public class CoverageNavigator
	{
		const int ShowEnterAnim       = Resource.Animation.slide_in_right;
		const int ShowExitAnim        = Resource.Animation.slide_out_left;
		const int ReturnEnterAnim     = Resource.Animation.slide_in_left;
		const int ReturnExitAnim      = Resource.Animation.slide_out_right;

		readonly AndroidShared.Project.IEditProjectFragmentChanger _fragmentChanger;

		public CoverageNavigator( AndroidShared.Project.IEditProjectFragmentChanger fragmentChanger )
		{
			_fragmentChanger = fragmentChanger;
		}

		public void ReturnToCoverages()
		{
			_fragmentChanger.NotifyFragmentChange( CoverageFragment.FragmentTag, ReturnEnterAnim, ReturnExitAnim );
		}

		public void ShowSublimits( int coverageId, bool isNewCoverage )
		{
			var sublimitFragment = SublimitFragment.NewInstance( coverageId, isNewCoverage );
			_fragmentChanger.NotifyFragmentChange( sublimitFragment, ShowEnterAnim, ShowExitAnim );
		}

		public void ReturnToSublimits( int coverageId, bool isNewCoverage )
		{
			var sublimitFragment = SublimitFragment.NewInstance( coverageId, isNewCoverage );
			_fragmentChanger.NotifyFragmentChange( sublimitFragment, ReturnEnterAnim, ReturnExitAnim );
		}

		public void ShowEditSublimit( int coverageId, int sublimitId, bool isNewCoverage )
		{
			var coverage = AndroidShared.ModelManager.CurrentProjectModel.Coverage.Coverages.Find( c => c.ID == coverageId );
			// The edit fragment receives the lowercased names of the coverage's existing sublimits
			// and the coverage's read-only flag.
			var sublimitEditFragment = SublimitEditFragment.Create( coverageId, sublimitId, coverage.SubLimits.Select( x => x.Name.ToLower() ).ToArray(), coverage.IsReadOnly, isNewCoverage );
			_fragmentChanger.NotifyFragmentChange( sublimitEditFragment, ShowEnterAnim, ShowExitAnim );
		}

		public void ShowEditCoverage( int coverageId, bool isNewCoverage, bool isCombinedCoverage )
		{
			// A combined coverage ignores isNewCoverage and gets no deductible credit; a single
			// coverage receives the loss model's current IsDeductibleCreditAvailable.
			CoverageEditFragment coverageEditFragment = isCombinedCoverage ? CombinedCoverageEditFragment.Create( coverageId ) : SingleCoverageEditFragment.Create( coverageId, isNewCoverage, AndroidShared.ModelManager.CurrentProjectModel.Coverage.IsDeductibleCreditAvailable );
			_fragmentChanger.NotifyFragmentChange( coverageEditFragment, ShowEnterAnim, ShowExitAnim );
		}

		public void ReturnToEditCoverage( int coverageId, bool isNewCoverage )
		{
			// A return always rebuilds the single-coverage editor, never the combined one.
			var coverageEditFragment = SingleCoverageEditFragment.Create( coverageId, isNewCoverage, AndroidShared.ModelManager.CurrentProjectModel.Coverage.IsDeductibleCreditAvailable );
			_fragmentChanger.NotifyFragmentChange( coverageEditFragment, ReturnEnterAnim, ReturnExitAnim );
		}
	}
}

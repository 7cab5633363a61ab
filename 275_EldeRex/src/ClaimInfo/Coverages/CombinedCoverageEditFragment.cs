/*
 * Edit screen for an existing combined coverage. Create always marks it as not new and without
 * deductible credit, LoadCoverageModel looks the model up in the loss model's combined list by id,
 * and LoadData lets the base fill the shared amounts before switching the name to a free-text
 * field and hiding the name spinner, type, sublimits and policy deductible and credit rows.
 */
using Android.OS;
using Shared.Project;
namespace EldeRex.ClaimInfo.Coverages
{
	public class CombinedCoverageEditFragment : CoverageEditFragment
	{
		CombinedCoverageModel _coverageModel;

		protected override BaseCoverageModel CoverageModel { get { return _coverageModel; } }

		public static CoverageEditFragment Create( int coverageId )
		{
			var frag = new CombinedCoverageEditFragment();
			Bundle args = new Bundle();
			args.PutInt( CoverageIdTag, coverageId );
			args.PutBoolean( NewCoverageTag, false );
			args.PutBoolean( IsDeductibleCreditAvailableTag, false );
			frag.Arguments = args;
			return frag;
		}

		protected override void LoadData()
		{
			base.LoadData();
			// This runs after base.LoadData, and the field is left visible so that SaveData takes
			// the name from this text field and not from the spinner.
			_newNameEdit.Text = _coverageModel.UntranslatedName;
			_newNameEdit.Visibility = Android.Views.ViewStates.Visible;
			_name.Visibility = Android.Views.ViewStates.Gone;
			_type.Visibility = Android.Views.ViewStates.Gone;
			_sublimits.Visibility = Android.Views.ViewStates.Gone;
			_policyDeductible.Visibility = Android.Views.ViewStates.Gone;
			_deductibleCredit.Visibility = Android.Views.ViewStates.Gone;
		}

		protected override void LoadCoverageModel()
		{
			// Find yields null when no combined coverage has this id.
			_coverageModel = _coverageLossModel.CombinedCoverages.Find( coverage => coverage.ID == CoverageId );
			_originalName = CoverageModel.TranslatedName;
		}
	}
}

/*
 * Hosts the form screen, which shows either the list of a form's groups or the detail of one group
 * in the formFragment container, and decides where back navigation leads. OnCreate adds the groups
 * list only when the container is empty, so a recreated activity keeps the fragment the fragment
 * manager restored. Back on the groups list asks, through a tagged dialog, whether to leave while
 * required fields are unanswered. Choosing No sets a flag on the shared FormModelProviderViewModel
 * and refreshes the list so the affected groups are marked. OnResume gives the same callbacks to a
 * dialog it finds by that tag.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Shared.Forms.Interface;
using Shared.Res;
using Ixdalor.Helpers.States;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.ViewManagers;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Forms
{
	[Android.App.Activity(Label = "FormActivity")]
	public class FormActivity : AppCompatActivity
	{
		const string Tag = "FormActivity";

		public const string FormIndexKey = "FormActivity.FormIndexKey";

		private const string RequiredFieldsUnansweredDialogTag = "RequiredFieldsUnansweredDialogTag";

		protected override void OnCreate(Bundle savedInstanceState)
		{
			// When the app's statics are not ready, the saved state is dropped so the base class
			// restores no fragments, and the activity then closes at once.
			base.OnCreate(InitializationHelper.AreStaticsReady()
				 ? savedInstanceState
				 : null);

			if (!InitializationHelper.AreStaticsReady())
			{
				Finish();
				return;
			}

			SetContentView(Resource.Layout.activity_form);

			PrepareActionBar();

			// Only a fresh start needs the groups list; after recreation the fragment manager has
			// already put back whichever fragment was shown.
			if (SupportFragmentManager.FindFragmentById(Resource.Id.formFragment) == null)
			{
				TransitionToGroupsFragment();
			}
		}

		protected override void OnResume()
		{
			base.OnResume();

			// A dialog found by its tag, for example one restored after recreation, gets the same
			// callbacks as in ShowRequiredFieldsUnansweredQuestionDialog, so Yes still closes and
			// No still marks unanswered sections.
			if (SupportFragmentManager.FindFragmentByTag(RequiredFieldsUnansweredDialogTag) is XactMessageDialogFragment popupFragment)
			{
				popupFragment.OnPositiveButton = (passThroughData) =>
				{
					Finish();
				};
				popupFragment.OnNegativeButton = ShowRequiredUnansweredSections;
			}
		}

		public override void OnBackPressed()
		{
			var currentFragment = SupportFragmentManager.FindFragmentById(Resource.Id.formFragment);
			// On the groups list, leaving is confirmed first if any showable group still has a
			// required alert; with none the activity closes straight away.
			if (currentFragment is FormGroupsFragment)
			{
				if (this.GetViewModel<FormModelProviderViewModel>().FormViewModel.ShowableGroupContainers.Any(container => container.HasControlWithRequiredAlert))
				{
					ShowRequiredFieldsUnansweredQuestionDialog();
				}
				else
				{
					Finish();
				}
			}
			else if (currentFragment is FormDetailFragment)
			{
				// From a group's detail, back returns to the groups list instead of closing the
				// activity.
				TransitionToGroupsFragment();
			}
			else 
			{
				Finish();
			}
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// The toolbar's up arrow follows the same path as the system back button.
			if (item.ItemId == Android.Resource.Id.Home)
			{
				OnBackPressed();
				return true;
			}

			return base.OnOptionsItemSelected(item);
		}

		private void ShowRequiredFieldsUnansweredQuestionDialog()
		{
			// Yes closes the activity; No keeps it open and marks the groups with unanswered
			// required fields. The tag is what lets OnResume find this dialog again.
			var dlg = XactMessageDialogFragment.CreateDismissing(RS.SOME_REQUIRED_FIELDS_ARE_NOT_ANSWERED, RS.YOUR_PROGRESS_WILL_BE_SAVED, RS.YES, RS.NO);
			dlg.OnPositiveButton = (passThroughData) =>
			{
				Finish();
			};
			dlg.OnNegativeButton = ShowRequiredUnansweredSections;
			dlg.Show(SupportFragmentManager, RequiredFieldsUnansweredDialogTag);
		}

		private void ShowRequiredUnansweredSections(Bundle passThroughData)
		{
			// Acts only while the groups list is shown; the flag makes UpdateGroups color the
			// groups that still have required alerts.
			if (SupportFragmentManager.FindFragmentById(Resource.Id.formFragment) is FormGroupsFragment formGroupsFragment)
			{
				this.GetViewModel<FormModelProviderViewModel>().FormViewModel.ShouldHandleUnansweredRequiredControls = true;
				formGroupsFragment.UpdateGroups();
			}
		}

		/// <summary>
		/// Prepares the toolbar so that it takes the place of the action bar.
		/// </summary>
		private void PrepareActionBar()
		{
			var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			toolbar.SetTitleTextAppearance(this, Resource.Style.Event_Toolbar_Title);
			SetSupportActionBar(toolbar);
			SupportActionBar.SetHomeButtonEnabled(true);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
		}

		private void TransitionToGroupsFragment()
		{
			// The form index comes from the launching intent and defaults to 0 when the extra is
			// absent.
			var indexToPreview = Intent.GetIntExtra(FormIndexKey, 0);

			var arguments = new Bundle();
			arguments.PutInt(FormGroupsFragment.CurrentFormIndexKey, indexToPreview);
			var fragment = new FormGroupsFragment { Arguments = arguments };
			TransitionTo(fragment, FormGroupsFragment.FragmentTag);
		}

		public void TransitionToDetailsFragment(int formIndex, string sectionId)
		{
			var arguments = new Bundle();
			arguments.PutInt(FormDetailFragment.CurrentFormIndexKey, formIndex);
			arguments.PutString(FormDetailFragment.CurrentSectionIdKey, sectionId);
			var fragment = new FormDetailFragment { Arguments = arguments };

			TransitionTo(fragment, FormDetailFragment.FragmentTag);
		}

		private void TransitionTo(Fragment fragment, string fragmentTag)
		{
			using (var transaction = SupportFragmentManager.BeginTransaction())
			{
				// Replace swaps out whatever is in the container and adds no back stack entry, so
				// all back navigation goes through OnBackPressed.
				transaction.Replace(Resource.Id.formFragment, fragment, fragmentTag);
				transaction.Commit();
			}
		}
	}
}

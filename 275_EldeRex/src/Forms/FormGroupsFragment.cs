/*
 * Lists the current form's showable group containers under a header and opens a group's detail
 * when one is picked. It reads the form list, form model and save action from the activity-scoped
 * FormModelProviderViewModel, so a change made here, such as toggling completion, is seen by
 * FormActivity and FormDetailFragment. UpdateGroups turns each container into display data;
 * FormActivity also calls it after setting ShouldHandleUnansweredRequiredControls, which decides
 * whether groups with required alerts are marked. The header's complete or edit action flips the
 * form's completed flag, saves, and redraws only the header.
 */
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Shared.Forms;
using Shared.Forms.Interface;
using Shared.Logging;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.ViewManagers;

namespace EldeRex.Forms
{
	public class FormGroupsFragment : Fragment
	{
		public const string FragmentTag = "FormGroupsFragment";

		public const string CurrentFormIndexKey = "FormGroupsFragment.CurrentFormIndexKey";

		private int _formIndex;
		private CombinedFormList _formListViewModel;
		private FormViewModel _formViewModel;
		private FormGroupListAdapter _formGroupListAdapter;

		System.Action _saveForm;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// Resolved the same way as in FormDetailFragment: saved state, then arguments, then -1
			// when both are null.
			_formIndex = savedInstanceState?.GetInt(CurrentFormIndexKey)
				?? Arguments?.GetInt(CurrentFormIndexKey)
				?? -1;

			var formModelProviderViewModel = Activity.GetViewModel<FormModelProviderViewModel>(new FormModelProviderViewModel.Factory(_formIndex));

			_formListViewModel = formModelProviderViewModel.CombinedFormList;
			_formViewModel = formModelProviderViewModel.FormViewModel;
			_saveForm = formModelProviderViewModel.SaveForm;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
			Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.fragment_form_groups, container, false);

			_formGroupListAdapter = new FormGroupListAdapter
			{
				ItemSelected = OnItemClick,
				CompleteEditClicked = OnCompleteEditClicked,
			};

			var recyclerView = view.FindViewById<RecyclerView>(Resource.Id.fragmentFormGroupsRecyclerView);
			recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
			recyclerView.SetAdapter(_formGroupListAdapter);

			UpdateGroups();

			return view;
		}

		public override void OnStart()
		{
			base.OnStart();

			NavigationLogger.EnteredPage(NavigationPage.FormsDetailList);
		}

		public override void OnStop()
		{
			base.OnStop();

			NavigationLogger.LeftPage(NavigationPage.FormsDetailList);
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);

			outState.PutInt(CurrentFormIndexKey, _formIndex);
		}

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);

			if (savedInstanceState != null)
			{
				_formIndex = savedInstanceState.GetInt(CurrentFormIndexKey);
			}

			var appCompatActivity = Activity as AppCompatActivity;
			if (appCompatActivity != null)
			{
				// Runs again when the list replaces the detail fragment, putting the form title
				// back in place of the group title.
				appCompatActivity.SupportActionBar.Title = _formViewModel.CurrentForm.Title;
				appCompatActivity.SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.icon_back);
			}
		}

		private void OnItemClick(int groupContainerIndex)
		{
			// The adapter's index points into ShowableGroupContainers, the same sequence
			// UpdateGroups listed, so it maps back to the container id the detail fragment loads.
			StartFormGroupDetailFragment(_formIndex, _formViewModel.ShowableGroupContainers.ElementAt(groupContainerIndex).GroupContainerId);
		}

		private void OnCompleteEditClicked()
		{
			var form = _formViewModel.CurrentForm;
			// A completed form becomes editable again and an open one becomes completed; saving is
			// skipped when there is no save action.
			form.IsCompleted = !form.IsCompleted;
			_saveForm?.Invoke();

			_formGroupListAdapter.UpdateHeader(GetHeaderDisplayData());
		}

		private void StartFormGroupDetailFragment(int formIndex, string sectionId)
		{
			(Activity as FormActivity).TransitionToDetailsFragment(formIndex, sectionId);
		}

		private FormGroupListAdapter.FormHeaderDisplayData GetHeaderDisplayData()
		{
			var form = _formViewModel.CurrentForm;

			// The button is enabled to reopen a completed form or to complete one with no required
			// alerts, and never on a read-only form; an open form with an alert gives false.
			return new FormGroupListAdapter.FormHeaderDisplayData
			{
				HasCompleteFormFunctionality = form.HasCompleteFormFunctionality,
				Description = form.Description,
				IsFormCompleted = form.IsCompleted,
				CompleteEditButtonEnabled = (form.IsCompleted || !form.HasControlWithRequiredAlert) && !form.IsReadOnly
			};
		}

		public void UpdateGroups()
		{
			// The Select is lazy, so each Count or ElementAt call in the adapter rebuilds the
			// items from the current containers. A group is marked only when it has a required
			// alert and the flag is set.
			var groupDisplayData = _formViewModel.ShowableGroupContainers.Select(container => new FormGroupListAdapter.GroupContainerDisplayData
			{
				Name = container.Name,
				ShouldIndicateRequiredUnansweredQuestions = container.HasControlWithRequiredAlert && _formViewModel.ShouldHandleUnansweredRequiredControls,
			});

			_formGroupListAdapter.Update(groupDisplayData, GetHeaderDisplayData());
		}
	}
}

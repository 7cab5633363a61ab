/*
 * Shows the controls of one form group as a RecyclerView of states and handles the user's clicks
 * on them. OnCreate reads the form index and section id from saved state or arguments, takes the
 * activity-scoped FormModelProviderViewModel, and builds a fragment-scoped FormGroupViewModel for
 * that section. That model's States and ChangedStateIds feed the adapter created in OnCreateView.
 * Clicks come back through IFieldStateEventListener: date fields open pickers through
 * DateTimePickerHelper, image fields start FormPhotoSelectionActivity, whose result is saved
 * against the question id, and a Delete option removes the group. For duplicatable groups a
 * floating button copies the group.
 */
using System;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Shared.Logging;
using Shared.Res;
using RecyclerViewStateAdapter = EldeRex.AndroidShared.Adapters.StateAdapter;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.ViewHolders.Factories;
using EldeRex.AndroidShared.ViewManagers;
using EldeRex.ClaimInfo.Dates;
using Ixdalor.Helpers.States;
using Shared.Forms;
using Shared.Forms.Interface;

namespace EldeRex.Forms
{
	public class FormDetailFragment : Fragment, IFieldStateEventListener, IContextProvider
	{
		public const string FragmentTag = "FormDetailFragment";

		public const string CurrentFormIndexKey = "FormDetailFragment.CurrentFormIndexKey";

		public const string CurrentSectionIdKey = "FormDetailFragment.CurrentGroupdIndexKey";

		public const string BundleSelectedPhotosListKey = "FormDetailFragment.BundleSelectedPhotosListKey";
		private const string BundleFormQuestionGroupIdKey = "FormDetailFragment.BundleFormQuestionGroupIdKey";
		private const string BundleFormQuestionIdKey = "FormDetailFragment.BundleFormQuestionIdKey";
		private const string BundleFormQuestionViewTitleKey = "FormDetailFragment.BundleFormQuestionViewTitleKey";

		public const int FormPhotoSelectionActivityResult = 814;

		private int _formIndex;
		private string _sectionId;

		private FormGroupViewModel _formViewModel;

		private RecyclerViewStateAdapter _stateAdapter;
		private LinearLayoutManager _linearLayoutManager;
		private DateTimePickerHelper _datePickerHelper;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// Saved state is read before arguments. The -1 fallback applies only when both bundles
			// are null, since GetInt yields 0 for a missing key.
			_formIndex = savedInstanceState?.GetInt(CurrentFormIndexKey)
				?? Arguments?.GetInt(CurrentFormIndexKey)
				?? -1;

			// Saved state is checked first, then arguments; with neither, the section id is empty.
			_sectionId = savedInstanceState?.GetString(CurrentSectionIdKey)
				?? Arguments?.GetString(CurrentSectionIdKey)
				?? string.Empty;

			// Requested on the activity, the same scope FormActivity and FormGroupsFragment use,
			// so all three work on one form model.
			var formModelProviderViewModel = Activity.GetViewModel<FormModelProviderViewModel>(new FormModelProviderViewModel.Factory(_formIndex));

			// Scoped to this fragment and built for the one section it shows, from the shared form
			// list, form model and added-form selection.
			_formViewModel = this.GetViewModel<FormGroupViewModel>(
				new FormGroupViewModelFactory(
				formModelProviderViewModel.CombinedFormList,
				formModelProviderViewModel.FormViewModel,
				formModelProviderViewModel.AddedFormSelectionItem,
				_sectionId));

			_formViewModel.States.Observe(this, OnStatesLoaded);
			_formViewModel.ChangedStateIds.Observe(this, OnStateIdsChanged);

			// The picker helper reads current values through GetStateForId and restores here what
			// it wrote in OnSaveInstanceState.
			_datePickerHelper = new DateTimePickerHelper
			{
				GetStateForId = _formViewModel.GetStateForId,
			};
			_datePickerHelper.SetContextProvider(this);
			_datePickerHelper.Restore(savedInstanceState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
			Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.fragment_form_detail, container, false);

			_stateAdapter = new RecyclerViewStateAdapter(new StateViewHolderFactory(this), new StateSaverFactory());

			var fab = view.FindViewById<Android.Support.Design.Widget.FloatingActionButton>(Resource.Id.fragmentFormDetailFab);
			fab.Click += OnFabClick;

			_linearLayoutManager = new LinearLayoutManager(Activity);

			var recyclerView = view.FindViewById<RecyclerView>(Resource.Id.fragmentFormDetailFormControlRecyclerView);
			recyclerView.SetLayoutManager(_linearLayoutManager);
			recyclerView.SetAdapter(_stateAdapter);
			// With no item animator, NotifyItemChanged in OnStateIdsChanged redraws rows in place
			// without a change animation.
			recyclerView.SetItemAnimator(null);

			// Duplicatable groups get the background decoration, a distinct list color and the
			// visible button; DontCoverBottomOfView runs in Post so the list has been laid out
			// first.
			if (_formViewModel.GroupIsDuplicatable)
			{
				recyclerView.AddItemDecoration(new FormControlDecoration(Context));
				recyclerView.Post(() =>
				{
					fab.DontCoverBottomOfView(recyclerView);
				});
				fab.Visibility = ViewStates.Visible;
				recyclerView.SetBackgroundColor(new Android.Graphics.Color(ContextCompat.GetColor(Context, Resource.Color.form_control_recycler_view_background_color)));
			}

			return view;
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView();

			// A new layout manager is made in each OnCreateView, so the old one is disposed
			// together with its view.
			_linearLayoutManager.Dispose();
		}

		public override void OnStart()
		{
			base.OnStart();

			NavigationLogger.EnteredPage(NavigationPage.FormsDetails);
		}

		public override void OnStop()
		{
			base.OnStop();

			NavigationLogger.LeftPage(NavigationPage.FormsDetails);
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);

			// Only the form index and the picker state are written; the section id comes back from
			// Arguments on recreation.
			outState.PutInt(CurrentFormIndexKey, _formIndex);
			_datePickerHelper.Save(outState);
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
				// Refreshes the title
				appCompatActivity.SupportActionBar.Title = _formViewModel.GroupTitle;
				appCompatActivity.SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_back);
			}
		}

		public void HandlePhotoSelectionResults(Intent data)
		{
			// The question id is read from the result intent under the same key used when
			// launching, so the selected photo ids are saved against that question.
			var selectedIds = data.GetStringArrayListExtra(FormPhotoSelectionActivity.PhotoIdsKey);
			var formQuestionId = data.GetStringExtra(BundleFormQuestionIdKey);

			_formViewModel.SaveSelectedXssFilesNames(formQuestionId, selectedIds.ToList());
		}

		//The Intent sent back from the started activity through its SetResult() method
		//will be passed back into this method
		public override void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			// Without a result intent there is nothing to save.
			if (data == null)
			{
				return;
			}

			if (requestCode == FormPhotoSelectionActivityResult
				&& resultCode == (int)Android.App.Result.Ok)
			{
				HandlePhotoSelectionResults(data);
			}
		}

		private void OnStatesLoaded(System.Collections.Generic.IList<IState> states)
		{
			_stateAdapter.SetStates(states);
		}

		private void OnStateIdsChanged(System.Collections.Generic.ICollection<string> ids)
		{
			// Rows are matched by state id, not position, so the whole list is scanned; for
			// example ids {a, c} over states [a, b, c] notify positions 0 and 2.
			for (int i = 0; i < _stateAdapter.States.Count; i++)
			{
				IState state = _stateAdapter.States[i];
				if (ids.Contains(state.Id))
				{
					_stateAdapter.NotifyItemChanged(i);
				}
			}
		}

		private void OnFabClick(object sender, EventArgs e)
		{
			_formViewModel.DuplicateGroup();
		}

		#region IFieldStateEventListener implementation

		public void OnFieldClicked(IFieldState fieldState, Bundle data)
		{
			switch (fieldState)
			{
				case DateTimeFieldState dateFieldState:
					HandleDateFieldClicked(dateFieldState);
					break;
				case TextFieldState textFieldState:
					// A text field is acted on only when the view model marks it as an image
					// control; other text clicks are ignored.
					if (_formViewModel.IsImagesControlModel(textFieldState.Id))
					{
						HandleImagesFieldClicked(textFieldState);
					}
					break;
				case OptionsFieldState optionsFieldState:
					// The option row passes its label in the bundle; only a label equal to the
					// localized Delete text removes the group.
					var optionClickedText = data?.GetString("OptionsViewHolder.OptionText");
					if (optionClickedText == RS.DELETE)
					{
						HandleDeleteGroupClicked(optionsFieldState);
					}
					break;
			}
		}

		public void OnFieldFocusChanged(IFieldState fieldState, bool hasFocus)
		{
			// Any focus change, gained or lost, reports the field's value as changed under its own
			// id.
			fieldState.ValChanged(fieldState.Id);
		}

		private void HandleDateFieldClicked(DateTimeFieldState dateFieldState)
		{
			// DateTime and Date values use the full date picker; every other DateValueType gets
			// the month-and-year picker.
			if (dateFieldState.DateValueType == DateValueType.DateTime || dateFieldState.DateValueType == DateValueType.Date)
			{
				_datePickerHelper.ShowDatePicker(dateFieldState.Id, dateFieldState.Val);
			}
			else
			{
				_datePickerHelper.ShowMonthYearPicker(dateFieldState.Id, dateFieldState.Val);
			}
		}

		private void HandleImagesFieldClicked(TextFieldState textFieldState)
		{
			var projectModel = ModelManager.CurrentProjectModel;

			// With no photos in the current project, a toast is shown instead of opening the
			// picker.
			if (projectModel.Photos.MediaCount > 0)
			{
				// An empty list stands in when nothing has been chosen yet, so the picker always
				// receives the extra.
				var selectedFileNames = _formViewModel.GetSelectedXssFileNamesForId(textFieldState.Id) ?? new System.Collections.Generic.List<string>();

				var intent = new Intent(Activity, typeof(FormPhotoSelectionActivity));
				intent.PutStringArrayListExtra(BundleSelectedPhotosListKey, selectedFileNames);
				intent.PutExtra(BundleFormQuestionIdKey, textFieldState.Id);
				// The result comes back to OnActivityResult under this request code.
				StartActivityForResult(intent, FormPhotoSelectionActivityResult);
			}
			else
			{
				UiDisplayUtil.MakeCenteredToast(Activity, RS.NO_PHOTOS_IN_ESTIMATE, ToastLength.Long).Show();
			}
		}

		private void HandleDeleteGroupClicked(OptionsFieldState optionsFieldState)
		{
			_formViewModel.RemoveGroup(optionsFieldState.Id);
		}

		#endregion IFieldStateEventListener implementation

		#region IContextProvider implementation

		public bool IsAddedToContext()
		{
			return IsAdded;
		}

		public FragmentManager GetFragmentManager()
		{
			// The fragment manager and context are handed out only while the fragment is attached;
			// otherwise callers get null.
			if (IsAdded)
			{
				return FragmentManager;
			}

			return null;
		}

		public Context GetActivityContext()
		{
			if (IsAdded)
			{
				return Activity;
			}

			return null;
		}

		public void RequestPermission(string permission, int requestCode)
		{
			// Should not be called.
		}

		public void LaunchActivityForResult(Intent intent, int requestCode)
		{
			// Should not be called.
		}

		#endregion IContextProvider implementation
	}
}

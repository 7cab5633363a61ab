/*
 * Shows the forms added to the current project and lets the user add, open and delete them. The
 * FAB asks the view model to load available forms; its loading flag drives a progress dialog and,
 * when it turns false, a pick-list dialog. Picking a form checks its limit and opens a title
 * dialog that keeps the chosen position in its arguments; saving adds the form, test-loads it and
 * opens FormActivity with its index in AddedForms. Tapping a row checks compatibility, downloads
 * the template if not cached and test-loads it before opening; swiping a row deletes it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Android.Widget;
using Shared.Forms;
using Shared.Forms.Interface;
using Shared.Logging;
using Shared.Res;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.ViewHolders;

namespace EldeRex.Forms
{
    public class FormsListFragment : BaseEditProjectFragment
    {
        #region Member Variables

        public const string FragmentTag = "FormsListFragment";
        private const string RenameDialogTag = "FormsListFragment.RenameDialogTag";
        /// <summary>
        /// Arguments key holding the available-form index, so the save handler knows which form to
        /// add even after the dialog is recreated.
        /// </summary>
        private const string RenameDialogPositionKey = "FormsListFragment.RenameDialogPosition";
        private const string ItemListDialogTag = "ItemListDialog";
        private const string FormIndexKey = "FormActivity.FormIndexKey";
        /// <summary>
        /// Event id compared in RenameDialogButtonClicked; only this id adds a form.
        /// </summary>
        private const int PositiveButtonClickedEventId = 10001;

        private FormsListViewModel _viewModel;
        private LinearLayoutManager _linearLayoutManager;
        private FormsListAdapter _formsListAdapter;
        private RecyclerView _recyclerView;
        private XactSectionHeader _formsHeader;

        #endregion

        #region Lifecycle

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The view model gets a CombinedFormList over the current project's estimate data for
            // the Android platform.
            var viewModelFactory = new FormsListViewModel.Factory(new CombinedFormList(ModelManager.CurrentProjectModel.EstimateData, Jalterel.Core.Project.Platform.MobileAndroid));
            _viewModel = this.GetViewModel<FormsListViewModel>(viewModelFactory);
            // The observer runs on each change of the loading flag, showing or hiding the progress
            // dialog.
            _viewModel.IsDownloadingAvailableTemplates.Observe(this, OnIsLoadingAvailableForms);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_forms_list, container, false);

            // A corrupt template database only shows a banner; the list is still built.
            if (_viewModel.FormsList.IsJsonTemplateDatabaseCorrupt)
            {
                var formsNeedAnUpdateBanner = view.FindViewById(Resource.Id.fragment_forms_list__corruptedFormTemplates_banner);
                var bannerText = view.FindViewById<TextView>(Resource.Id.fragment_forms_list__updateTemplates_text);
                bannerText.Text = RS.ERROR_FORM_TEMPLATES_NEED_AN_UPDATE;
                formsNeedAnUpdateBanner.Visibility = ViewStates.Visible;
            }

            _formsHeader = view.FindViewById<XactSectionHeader>(Resource.Id.fragment_forms_list_list_header);
            var headerString = RS.ADDED.ToLower();
            // Sentence case: the resource is lowercased, then only its first character is
            // upper-cased.
            _formsHeader.Text = char.ToUpper(headerString[0]) + headerString.Substring(1);

            var fab = view.FindViewById<FloatingActionButton>(Resource.Id.fragment_forms_list__fab);
            fab.Click += OnFabClick;

            _linearLayoutManager = new LinearLayoutManager(Activity);
            _formsListAdapter = new FormsListAdapter(_viewModel.FormsList)
            {
                ItemSelected = OnItemClick
            };
            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.fragment_forms_list);
            _recyclerView.SetLayoutManager(_linearLayoutManager);
            _recyclerView.SetAdapter(_formsListAdapter);

            // Posted so it runs after the RecyclerView has been laid out.
            _recyclerView.Post(
                () =>
                {
                    fab.DontCoverBottomOfView(_recyclerView);
                });

            var swipeCallback = new SwipeRightToLeftCallback()
            {
                OnSwipe = OnSwipe
            };
            var touchHelper = new ItemTouchHelper(swipeCallback);
            touchHelper.AttachToRecyclerView(_recyclerView);

            // Hides the header when the project has no added forms yet.
            ChangeHeaderVisibilityIfNeeded();

            return view;
        }

        public override void OnStart()
        {
            base.OnStart();
            NavigationLogger.EnteredPage(NavigationPage.FormsList);
        }

        public override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.FormsList);
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // Dialogs found by tag, such as ones restored after recreation, get their handlers
            // re-attached to this fragment instance; for the rename dialog, -= before += keeps the
            // handler from being added twice.
            if (FragmentManager.FindFragmentByTag(ItemListDialogTag) is ItemListDialog dialog)
            {
                dialog.ItemClickedHandler = AvailableFormClicked;
            }

            if (FragmentManager.FindFragmentByTag(RenameDialogTag) is XactDialogFragment renameDialog)
            {
                renameDialog.OnXactDialogButton -= RenameDialogButtonClicked;
                renameDialog.OnXactDialogButton += RenameDialogButtonClicked;
            }
        }

        #endregion

        #region Button Handlers

        private void AvailableFormClicked(object sender, DialogClickEventArgs args)
        {
            (bool canAdd, int maxAllowed) = CanAddAvailableForm(args.Which);
            if (canAdd)
            {
                PresentRenameFormDialog(args.Which);
            }
            else
            {
                // maxAllowed is the per-form limit taken from the available item and shown in the
                // warning.
                PresentErrorDialog(string.Empty, RS.MAX_FORMS_WARNING(maxAllowed));
            }
        }

        private void RenameDialogButtonClicked(XactDialogFragment sender, int eventId)
        {
            switch (eventId)
            {
                case PositiveButtonClickedEventId:
                    // The position comes from the dialog's arguments and the title from its text
                    // field; AddFormAsync shows its own errors, so the handler does not wait for
                    // it.
                    AddFormAsync(sender.Arguments.GetInt(RenameDialogPositionKey),
                                 ((TextInputDialog)sender).TextValue);
                    break;
            }
        }

        private void OnFabClick(object sender, EventArgs e)
        {
            // Results arrive through the IsDownloadingAvailableTemplates observer, not a return
            // value.
            _viewModel.LoadAvailableFormsIfNeeded();
        }

        private void OnIsLoadingAvailableForms(bool isDownloading)
        {
            if (isDownloading)
            {
                DialogFragmentPresenter.ShowAllowingStateLoss(FragmentManager, FragmentTag + "TransparentProgressDialog", new TransparentProgressDialog(), true);
            }
            else
            {
                // The pick list opens every time loading ends, also when loading failed, since the
                // view model publishes false in both cases.
                DialogFragmentPresenter.DismissAllowingStateLoss(FragmentManager, FragmentTag + "TransparentProgressDialog");
                // Names keep AvailableForms order, which AvailableFormClicked relies on to map the
                // picked index back to a form.
                var forms = _viewModel.AvailableForms.Select(form => form.Name).ToArray();
                PresentSelectFormDialog(forms);
            }
        }

        private async void OnItemClick(int position)
        {
            // position is used as an AddedForms index, which relies on the adapter being built
            // from the same form list in the same order.
            var addedForm = _viewModel.AddedForms[position];
            if (_viewModel.CanHandleFormCompatibilityNumber(addedForm) == false)
            {
                PresentErrorDialog(RS.UPDATE_REQUIRED, RS.FORM_INCOMPATIBLE_ERROR);
                return;
            }
            // The template is fetched if missing, then a full load is tried; both results are
            // needed before opening.
            var formTemplateExists = await DoesFormTemplateExist(addedForm);
            var formCanBeLoaded = await CanFormBeLoaded(addedForm);

            // The fragment may have been detached during the awaits; then no dialog or activity is
            // started.
            if (!IsAdded)
            {
                return;
            }

            if (formTemplateExists && formCanBeLoaded)
            {
                StartFormActivity(position);
            }
            else
            {
                PresentErrorDialog(string.Empty, RS.ERROR_CONTACT_SUPPORT);
            }
        }

        #endregion

        #region Helpers

        private void PresentSelectFormDialog(string[] availableForms)
        {
            var dialog = ItemListDialog.Create(RS.AVAILABLE_FORMS, availableForms);
            dialog.ItemClickedHandler = AvailableFormClicked;
            dialog.Show(FragmentManager, ItemListDialogTag);
        }

        private void PresentRenameFormDialog(int position)
        {
            var dialog = TextInputDialog.Create(RS.FORM_TITLE, null /* no message */, _viewModel.AvailableForms[position].Name, RS.SAVE, RS.CANCEL, true /* should show keyboard */);
            // Stored in the dialog's arguments rather than a field so it stays with the dialog
            // when it is recreated.
            dialog.Arguments.PutInt(RenameDialogPositionKey, position);
            // Attached directly here; after recreation OnActivityCreated re-attaches it.
            dialog.OnXactDialogButton += RenameDialogButtonClicked;
            dialog.Show(FragmentManager, RenameDialogTag);
        }

        private void PresentErrorDialog(string title, string message)
        {
            var dialog = XactMessageDialogFragment.CreateDismissing(title, message, RS.OK, null, null);
            dialog.Show(FragmentManager, "FormsListFragment.ErrorDialog");
        }

        private (bool, int) CanAddAvailableForm(int position)
        {
            var availableItem = _viewModel.AvailableForms[position];
            var canAddAvailableForm = !_viewModel.HasReachedMaxAllowedLimit(availableItem);
            var maxAllowed = availableItem.MaxAllowed;
            return (canAddAvailableForm,  maxAllowed);
        }

        private void ChangeHeaderVisibilityIfNeeded()
        {
            // Each branch changes visibility only when it differs from the wanted state.
            if (_formsListAdapter.ItemCount > 0 && _formsHeader.Visibility == ViewStates.Gone)
            {
                _formsHeader.Visibility = ViewStates.Visible;
            }
            if (_formsListAdapter.ItemCount == 0 && _formsHeader.Visibility == ViewStates.Visible)
            {
                _formsHeader.Visibility = ViewStates.Gone;
            }
        }

        private async Task AddFormAsync(int position, string formName)
        {
            var availableForm = _viewModel.AvailableForms[position];
            // Compatibility is checked here too because the add path does not pass through
            // OnItemClick.
            if (!_viewModel.CanHandleFormCompatibilityNumber(availableForm))
            {
                PresentErrorDialog(RS.UPDATE_REQUIRED, RS.FORM_INCOMPATIBLE_ERROR);
                return;
            }

            var addedForm = await _viewModel.AddFormAsync(availableForm, formName);
            // A null result from the add skips the load test and is treated as a failure.
            var formCanBeLoaded = addedForm != null && await CanFormBeLoaded(addedForm);
            // Stops if the fragment was detached during the awaits, leaving the added form in the
            // list.
            if (!IsAdded)
            {
                return;
            }

            if (formCanBeLoaded)
            {
                _formsListAdapter.Update(_viewModel.FormsList);
                ChangeHeaderVisibilityIfNeeded();
                // The index is looked up after the adapter update because FormActivity receives a
                // position in AddedForms, not the item.
                var addedFormIndex = _viewModel.AddedForms.IndexOf(addedForm);
                StartFormActivity(addedFormIndex);
            }
            else
            {
                PresentErrorDialog(string.Empty, RS.ERROR_CONTACT_SUPPORT);
                if (addedForm != null)
                {
                    // A form that was added but fails to load is removed again, so the list does
                    // not keep an entry that cannot be opened.
                    _viewModel.RemoveForm(addedForm);
                }
            }
        }

        private void DeleteForm(int formIndex)
        {
            _viewModel.RemoveForm(_viewModel.AddedForms[formIndex]);
            _formsListAdapter.Update(_viewModel.FormsList);
            ChangeHeaderVisibilityIfNeeded();
        }

        private void OnSwipe(ISwipeableViewHolder viewHolder)
        {
            if (viewHolder is FormsListAdapter.FormItemViewHolder formItemViewHolder)
            {
                // LayoutPosition is used as an AddedForms index, which relies on the adapter rows
                // matching that list.
                DeleteForm(formItemViewHolder.LayoutPosition);
            }
        }

        private void StartFormActivity(int position)
        {
            // FormIndexKey carries the index into AddedForms.
            var intent = new Intent(Activity, typeof(FormActivity))
                         .PutExtra(FormIndexKey, position);
            Activity.StartActivity(intent);
        }

        private async Task<bool> CanFormBeLoaded(IAddedFormSelectionItem addedForm)
        {
            try
            {
                // LoadForm runs on the thread pool; the returned model is discarded and only
                // whether it throws matters.
                await Task.Run(() => _viewModel.LoadForm(addedForm));
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        private async Task<bool> DoesFormTemplateExist(IAddedFormSelectionItem addedForm)
        {
            // A cached template returns true at once; otherwise the progress dialog covers the
            // download.
            if (!_viewModel.IsFormTemplateCached(addedForm))
            {
                DialogFragmentPresenter.ShowAllowingStateLoss(FragmentManager, FragmentTag + "TransparentProgressDialog", new TransparentProgressDialog(), true);
                var didDownloadFormTemplate = await _viewModel.DownloadFormTemplate(addedForm);
                DialogFragmentPresenter.DismissAllowingStateLoss(FragmentManager, FragmentTag + "TransparentProgressDialog");

                if (!didDownloadFormTemplate)
                {
                    return false;
                }
            }

            return true;
        }

        protected override void LoadData()
        {
            // BaseEditProjectFragment requires this method to be overridden, but not used.
        }

        public override void SaveData()
        {
            // BaseEditProjectFragment requires this method to be overridden, but not used.
        }

        public override string Tag => FragmentTag;
        public override string Title => RS.FORMS;
        public override int ContentDescriptionResId => Resource.String.content_description_toolbar_forms_button;

        #endregion
    }
}

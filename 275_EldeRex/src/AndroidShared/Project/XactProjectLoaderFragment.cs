/*
 * Drives the creation, opening and import of estimates for its activity, along with the
 * pay-per-estimate confirmation. A new project either goes straight to CreateNewEstimateAsync or
 * passes through a create screen. That screen reports back through OnActivityResult on small
 * screens and through the OnCreate listener otherwise. Create and edit share one progress dialog
 * found by tag, and both end in OpenProject, which dismisses the dialog and calls the subclass
 * hook OnProjectEdited. Subclasses also supply extra data loading before a project opens and the
 * handler that runs when pay-per-estimate confirmation ends.
 */
using System;
using System.Threading.Tasks;

using Shared.Res;
using Shared.Project;
using Shared.Data;
using ProjectType = Jalterel.Core.Project.ProjectType;
using ProjectLogger = Shared.Logging.ProjectLogger;
using EldeRex.ClaimInfo.Pricing;
using EstimateKeyPlus = Ixrerio.Interface.ITables.EstimateKeyPlus;
using EldeRex.ProjectLists.CreateProject;
using Android.OS;
using Android.Content;
using Android.Widget;
using EldeRex.AndroidShared.Dialogs;
using Android.Support.V4.Content;
using Shared.Models;
using Shared.Xm8Operations;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Utilities;
using Shared.Util;
using Ixrerio.Data.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Core.Sys;
using System.IO;
using Ixrerio.Data.SystemDoc;
using Android.Support.V4.App;

namespace EldeRex.AndroidShared.Project
{
    public abstract class XactProjectLoaderFragment : Fragment, ICreateProjectFragmentClosedListener, IPayPerEstimateDialogListener
    {
        private const string FragmentKey = "XactProjectLoaderFragment";
        private const string ProgressDialogTag = "XactProjectLoaderFragment.ProgressDialogKey";
        private const string SaveProjectErrorMessageDlgTag = "XactProjectLoaderFragment.SaveProjectErrorMessageDlgTag";
        protected const string ThankYouDialogTag = "XactProjectLoaderFragment.ThankYouDialogTag";
        private const string ProfileCodeNotFoundDialogTag = "XactProjectLoaderFragment.ProfileCodeNotFoundDialogTag";
        private const int CreateProjectRequestCode = 1234;

        private string _payPerEstimateDialogTag;

        protected abstract void OnProjectEdited();
        protected abstract Task LoadAdditionalEstimateDataAsync();
        protected abstract void PayPerEstimateFinishedHandler();

        /// <summary>
        /// Looked up by tag on each read instead of being stored, so it reflects whatever dialog
        /// the fragment manager holds, including one restored after recreation.
        /// </summary>
        public XactProgressDialogFragment ProjectProgressDialog
        {
            get
            {
                return FragmentManager.FindFragmentByTag(ProgressDialogTag) as XactProgressDialogFragment;
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Retained, so this same instance, together with the async work that refers to it,
            // survives activity recreation.
            RetainInstance = true;
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Only OK results from the full-screen create activity are handled; a cancelled or
            // other request does nothing here.
            if(requestCode == CreateProjectRequestCode && resultCode == (int)Android.App.Result.Ok)
            {
                CreateProjectArgs args = (CreateProjectArgs)data.GetParcelableExtra(CreateProjectFragment.CreateProjectArgsKey);
                CreateNewEstimateAsync(args).SafeContinueWith();
            }
        }

        public void AddNewProject()
        {
            if (UserRightsUtil.CanCreateProjectsUser)
            {
                Preferences preferences = Preferences.Instance;
                var newProjectModel = new NewProjectModel(new Xm8EstimateOperations(GlobalXm8StateWrapper.Xm8State), preferences);
                // When the create screen is skipped, the project uses the first synced profile
                // code, so SyncedProfileCodes must hold at least one entry.
                if (newProjectModel.ShouldShowNewProjectScreen)
                    ShowCreateProject();
                else
                {
                    var createProjectArgs = new CreateProjectArgs();
                    createProjectArgs.ProfileCode = preferences.SyncedProfileCodes[0];
                    CreateNewEstimateAsync(createProjectArgs).SafeContinueWith();
                }
            } 
            else
            {
                UiDisplayUtil.MakeCenteredToast(Activity, RS.MOBILE_INSUF_PRIV, ToastLength.Long).Show();
            }
        }
        
        private void ShowCreateProject()
        {
            // Small screens get a full-screen activity whose result comes back through
            // OnActivityResult; larger screens get a dialog that calls OnCreate on this listener.
            if (Preferences.Instance.SmallScreen)
            {
                var intent = new Intent(Activity, typeof(CreateProjectActivity));
                intent.PutExtra(EldeRex.AndroidShared.Activities.FullscreenDialogActivity.FragmentTagKey, CreateProjectFragment.FragmentTag);
                StartActivityForResult(intent, CreateProjectRequestCode);
            }
            else
            {
                var createProjFrag = new CreateProjectFragment();
                createProjFrag.SetDialogClosedListener(this);
                createProjFrag.Show(FragmentManager, CreateProjectFragment.FragmentTag);
            }
        }

        private async Task CreateNewEstimateAsync(CreateProjectArgs args)
        {
            DisplayProgressDialogWithMessage(RS.ADDING_NEW_PROJECT);
            // Removal comes before CurrentProjectModel is read, so the estimate is created in the
            // model obtained afterwards.
            ModelManager.RemoveCurrentProject();
            var projModel = ModelManager.CurrentProjectModel;

            LossTypeData lossTypeData = null;
            // A loss type is passed only when both code and description are non-empty; otherwise
            // CreateEstimate gets null.
            if (!string.IsNullOrEmpty(args.LossCode) && !string.IsNullOrEmpty(args.LossDesc))
            {
                lossTypeData = new LossTypeData()
                {
                    Code = args.LossCode,
                    UntranslatedDesc = args.LossDesc
                };
            }

            // Estimate creation runs on a thread-pool thread; the steps below resume after it
            // finishes.
            bool passed = await Task.Run(() => projModel.CreateEstimate(args.ProfileCode, args.ProjectCode, (Ixrerio.Data.ProjDoc.ProjectType)args.ProjectType, lossTypeData));

            if (!passed)
            {
                // On failure the project is removed again and the progress dialog is closed before
                // the error is shown, so nothing stays open.
                ModelManager.RemoveCurrentProject();
                DismissProgressDialog();
                ShowDialogSaveProjError();
                return;
            }

            projModel.SaveEstimate();

            Preferences preferences = Preferences.Instance;
            // These preferences are written only after a successful create and save.
            preferences.LastCreatedProjectProfileCode = args.ProfileCode;
            preferences.LastCreatedProjectType = (Ixrerio.Data.ProjDoc.ProjectType)args.ProjectType;
            ProjectLogger.CreatedProject(args.ProfileCode, preferences.InstanceId, preferences.InstanceName);
            await OpenProject(projModel);
        }

        private void ShowDialogSaveProjError()
        {
            // Shown through RunOnUiThread so the dialog appears on the UI thread from whatever
            // thread this is reached on.
            Activity.RunOnUiThread(() =>
            {
                XactMessageDialogFragment
                    .CreateDismissing(null, RS.SAVE_PROJECT_ERROR, RS.OK, null, null, null, true)
                    .Show(FragmentManager, SaveProjectErrorMessageDlgTag);
            });
        }

        protected void CreateNewProjectIfValidProfileSelected(string profileCode, string profileSelected)
        {
            // An empty code shows an error naming the selected profile and creates nothing.
            if (string.IsNullOrEmpty(profileCode))
            {
                var fragment = XactMessageDialogFragment.CreateDismissing(null, RS.ERROR_NO_PROFILE_CODE_FOUND(profileSelected), RS.OK, null, null, null, true);
                fragment.Show(FragmentManager, ProfileCodeNotFoundDialogTag);
            }
            else
            {
                ProjectDownloadHelper.AddProfileToFilterIfNecessary(profileCode, new ProjectFilterModel(ProjectFilterType.Local));
                AddNewProject();
            }
        }

        public async Task EditProjectAsync(EstimateKeyPlus estKey)
        {
            DisplayProgressDialogWithMessage(RS.MOBILE_LOADING);
            ProjectModel projectModel = await ProjectUtil.GetProjectModelAsync(estKey);
            await OpenProject(projectModel);
        }

        public async Task ImportEstimateDataAsync(bool isNewProject = false)
        {
            // The import file is named by the last path segment of the launching intent's data and
            // must already sit in the cache directory; if it is absent, nothing happens and no
            // message is shown.
            string filename = Activity.Intent.Data?.LastPathSegment;
            string filepath = Path.Combine(Activity.CacheDir.AbsolutePath, filename);
            if (File.Exists(filepath))
            {
                try
                {
                    var projectModel = ModelManager.CurrentProjectModel;
                    var importData = new EstimateDoc();
                    projectModel.CheckNewlyCreatedProject = isNewProject;
                    // Loading and copying run off the UI thread; if Load fails an error is raised
                    // and the photo import and save below are skipped.
                    await Task.Run(() =>
                    {
                        if (!importData.Load(filepath, true))
                            throw new InvalidDataException();

                        projectModel.CopyIntoEstData(importData);
                    });
                    // Photos are imported only after the estimate data has loaded and been copied.
                    await ImportPhotosAsync(importData.Images);
                    projectModel.SaveEstimate();
                    // Deleted only after a full import and save; on any failure the cached file
                    // stays in place.
                    File.Delete(filepath);
                }
                catch (FileNotFoundException)
                {
                    UiDisplayUtil.MakeCenteredToast(Activity, RS.ERROR_FILE_NOT_FOUND, ToastLength.Long).Show();
                }
                catch (Exception)
                {
                    // Also catches the InvalidDataException thrown when Load fails.
                    UiDisplayUtil.MakeCenteredToast(Activity, RS.ERROR_LOADING_ESTIMATE, ToastLength.Long).Show();
                }
            }
        }

        private async Task ImportPhotosAsync(ProjImagesDoc imageDocs)
        {
            IPhotoAlbumModel photosModel = ModelManager.CurrentProjectModel.Photos;
            // Each photo is imported separately on a thread-pool thread; one that returns null is
            // skipped without a broadcast.
            foreach (ProjImageDoc imageDoc in imageDocs.Items)
            {
                XWDateTime dateTaken = imageDoc.DateTaken;
                string takenBy = imageDoc.TakenBy;
                var photoModel = await Task.Run(() =>
                {
                    return MediaUtils.ImportPhoto(photosModel, imageDoc.Image, dateTaken, takenBy, RegionUtil.IsGlobal);
                });
                if (photoModel != null)
                {
                    var intent = new Intent("photo_imported");
                    intent.PutExtra("photo_imported_thumbnail_path", photoModel.ThumbnailPath);
                    LocalBroadcastManager.GetInstance(Activity).SendBroadcast(intent);
                }
            }
        }

        private async Task OpenProject(ProjectModel projectModel)
        {
            // A null model, such as a project that failed to load, shows a toast instead of
            // opening.
            if (projectModel != null)
            {
                await LoadAdditionalEstimateDataAsync();
                var priceListViewModel = Activity.GetViewModel<PriceListViewModel>();
                ProjectUtil.OpenProject(Activity, projectModel, priceListViewModel, true);
            }
            else
            {
                UiDisplayUtil.MakeCenteredToast(Context, RS.PROJECT_LOAD_FAILED_TRY_DOWNLOAD, ToastLength.Short).Show();
            }
            // Runs on both branches, so the progress dialog closes and the hook fires even when
            // opening fails.
            DismissProgressDialog();
            OnProjectEdited();
        }

        private void DisplayProgressDialogWithMessage(string message)
        {
            var progressDialog = Activity.SupportFragmentManager?.FindFragmentByTag(ProgressDialogTag) as XactProgressDialogFragment;
            // An already added dialog only has its text updated, so successive steps such as
            // create then open reuse one dialog instead of stacking them.
            if (progressDialog != null && progressDialog.IsAdded)
            {
                progressDialog.UpdateStatus(message);
                return;
            }
            
            progressDialog = XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.IndeterminateWheel, message);
            progressDialog.Show(Activity.SupportFragmentManager, ProgressDialogTag);
            // Commits the show at once, so a lookup by tag right afterwards, as in
            // DismissProgressDialog, finds the dialog.
            Activity?.SupportFragmentManager?.ExecutePendingTransactions();
        }

        private void DismissProgressDialog()
        {
            if ((Activity?.SupportFragmentManager?.FindFragmentByTag(ProgressDialogTag) is XactProgressDialogFragment progressDialog))
            {
                // Allowing state loss lets the dismissal go through even when an async step ends
                // after the activity has saved its state.
                progressDialog.DismissAllowingStateLoss();
            }
        }

        public void OnCreate(CreateProjectArgs args)
        {
            CreateNewEstimateAsync(args).SafeContinueWith();
        }

        public void OnCancel()
        {

        }

        public void OnOk(PayPerEstimateDialog dlg, bool isCheckedDontShowAgain)
        {
            // Inverted: ticking the don't-show-again box turns the confirmation preference off.
            Preferences.Instance.ShowPayPerEstimateAccountConfirmMessage = !isCheckedDontShowAgain;
            var dialogFragment = XactMessageDialogFragment.CreateDismissing(RS.THANK_YOU, RS.YOUR_ACCOUNT_WILL_BE_CHARGED_GOING_FORWARD, 
                RS.OK, null, null, null,  true);

            // PayPerEstimateFinishedHandler runs only when the thank-you dialog's OK button is
            // pressed.
            dialogFragment.OnPositiveButton = (Bundle bundle) => PayPerEstimateFinishedHandler();

            dialogFragment.Show(FragmentManager, ThankYouDialogTag);
        }

        public void OnCancel(PayPerEstimateDialog dlg)
        {
        }

        protected void CheckForPayPerEstimate()
        {
            // Without confirmation, the handler runs at once; with it, the handler runs only after
            // OnOk and the thank-you OK, and cancelling runs nothing.
            if (PayPerEstimate.IsEnabled() && PayPerEstimate.ShouldShowAccountConfirmation())
            {
                ConfirmAccountUsage();
            }
            else
            {
                PayPerEstimateFinishedHandler();
            }
        }

        private void ConfirmAccountUsage()
        {
            var dlg = PayPerEstimateDialog.Create();
            dlg.SetListener(this);
            // The tag is taken from the dialog's unique id and kept in _payPerEstimateDialogTag.
            _payPerEstimateDialogTag = dlg.UniqueStringId;

            dlg.Show(FragmentManager, _payPerEstimateDialogTag);
        }
    }
}

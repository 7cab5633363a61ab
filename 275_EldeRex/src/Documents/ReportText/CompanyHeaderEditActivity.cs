/*
 * Edits a single company header, either an existing one named by the CompanyHeaderCodeKey extra or
 * a new one, with fields for code, name, info and an image. When shared statics are ready,
 * FinishCreate builds the views, the toolbar, the permission granter and the
 * CompanyHeaderViewModel; otherwise the activity only starts InitializationActivity. SaveUI copies
 * the fields into the view model on pause, after an image is picked and before saving, and
 * UpdateHeaderDisplay copies them back on start. Saving runs in the view model, whose observed
 * values drive the progress dialog, finishing on success and error toasts. Tapping the image asks
 * for storage permission before the photo picker opens.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using Shared.Project;
using Shared.Res;
using Ixdalor.Helpers;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.InputFilters;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Photos;

namespace EldeRex.Documents.ReportText
{
    [Activity(Label = "CompanyHeaderEditActivity")]
    public class CompanyHeaderEditActivity : XactActivity, View.IOnClickListener, IPermissionHost
    {
        /// <summary>
        /// Intent extra with the code of the header to edit; when it is absent the screen adds a
        /// new header, which SetTitle and SaveUI both rely on.
        /// </summary>
        public const string CompanyHeaderCodeKey = "CompanyHeaderCode";
        public const string FragmentTag = "EldeRex.parameters.CompanyHeaderEditFragment";

        private const string CompanyEditSavingDialog = "EldeRex.parameters.CompanyHeaderEditFragment.CompanyEditSavingDialog";
        private const string CompanyHeaderCannotSaveDialogTag = "EldeRex.parameters.CompanyHeaderEditFragment.CompanyHeaderCannotSaveDialog";

        /// <summary>
        /// Only permission results carrying this code are handled in PermissionsCheck; any other
        /// code is ignored.
        /// </summary>
        private const int PermissionRequestCode = 121;

        private XactEditText _companyInfo;
        private ImageView _imageView;
        private XactEditText _companyCodeText;
        private XactEditText _companyNameText;

        private IPermissionGranter _permissionGranter;
        private CompanyHeaderViewModel _companyHeaderViewModel;
        /// <summary>
        /// Set when permission is granted through the system dialog and consumed in OnPostResume,
        /// so the picker starts once the activity has resumed.
        /// </summary>
        private bool ShouldStartPhotoGalleryActivity { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Without ready statics, null is passed so the base class does not restore from the
            // bundle; the bundle is kept in the intent below instead.
            base.OnCreate(InitializationHelper.AreStaticsReady() ? savedInstanceState : null);
            SetContentView(Resource.Layout.activity_company_header_edit);
            
            // Only this branch calls FinishCreate, so until statics are ready every view field and
            // the view model stay null.
            if (InitializationHelper.AreStaticsReady())
            {
                FinishCreate();
                return;
            }
            // If statics are not ready and no initialization is to start, nothing more is set up
            // here.
            if (InitializationHelper.ShouldStartInitialization())
            {
                // Keeps the saved bundle in this activity's own intent under SavedStateKey.
                Intent.PutExtra(SavedStateKey, savedInstanceState);
                var initializationIntent = new Intent(this, typeof(InitializationActivity));
                // Copies the estimate key extra onto the initialization intent.
                EstimateKeyUtil.CopyEstimateKey(Intent, initializationIntent, EstimateKeyUtil.EstimateKeyUtilKey);
                StartActivityForResult(initializationIntent, InitializationRequestCode);
            }
        }

        private void FinishCreate()
        {
            InitializeView();
            InitializeToolbar();
            AddCompanyHeaderViewModel();
        }

        protected override void OnPostResume()
        {
            base.OnPostResume();

            if (ShouldStartPhotoGalleryActivity)
            {
                StartPhotoGalleryActivity();
                ShouldStartPhotoGalleryActivity = false;
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Same guard as OnPause: the views and view model exist only after FinishCreate.
            if (!InitializationHelper.AreStaticsReady())
            {
                return;
            }

            SetTitle();
            // Refills the fields from the view model, which holds whatever SaveUI last stored.
            UpdateHeaderDisplay();
        }

        protected override void OnPause()
        {
            base.OnPause();
            if (!InitializationHelper.AreStaticsReady())
            {
                return;
            }

            // Storing the fields on every pause keeps edits from being lost when OnStart refills
            // them from the view model.
            SaveUI();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Drops the granter, which was attached to this activity as its permission host.
            _permissionGranter = null;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.action_save, menu);
            menu.FindItem(Resource.Id.save)?.SetTitle(RS.SAVE);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.save)
            {
                OnSave();
                return true;
            }
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A result without data is ignored, even when its result code is OK.
            if (data == null)
            {
                return;
            }
            // Request code 0 is the one StartPhotoGalleryActivity uses.
            if (requestCode == 0 && resultCode == Result.Ok)
            {
                // Only the first selected path is used; the picker is started with multi-select
                // off.
                var toArr = data.GetStringArrayExtra("selected_images");
                Bitmap b = null;
                if (toArr != null && toArr.Any())
                {
                    var uri = MediaUtils.GetImageUriFromContentResolver(toArr.First());
                    // SdkInt above 27 means API 28 or later, where ImageDecoder exists; older
                    // versions fall back to MediaStore.Images.Media.GetBitmap.
                    if ((int)Android.OS.Build.VERSION.SdkInt > 27)
                    {
                        b = ImageDecoder.DecodeBitmap(ImageDecoder.CreateSource(this.ContentResolver, uri));
                    }
                    else
                    {
                        b = MediaStore.Images.Media.GetBitmap(ContentResolver, uri);
                    }
                   
                    _imageView.SetImageBitmap(b);
                    // Stores the picked image in the view model at once, as JPEG bytes via SaveUI.
                    SaveUI();
                }
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // True marks a response to the system dialog, so the picker start is deferred to
            // OnPostResume.
            PermissionsCheck(requestCode, permissions, grantResults, true);
        }

        private void InitializeView()
        {
            FindViewById<XactTextView>(Resource.Id.lblCompanyImage).Text = RS.LBL_IMAGE;
            
            _companyCodeText = FindViewById<XactEditText>(Resource.Id.companyCode);
            _companyCodeText.Title = RS.LBL_CODE;

            _companyNameText = FindViewById<XactEditText>(Resource.Id.companyName);
            _companyNameText.Title = RS.COMPANY_NAME;
            _imageView = FindViewById<ImageView>(Resource.Id.image);
            _imageView.SetOnClickListener(this);           

            // Code is filtered by CodeInputFilter and capped at 32 characters; name is capped at
            // 80 below.
            _companyCodeText.InputFilters = new IInputFilter[]{new CodeInputFilter(), new InputFilterLengthFilter(32) };
            _companyNameText.InputFilters = new IInputFilter[] { new InputFilterLengthFilter(80) };

            _companyInfo = FindViewById<XactEditText>(Resource.Id.info);
            _companyInfo.Title = RS.LBL_INFO;
        }
        
        private void InitializeToolbar()
        {
            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.SetTitleTextAppearance(this, Resource.Style.ToolbarTitleFontStyle);     
            SetSupportActionBar(toolbar);
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Title = Title;

            // OnClick and the PermissionsResult callback both depend on this granter, which is
            // attached to this activity as the permission host.
            _permissionGranter = new XactPermissionGranter();
            _permissionGranter.AttachPermissionHost(this);
        }

        private void SetTitle()
        {
            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            // No code extra means a new header, so a generic title is used instead of the view
            // model's.
            if (Intent.GetStringExtra(CompanyHeaderCodeKey) == null)
            {
                toolbar.Title = RS.COMPANY_HEADER;
            }
            else
            {
                toolbar.Title = _companyHeaderViewModel.Title;
            }
        }
        
        private void AddCompanyHeaderViewModel()
        {
            _companyHeaderViewModel = this.GetViewModel<CompanyHeaderViewModel>();

            // Loading runs only for a view model that has not been initialized yet, so one that
            // already holds data is not reloaded.
            if ( _companyHeaderViewModel.NeedsInit)
            {
                var helper = new CompanyHeaderHelper(ModelManager.CurrentProjectModel.ReportText);
                // Loads the header named by the extra; for a new header the extra is null.
                helper.LoadCompanyHeaderIfNeeded(Intent.GetStringExtra(CompanyHeaderCodeKey));
                _companyHeaderViewModel.Init(helper);
            }
            // The three observers map save progress to the progress dialog, completion to Finish
            // or an error dialog, and error text to a toast.
            _companyHeaderViewModel.SaveInProgress.Observe(this, SaveInProgress);
            _companyHeaderViewModel.AddOrEditCompleted.Observe(this, OnAddEditComplete);
            _companyHeaderViewModel.ErrorMessage.Observe(this, ShowErrorMessage);
        }

        private void PermissionsCheck(int requestCode, string[] permissions, Permission[] grantResults, bool isResponseToSystemDialog)
        {
            if (requestCode == PermissionRequestCode)
            {
                // permissions and grantResults are read pairwise by index.
                for (int idx = 0, size = permissions.Length; idx < size; ++idx)
                {
                    // Only a granted ReadExternalStorage entry opens the picker; others are
                    // skipped.
                    if ((permissions[idx] == Android.Manifest.Permission.ReadExternalStorage) && (grantResults[idx] == Permission.Granted))
                    {
                        if (isResponseToSystemDialog)
                        {
                            ShouldStartPhotoGalleryActivity = true;
                        }
                        else
                        {
                            // From the granter callback the picker starts right away.
                            StartPhotoGalleryActivity();
                        }
                    }
                }
            }
        }

        private void OnSave()
        {
            // Null until FinishCreate has run, in which case the save menu does nothing.
            if (_companyHeaderViewModel != null)
            {
                // Fields are flushed into the view model first so the save uses current text and
                // image.
                SaveUI();
                _companyHeaderViewModel.SaveCompanyHeaderAsync(Intent.GetStringExtra(CompanyHeaderCodeKey));
            }
        }

        private void SaveUI()
        {
            // Original code comes from the intent, null when adding a new header.
            _companyHeaderViewModel.OriginalCode = Intent.GetStringExtra(CompanyHeaderCodeKey);
            _companyHeaderViewModel.CompanyName = _companyNameText.Text;
            _companyHeaderViewModel.Info = _companyInfo.Text;
            _companyHeaderViewModel.Code = _companyCodeText.Text;
            // Image is only replaced when the view shows a BitmapDrawable; otherwise the view
            // model keeps its previous bytes.
            var bitmapDrawable = _imageView.Drawable as BitmapDrawable;
            if (bitmapDrawable != null)
            {
                _companyHeaderViewModel.Image = MediaUtils.GetJpegCompressedByteArrayFromBitmap(bitmapDrawable.Bitmap);
            }
        }

        private void UpdateHeaderDisplay()
        {
            // The custom item indicator is stripped from the code for display, and null values
            // show as empty text.
            _companyCodeText.Text = ReportTextModel.RemoveCustomItemIndicator(_companyHeaderViewModel.Code ?? string.Empty);
            _companyNameText.Text = _companyHeaderViewModel.CompanyName?? string.Empty;
            _companyInfo.Text = _companyHeaderViewModel.Info?? string.Empty;

            var bitmap = MediaUtils.GetBitmap(_companyHeaderViewModel.Image);
            _imageView.SetImageBitmap(bitmap);
        }

        private void OnAddEditComplete(bool success)
        {
            // Success closes the screen; failure shows a dismissing dialog with the cannot-save
            // message.
            if (success)
            {
                Finish();
            }
            else
            {
                var dlg = XactMessageDialogFragment.CreateDismissing(null, RS.COMPANY_HEADER_CANNOT_SAVE, RS.OK, null);
                dlg.Show(SupportFragmentManager, CompanyHeaderCannotSaveDialogTag);
            }
        }

        private void StartPhotoGalleryActivity()
        {
            var intent = new Intent(this, typeof(PhotoSelectionActivity));
            intent.PutExtra("allow_multi_select", false);
            // Request code 0 is matched in OnActivityResult.
            StartActivityForResult(intent, 0);
        }

        private void SaveInProgress(bool isSaving)
        {
            if (isSaving)
            {
                ShowSavingDialog();
            }
            else
            {
                DismissSavingDialog();
            }
        }

        private void ShowSavingDialog()
        {
            // A dialog already shown under this tag is reused, so repeated true values don't stack
            // dialogs.
            if (SupportFragmentManager.FindFragmentByTag(CompanyEditSavingDialog) as XactProgressDialogFragment == null)
            {
                var savingDialog = XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.IndeterminateWheel, RS.SAVING, 0, false);
                savingDialog.Show(SupportFragmentManager, CompanyEditSavingDialog);
            }
        }

        /// <summary>
        /// DismissAllowingStateLoss lets the dialog close even after the activity state has been
        /// saved.
        /// </summary>
        private void DismissSavingDialog()
        {
            (SupportFragmentManager.FindFragmentByTag(CompanyEditSavingDialog) as XactProgressDialogFragment)?.DismissAllowingStateLoss();
        }

        private void ShowErrorMessage(string message)
        {
            UiDisplayUtil.MakeCenteredToast(this, message, ToastLength.Long).Show();
        }

        /// <summary>
        /// Only the image view registers this listener, so any click asks for storage read
        /// permission; the answer comes back through PermissionsResult or
        /// OnRequestPermissionsResult.
        /// </summary>
        public void OnClick(View view)
        {
            _permissionGranter.RequestPermission(Android.Manifest.Permission.ReadExternalStorage, PermissionRequestCode);
        }

        public AppCompatActivity GetHostActivity() => this;

        /// <summary>
        /// Callback from the granter; false makes PermissionsCheck open the picker at once.
        /// </summary>
        public void PermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            PermissionsCheck(requestCode, permissions, grantResults, false);
        }
    }
}

/*
 * Shows one album photo for annotation and wires together the annotation view, the tool flyout,
 * the width toolbar and the albums view model. The album id and photo index come from the fragment
 * arguments, and the view model's live data loads the photo, or its earlier annotation, into the
 * view. Tool and color choices arrive as local broadcasts from the flyout, which are handled only
 * between OnStart and OnStop. View callbacks hide the controls while drawing and refresh undo and
 * clear afterwards. Home, back, save and delete all finish by calling OnFinished on the host,
 * after saving, prompting or removing the annotation.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Shared.Logging;
using Shared.Res;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Photos.Annotations;
using EldeRex.Photos.ViewModels;
using EldeRex.Photos.ViewModels.DisplayData;
using EldeRex.AndroidShared.SlidingBottomSheet;

namespace EldeRex.Photos.MediaEdit
{
  public class PhotoAnnotationFragment : Fragment, IDialogInterfaceOnClickListener, VelroFenBroadcastReceiverListener, IAnnotatePhotoToolsListener, IChildMediaFragment, IBackButtonListener
  {
    #region Fields

    public const string FragmentTag = nameof(PhotoAnnotationFragment);
    public const string ConfirmDeleteAnnotationsDialogTag = "ConfirmDeleteAnnotationsDialog";
    public const string TextAnnotationDialogTag = nameof(TextAnnotationDialogTag);
    /// <summary>
    /// PhotoAnnotationFlyout uses these action names and extra keys when it broadcasts. OnStart's
    /// filter and OnReceive here read the same constants, so the two sides always match.
    /// </summary>
    public const string SetAnnotationColor = nameof(PhotoAnnotationFragment) + ".SetAnnotationColor";
    public const string ActiveColor = nameof(PhotoAnnotationFragment) + ".ActiveColor";
    public const string SetAnnotationFactory = nameof(PhotoAnnotationFragment) + ".SetAnnotationFactory";
    public const string ActiveAnnotation = nameof(PhotoAnnotationFragment) + ".ActiveAnnotation";
    public const string BundleLineWidthTag = nameof(PhotoAnnotationFragment) + "LineWidthTag";

    public const string PhotoIndexKey = "PhotoAnnotationFragment.PhotoIndex";
    public const string PhotoAlbumIdKey = "PhotoAnnotationFragment.PhotoAlbumId";

    /// <summary>
    /// These match Android's dialog button values: positive is -1 and negative is -2. The neutral
    /// No button, -3, goes to the non-cancel branch of OnClick.
    /// </summary>
    private const int CancelButton = -2;
    private const int YesButton = -1;
    private const int UnknownId = -1;

    // The time to animate the toolbar and flyout off the screen.
    private const int HideToolbarDuration = 200;

    /// <summary>
    /// Set when the save prompt is shown and kept in the saved state, so a recreated fragment shows
    /// the prompt again.
    /// </summary>
    private bool _saveDialogShowing;
    private AnnotateImageView _imageView;
    private PhotoAnnotationFlyout _flyout;
    /// <summary>
    /// Position for a pending text annotation. It is recorded on tap and moved when the image size
    /// changes, so the text is placed correctly once the dialog returns.
    /// </summary>
    private float _textX;
    private float _textY;
    private XactBroadcastReceiver _receiver;
    private AnnotatePhotoToolbar _annotateToolbar;
    private IPhotoAnnotationFragmentListener _listener;
    private AlbumsViewModel _albumsViewModel;

    /// <summary>
    /// Both values are read from Arguments on every use, so the fragment needs the bundle that
    /// NewInstance sets.
    /// </summary>
    private string PhotoAlbumId => Arguments.GetString(PhotoAlbumIdKey);

    private int PhotoIndex => Arguments.GetInt(PhotoIndexKey);

    #endregion

    #region Fragment Methods

    public static PhotoAnnotationFragment NewInstance(string photoAlbumId, int photoIndex)
    {
      var fragment = new PhotoAnnotationFragment();
      var bundle = new Bundle();
      bundle.PutInt(PhotoIndexKey, photoIndex);
      bundle.PutString(PhotoAlbumIdKey, photoAlbumId);
      fragment.Arguments = bundle;
      return fragment;
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);

      _saveDialogShowing = false;

      _receiver = new XactBroadcastReceiver();
      _receiver.SetListener(this);
      HasOptionsMenu = true;

      _albumsViewModel = Activity.GetViewModel<AlbumsViewModel>();
      // Start observing the photos from the albums view model. OnPhotoChanged will be called when the photos are changed or when observing starts for the first time.
      // The automatic observer managing will remove this observation for us when the lifecycle ends.
      _albumsViewModel.GetMediaLiveData(PhotoAlbumId).Observe(this, OnPhotoChanged);
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      var view = inflater.Inflate(Resource.Layout.fragment_image_annotation, container, false);

      _imageView = view.FindViewById<AnnotateImageView>(Resource.Id.PhotoAnnotationView);
      _imageView.NotifyBeginTextAnnotation = OnBeginTextAnnotation;
      _imageView.NotifyOnSizeChanged = OnImageSizeChanged;
      _imageView.NotifyBeginAnnotation = OnBeginAnnotation;
      _imageView.NotifyFinishedAnnotation = OnFinishedAnnotation;

      _annotateToolbar = view.FindViewById<AnnotatePhotoToolbar>(Resource.Id.PhotoAnnotationToolbar);
      _annotateToolbar.AnnotationToolbarListener = this;

      _flyout = view.FindViewById<PhotoAnnotationFlyout>(Resource.Id.Flyout);

      // The Image View and flyout should each be restored
      if (savedInstanceState != null)
      {
        // An AlertDialog shown directly is not restored with the fragment, so this flag is used to
        // build and show a new one.
        _saveDialogShowing = savedInstanceState.GetBoolean("SaveDialogShowing");
        if (_saveDialogShowing)
        {
          ShowSaveDialog();
        }

        _imageView.Retrieve(savedInstanceState, "ImageView");
        _flyout.RestoreState(savedInstanceState);
      }

      // On a fresh start there is no bundle and the width is 0. The image view then takes the
      // toolbar's width so the two agree.
      _annotateToolbar.LineWidth = savedInstanceState?.GetInt(BundleLineWidthTag) ?? 0;
      _imageView.LineWidth = _annotateToolbar.LineWidth;

      _annotateToolbar.SetIndicatorColor(_imageView.AnnotationColor);
      _annotateToolbar.SetUndoEnabled(_imageView.CanUndo());
      _annotateToolbar.SetClearEnabled(_imageView.CanClear());

      _flyout.SelectActiveTool();

      return view;
    }

    public override void OnSaveInstanceState(Bundle outState)
    {
      base.OnSaveInstanceState(outState);
      outState.PutBoolean("SaveDialogShowing", _saveDialogShowing);
      outState.PutInt(BundleLineWidthTag, _annotateToolbar.LineWidth);

      _imageView.Store(outState, "ImageView");
      _flyout.SaveState(outState);
    }

    public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
    {
      menu.Clear();
      inflater.Inflate(Resource.Menu.photo_annotation, menu);
    }

    public override void OnPrepareOptionsMenu(IMenu menu)
    {
      menu.FindItem(Resource.Id.MenuSave).SetTitle(RS.SAVE);
      _listener?.SetActionBarTitle(GetTitle());
    }

    public override bool OnOptionsItemSelected(IMenuItem item)
    {
      // Every menu selection first hides the bottom sheet, including items that are passed on to
      // the base class.
      _listener?.SetBottomSheetBehaviorState(SlidingBottomSheetBehavior.StateHidden);
      var itemId = item.ItemId;
      switch (itemId)
      {
        case Android.Resource.Id.Home:
          // The home button at top left.
          HomePressed();
          return true;
        case Resource.Id.MenuSave:
          // The save button at top right.
          Save();
          // Save does nothing when the image is unmodified, but the host is told the fragment is
          // finished either way.
          _listener?.OnFinished(PhotoIndex);
          return true;
      }
      return base.OnOptionsItemSelected(item);
    }

    public override void OnPause()
    {
      base.OnPause();
      // If the text dialog is still open on pause, its handler is detached and its current text is
      // added at the recorded position. The last argument here is false, while OnFinishedText
      // passes true on OK. OnResume reattaches the handler through SetupDialogListeners.
      if (FragmentManager.FindFragmentByTag(TextAnnotationDialogTag) is TextInputDialog textAnnotationDialog)
      {
        textAnnotationDialog.OnXactDialogButton -= OnFinishedText;
        _imageView.AddTextAnnotation(textAnnotationDialog.TextValue ?? string.Empty, _textX, _textY, false);
      }
    }

    public override void OnResume()
    {
      base.OnResume();
      SetupDialogListeners();

      // Small and normal screen sizes are locked to portrait. Larger screens keep their
      // orientation setting.
      if (UiDisplayUtil.IsDeviceSize(ScreenLayout.SizeSmall, ScreenLayout.SizeNormal))
      {
        Activity.RequestedOrientation = ScreenOrientation.Portrait;
      }
    }

    public override void OnStart()
    {
      base.OnStart();
      NavigationLogger.EnteredPage(NavigationPage.PhotoAnnotation);
      var filter = new IntentFilter();
      filter.AddAction(SetAnnotationColor);
      filter.AddAction(SetAnnotationFactory);
      // Paired with UnregisterReceiver in OnStop, so flyout broadcasts are handled only while the
      // fragment is started.
      LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(_receiver, filter);
    }

    public override void OnStop()
    {
      base.OnStop();
      LocalBroadcastManager.GetInstance(Activity).UnregisterReceiver(_receiver);
      NavigationLogger.LeftPage(NavigationPage.PhotoAnnotation);
    }

    public override void OnAttach(Context context)
    {
      base.OnAttach(context);
      // Null when the host does not implement the interface. Every call on it is null-conditional
      // and is skipped in that case.
      _listener = context as IPhotoAnnotationFragmentListener;
    }

    public override void OnDetach()
    {
      _listener = null;
      base.OnDetach();
    }

    public void HomePressed()
    {
      // An unmodified image finishes at once. Otherwise the Yes/No/Cancel prompt decides, and
      // OnClick finishes for Yes and No.
      if (_imageView.IsImageModified())
      {
        // Prompt to save annotations if the image has been modified
        ShowSaveDialog();
      }
      else
      {
        _listener?.OnFinished(PhotoIndex);
      }
    }

    #endregion Fragment Methods

    #region Private Methods

    private void SetupDialogListeners()
    {
      // The confirm delete dialog may have been left open when the fragment was paused
      if (FragmentManager.FindFragmentByTag(ConfirmDeleteAnnotationsDialogTag) is XactMessageDialogFragment confirmDeleteDialog)
      {
        confirmDeleteDialog.OnPositiveButton = OnConfirmDeleteAnnotations;
      }

      // The label dialog may have been left open when the fragment was paused
      if (FragmentManager.FindFragmentByTag(TextAnnotationDialogTag) is TextInputDialog labelDialog)
      {
        // Added again here because OnPause removed it.
        labelDialog.OnXactDialogButton += OnFinishedText;
      }
    }

    /// <summary>
    /// The user has tapped on the image for a text annotation, display the dialog to get the new text
    /// </summary>
    public void OnBeginTextAnnotation(float x, float y)
    {
      _textX = x;
      _textY = y;

      var dialog = TextInputDialog.Create(string.Empty, RS.LBL_PHOTO_ANNOTATION_TEXT, string.Empty, RS.OK, RS.CANCEL, false);
      // Not cancelable, so the back key or a touch outside cannot dismiss it.
      dialog.Cancelable = false;
      dialog.OnXactDialogButton += OnFinishedText;
      dialog.Show(FragmentManager, TextAnnotationDialogTag);
    }

    public void OnImageSizeChanged(float newTextX, float newTextY)
    {
      _textX = newTextX;
      _textY = newTextY;
    }

    public void OnBeginAnnotation(float x, float y)
    {
      // The toolbar moves only while its translation is below float.Epsilon, meaning at rest at 0,
      // so it slides down by its height once. The flyout slides up by half its height.
      if (_annotateToolbar.TranslationY < float.Epsilon)
      {
        _annotateToolbar.Animate().TranslationYBy(_annotateToolbar.Height).SetDuration(HideToolbarDuration);
      }
      if (_flyout.TranslationY < float.Epsilon)
      {
        _flyout.Animate().TranslationYBy(-_flyout.Height / 2).SetDuration(HideToolbarDuration);
      }
      _flyout.HideToolsAndCategories();
    }

    public void OnFinishedAnnotation()
    {
      _annotateToolbar.SetUndoEnabled(_imageView.CanUndo());
      _annotateToolbar.SetClearEnabled(_imageView.CanClear());

      // Each control moves back by the negative of its current offset. For example, a toolbar at
      // 120 pixels moves by -120 and comes to rest at 0, even if it was stopped mid-slide.
      var toolbarDisplacement = _annotateToolbar.TranslationY;
      _annotateToolbar.ClearAnimation();
      _annotateToolbar.Animate().TranslationYBy(-toolbarDisplacement).SetDuration(HideToolbarDuration);

      var flyoutDisplacement = _flyout.TranslationY;
      _flyout.ClearAnimation();
      _flyout.Animate().TranslationYBy(-flyoutDisplacement).SetDuration(HideToolbarDuration);

      _flyout.LogAnnotatedPhoto();

      _imageView.Invalidate();
    }

    /// <summary>
    /// Called when the set of photos is updated.
    /// </summary>
    private void OnPhotoChanged(IList<IMediaDisplayData> media)
    {
      // Skips indexes outside the list, such as index 3 when the album has 2 items, and entries
      // that aren't photos. An existing annotation image is preferred over the original, and the
      // flag tells the view which one it received.
      if (PhotoIndex >= 0 && PhotoIndex < media.Count)
      {
        if (media[PhotoIndex] is IPhotoDisplayData photo)
        {
          var photoPath = photo.HasAvailableAnnotation ? photo.AnnotationPath : photo.PhotoPath;
          if (photoPath != null)
          {
            _imageView.Initialize(photoPath, photo.HasAvailableAnnotation);
          }
        }
      }
    }

    /// <summary>
    /// Save the current set of annotations to the new image file. Does nothing if there are no changes to save.
    /// </summary>
    private void Save()
    {
      if (_imageView.IsImageModified())
      {
        // The bitmap is recycled as soon as SaveAnnotations returns, so that call must be finished
        // with it by then.
        var bitmap = _imageView.GetFlattenedAnnotation();
        if (bitmap != null)
        {
          _albumsViewModel.SaveAnnotations(PhotoAlbumId, PhotoIndex, bitmap);
          bitmap.Recycle();
        }
      }
    }

    private void ShowSaveDialog()
    {
      var builder = new AlertDialog.Builder(Context);
      builder.SetMessage(RS.ANNOTATED_IMAGE_MODIFIED);
      builder.SetPositiveButton(RS.YES, this);
      builder.SetNegativeButton(RS.CANCEL, this);
      builder.SetNeutralButton(RS.NO, this);

      var alert = builder.Create();
      // Set before showing, so OnSaveInstanceState keeps it if the fragment is recreated while the
      // prompt is open. In OnClick, only Cancel clears it.
      _saveDialogShowing = true;
      alert.Show();
    }

    private void OnFinishedText(XactDialogFragment sender, int eventId)
    {
      // If DialogResult was OK, then get the text from the dialog
      if (eventId == XactDialogFragment.DialogEventPositiveButton)
      {
        var textValue = ((TextInputDialog) sender).TextValue;
        // Text is added only for the positive button, with true as the last argument. In every
        // case the dialog is dismissed and the handler removed.
        _imageView.AddTextAnnotation(textValue, _textX, _textY, true);
      }
      sender.Dismiss();
      sender.OnXactDialogButton -= OnFinishedText;
    }

    private void OnConfirmDeleteAnnotations(Bundle bundle)
    {
      (FragmentManager.FindFragmentByTag(ConfirmDeleteAnnotationsDialogTag) as XactMessageDialogFragment)?.Dismiss();

      // The confirm dialog is dismissed by its tag, because this handler receives only a bundle.
      // Then the stored annotation file is removed and the view cleared before the host is told
      // the fragment is done.
      _albumsViewModel?.RemoveAnnotationFile(PhotoAlbumId, PhotoIndex);
      _imageView.Clear();
      _listener?.OnFinished(PhotoIndex);
    }

    #endregion

    #region VelroFenBroadcastReceiverListener Methods

    public void OnReceive(Context context, Intent intent)
    {
      switch (intent.Action)
      {
        case SetAnnotationColor:
          // Falls back to the red color resource when the extra is missing. The value is a
          // resource id, which the toolbar takes through SetIndicatorColorId.
          var color = intent.GetIntExtra(ActiveColor, Resource.Color.photoAnnotationRed);
          _imageView.SetAnnotationColor(color);
          _annotateToolbar.SetIndicatorColorId(color);
          break;
        case SetAnnotationFactory:
          _listener?.SetBottomSheetBehaviorState(SlidingBottomSheetBehavior.StateHidden);
          // A missing extra, or one that is not an IAnnotationFactory, becomes null and is still
          // assigned to the view.
          var annoFactory = intent.GetParcelableExtra(ActiveAnnotation) as IAnnotationFactory;
          _imageView.AnnotationFactory = annoFactory;
          break;
      }
    }

    #endregion VelroFenBroadcastReceiverListener Methods

    #region IDialogInterfaceOnClickListener Methods

    public void OnClick(IDialogInterface dialog, int position)
    {
      // If this save dialog was visible, assume that saving isn't desired.
      if (position.Equals(CancelButton))
      {
        _saveDialogShowing = false;
        dialog.Dismiss();
      }
      else
      {
        // Yes saves before finishing. No, the neutral button, finishes without saving.
        if (position.Equals(YesButton))
        {
          Save();
        }
        dialog.Dismiss();

        _listener?.OnFinished(PhotoIndex);
      }
    }
    #endregion IDialogInterfaceOnClickListener Methods

    #region IAnnotationToolBarListener Methods

    public void OnUndoClicked()
    {
      _imageView.Undo();
      // Undo and clear availability are refreshed after every change so the toolbar buttons match
      // the view's history.
      _annotateToolbar.SetUndoEnabled(_imageView.CanUndo());
      _annotateToolbar.SetClearEnabled(_imageView.CanClear());
    }

    public void OnDeleteClicked()
    {
      var confirmDeleteAnnotations = XactMessageDialogFragment.CreateDismissing(null, RS.CONFIRM_DELETE_ANNOTATIONS, RS.DELETE,
        RS.CANCEL);
      // SetupDialogListeners sets this same handler again on the dialog found by this tag after a
      // pause, so both places must use the same tag.
      confirmDeleteAnnotations.OnPositiveButton = OnConfirmDeleteAnnotations;
      confirmDeleteAnnotations.Show(FragmentManager, ConfirmDeleteAnnotationsDialogTag);
    }

    #endregion

    #region IAnnotatePhotoToolsListener Methods

    public void OnAnnotationWidthChanged(int size)
    {
      _imageView.LineWidth = size;
    }

    #endregion

    #region IChildMediaFragment Methods

    public string GetTitle()
    {
      return RS.LBL_PHOTO_ANNOTATION_TITLE;
    }

    #endregion

    #region IBackButtonListener Methods

    public bool OnBackButton()
    {
      HomePressed();
      return true;
    }
    public string CurrentMediaGuid()
    {
      return _albumsViewModel.GetMediaGuidFromIndex(Arguments.GetString(PhotoAlbumIdKey), PhotoIndex);
    }

    #endregion

  }
}

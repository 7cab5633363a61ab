/*
 * Hosts the sketch editor in an Android fragment and ties it to the current project model's
 * workspace controller through the fragment lifecycle. OnAttach takes the estimate provider, the
 * perspective model provider and an optional permission host from the hosting context. OnStart
 * registers a local broadcast receiver and builds a price-list helper. OnResume wires the
 * SketchEditView into the sketch client's workspace, restores selections and saved UI state, and
 * subscribes to disto events; OnPause undoes most of that after saving the estimate, UI state and
 * selections. Toolbar items, long-press surface menus, broadcasts and item-change callbacks are
 * forwarded to the workspace controller or the edit view, and OnUndoEnabled keeps the undo
 * controls in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Shared.Logging;
using Shared.Project;
using Shared.Project.ItemEntry;
using Shared.Res;
using Sketch.Busi;
using Sketch.Interface;
using Sketch.UI.Logic;
using TinyIoC;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Utilities;
using EldeRex.ClaimInfo.Pricing;
using EldeRex.Estimate;
using EldeRex.Estimate.Interfaces;
using EldeRex.Sketch.DistoUtils;
using EldeRex.Sketch.GenerateWalls;
using EldeRex.Sketch.Interfaces;
using EldeRex.Sketch.SelectionMenus;
using EldeRex.Sketch.SelectionMenus.Preferences;
using EldeRex.Sketch.SketchWorkspace;
using Ixrerio.Busi.EstimateData;
using static Android.Widget.PopupMenu;
using View = Android.Views.View;
using IMenuItem = Android.Views.IMenuItem;
using PopupMenu = Android.Widget.PopupMenu;

namespace EldeRex.Sketch
{
	/// <summary>
	/// Implements several listener interfaces so the edit view, toolbar, broadcast receiver, item
	/// model and perspective model can all call back into this one fragment.
	/// </summary>
	public class SketchFragment : BaseEditProjectFragment, 
		SketchEditView.IOnUndoEnabledListener, 
		Android.Support.V7.Widget.Toolbar.IOnMenuItemClickListener,
		VelroFenBroadcastReceiverListener, 
		IItemChangeListener, 
		IOnSketchDocumentChangedListener,
		IListViewClickListener,
    IPerspectiveChangeListener
	{
		/// <summary>
		/// Also returned by the Tag override.
		/// </summary>
		public const string FragmentTag = nameof(SketchFragment);

		/// <summary>
		/// Key for the Arguments flag written by NewInstance and read by IsFullScreen.
		/// </summary>
		const string IsFullScreenKey = "SketchFragment.FullScreen";
		/// <summary>
		/// Written by SaveFragmentUIState and read back by RestoreFragmentUIState from the same
		/// UI-state bundle.
		/// </summary>
		const string UndoEnabledKey = "SketchFragment.UndoEnabled";
		/// <summary>
		/// Stored as the int value of the perspective, so RestoreFragmentUIState can compare it
		/// with the current perspective.
		/// </summary>
		const string PreviousPerspectiveKey = "SketchFragment.PreviousPerspective";
		/// <summary>
		/// Written to the instance-state bundle by OnSaveInstanceState and read in OnCreateView to
		/// re-anchor a recreated dropdown dialog.
		/// </summary>
		const string AnchorableDialogAnchorIdKey = "SketchFragment.AnchorableDialogAnchorId";
		/// <summary>
		/// Also used as a broadcast action name; OnStart listens for it only when the fragment is
		/// not full screen.
		/// </summary>
		public const string RemoveFlooring = nameof(RemoveFlooring);

		/// <summary>
		/// Matched in OnActivityResult after the Bluetooth-enable request that ShowDistoMenu
		/// starts.
		/// </summary>
		private const int EnableBluetoothRequestCode = 2;
		/// <summary>
		/// Compared in OnReceive against the request code of a permission result broadcast.
		/// </summary>
		private const int DistoPermissionRequestCode = 3;

		private SketchEditView _sketchEdit;
		/// <summary>
		/// Set together with _uiInfo by ShowSurfaceSelectionMenu and read by OnMenuItemClick when a
		/// popup choice is made.
		/// </summary>
		private Base _longPressObject;
		private UIInfo _uiInfo;
		private RelativeLayout _canvasView;
		private ImageView _imageViewUseAsAnchor;
		private IMenuItem _undoButton;
		/// <summary>
		/// Filled on each OnPause; when it is null, OnResume takes the copy kept on the activity,
		/// and when it is still null the perspective falls back to 2D.
		/// </summary>
		private Bundle _uiState;
		private IPermissionGranter _permissionGranter;
		private XactBroadcastReceiver _receiver;
		private IDistoManager _distoManager;
		private WorkspaceController _controller;
		private IEstimateProvider _provider;
		private ISketchViewPerspectiveModelProvider _sketchViewProvider;
		private PriceListHelper _priceListHelper;

		public override int ContentDescriptionResId => Resource.String.FragmentNambrimeRel;

		/// <summary>
		/// The ordinal values (GenerateRooms = 0 through AllExterior = 4) are used as popup menu
		/// item IDs, and OnMenuItemClick casts the item ID back to this enum.
		/// </summary>
		private enum SurfaceSelection
		{
			GenerateRooms,
			Interior,
			Exterior,
			AllInterior,
			AllExterior,
		}

		private bool IsFullScreen => Arguments.GetBoolean(IsFullScreenKey);

		/// <summary>
		/// Stores the flag in Arguments, which the fragment manager keeps when it recreates the
		/// fragment, so it is still there after re-creation.
		/// </summary>
		public static SketchFragment NewInstance(bool isFullScreen = false)
		{
			var fragment = new SketchFragment();
			var bundle = new Bundle();
			bundle.PutBoolean(IsFullScreenKey, isFullScreen);
			fragment.Arguments = bundle;
			return fragment;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			HasOptionsMenu = true;
			// The receiver is created once per fragment, but it is registered in OnStart and
			// unregistered in OnStop.
			_receiver = new XactBroadcastReceiver();
			_receiver.SetListener(this);
			base.OnCreate(savedInstanceState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View rootView = inflater.Inflate(Resource.Layout.sketch, container, attachToRoot: false);

			_sketchEdit = rootView.FindViewById<SketchEditView>(Resource.Id.sketchEditView);
			// These delegates are assigned again in OnResume before the edit view is initialized.
			_sketchEdit.ShowSurfaceSelection = ShowSurfaceSelectionMenu;
			_sketchEdit.ShowGenerateRooms = ShowGenerateRooms;

			_sketchEdit.SetListViewClickListener(this);

			_canvasView = rootView.FindViewById<RelativeLayout>(Resource.Id.canvasView);
			_imageViewUseAsAnchor = _canvasView.FindViewById<ImageView>(Resource.Id.useAsAnchor);

			if(savedInstanceState != null)
			{
				// Reads the state that OnSaveInstanceState stored under the same "SketchEditView"
				// key.
				_sketchEdit.Retrieve(savedInstanceState, "SketchEditView");
			}

			var sketchChangeListener = Activity as IOnSketchSelectionChangedListener;
			if(sketchChangeListener != null)
			{
				SetOnSelectionChangedListener(sketchChangeListener);
			}

			// A dropdown dialog that survived re-creation still holds a stale anchor view, so it
			// is re-anchored to the view whose id OnSaveInstanceState saved.
			var anchorableDialog = FragmentManager.FindFragmentByTag("EldeRex.sketchdroid.DropDownList") as AnchorableDialog;
			if(anchorableDialog != null)
			{
				var savedAnchorId = savedInstanceState.GetInt(AnchorableDialogAnchorIdKey);
				anchorableDialog.Anchor = _sketchEdit.FindViewById(savedAnchorId);
			}
			return rootView;
		}

    public override void OnDestroy()
    {
      base.OnDestroy();

      // OnPause normally deregisters first; the check keeps the handler from being deregistered
      // twice.
      if(EventBus.FoundSubscription(HandleDistoEvents))
			{
				EventBus.Deregister(HandleDistoEvents);
			}
    }

		public override void OnStart()
		{
			base.OnStart();
			NavigationLogger.EnteredPage(NavigationPage.Sketch);

			var priceListViewModel = Activity.GetViewModel<PriceListViewModel>();
			// A new helper is built on each start and disposed in OnStop.
			_priceListHelper = new PriceListHelper(this, Activity.SupportFragmentManager, Activity, priceListViewModel);

			var intentFilter = new IntentFilter();
			intentFilter.AddAction(".SketchEditView.SetAnnotationColor");
			intentFilter.AddAction("PermissionResultAction");
			if(!IsFullScreen)
			{
				intentFilter.AddAction(RemoveFlooring);
			}
			// The broadcasts handled in OnReceive arrive only between this registration and the
			// unregistration in OnStop.
			LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(_receiver, intentFilter);
		}

		public override void OnResume()
		{
			base.OnResume();

			_provider?.ProvideManager()?.View?.SetMasterTitle(Title);

			var sketchActivity = Activity as SketchActivity;

			var model = ModelManager.CurrentProjectModel;
			_controller = model.WorkspaceController;

			_priceListHelper.FixPriceListMissingDialogIfNeeded();

			// The level display flag and the selections are read before Initialize and OnSetupView
			// run, and written back afterwards (SetSelections below, SetDisplayAllLevels near the
			// end).
			bool displayAllLevels = _controller.DisplayingAllLevels;
			Selections selections = _controller.GetSelections();
			_sketchEdit.ShowSurfaceSelection = ShowSurfaceSelectionMenu;
			_sketchEdit.ShowGenerateRooms = ShowGenerateRooms;
			_sketchEdit.ShowListViewToggle = model.EstimateData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.SketchToListView);
			_sketchEdit.Initialize();
			_sketchEdit.OnSetupView();

			SketchClient sketchClient = ModelManager.CurrentProjectModel.EstimateData.SketchHost;
			// The sketch client gets a new AndroidWorkspace that wraps the edit view's workspace;
			// OnPause clears WorkspaceView and WindowActive again.
			SketchWorkspace.AndroidWorkspace androidWorkspace = new AndroidWorkspace(ModelManager.CurrentProjectModel.WorkspaceController);
			androidWorkspace.WorkspaceView = _sketchEdit.SketchWorkspace;
			sketchClient.Workspace = androidWorkspace;
			sketchClient.WindowActive = true;

			_sketchEdit.SetOnUndoEnabledListener(this);

			// The fragment's own bundle wins; the activity's copy is used only when this instance
			// has none, such as a freshly created fragment.
			if(sketchActivity.FragmentUIState != null && _uiState == null)
			{
				_uiState = sketchActivity.FragmentUIState;
			}

			if(selections != null && selections.Any())
			{
				_controller.SetSelections(selections);
			}

			// The view falls back to 2D when no UI state exists, or when full screen and
			// CheckFlooring returns false. For example, in full screen with CheckFlooring false, a
			// saved 3D state is ignored and 2D is shown.
			if((IsFullScreen && !_controller.CheckFlooring()) || _uiState == null)
			{
				_sketchViewProvider.ProvidePerspectiveModel().CurrentPerspective = Perspective.Perspective2d;
			}
			else
			{
				RestoreFragmentUIState(_uiState);
			}

			_sketchEdit.UpdateToolbars();
			_sketchEdit.SketchRenderView.ClearAndInvalidate();
			_controller.SetDisplayAllLevels(displayAllLevels);

			// The guard keeps repeated resumes from adding the same handler more than once.
			if (!EventBus.FoundSubscription(HandleDistoEvents))
			{
				EventBus.Subscribe(HandleDistoEvents);
			}
			// Scanning starts on every resume, after the event handler is in place to report
			// connection events.
			_distoManager.StartScanning();
		}

		public override void OnPause()
		{
			var model = ModelManager.CurrentProjectModel;
			if(!Activity.IsFinishing)
			{
				model.SaveEstimate();
			}
			else
			{
				// this needed so items are not added to restricted room/area item groups when going back to both view when going non-destructive
				_sketchEdit.TurnOffRoomsBelowStairs();
			}

			var sketchActivity = Activity as SketchActivity;

			// A new bundle is built on each pause and also handed to the activity, so a later
			// fragment instance can restore it in OnResume.
			_uiState = new Bundle();
			SaveFragmentUIState(_uiState);
			_sketchEdit.SaveState(_uiState);

			sketchActivity.FragmentUIState = _uiState;

			// Selections are copied before OnTeardownView and set again after it, so they outlive
			// the view teardown.
			Selections selections = new Selections();
			model.WorkspaceController.CopySelections(selections);

			_sketchEdit.OnTeardownView();

			if(selections != null && selections.Any())
			{
				ModelManager.CurrentProjectModel.WorkspaceController.SetSelections(selections);
			}

			var sketchClient = model.EstimateData.SketchHost;
			sketchClient.WindowActive = false;
			// The cast relies on OnResume having installed an AndroidWorkspace on this sketch
			// client.
			var workspace = sketchClient.Workspace as SketchWorkspace.AndroidWorkspace;
			workspace.WorkspaceView = null;

			if (EventBus.FoundSubscription(HandleDistoEvents))
			{
				EventBus.Deregister(HandleDistoEvents);
			}

			base.OnPause();
		}

		public override void OnStop()
		{
			base.OnStop();
			NavigationLogger.LeftPage(NavigationPage.Sketch);
			// Pairs with the registration in OnStart.
			LocalBroadcastManager.GetInstance(Activity).UnregisterReceiver(_receiver);
			_priceListHelper.Dispose();
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			// Read back by Retrieve in OnCreateView under the same key.
			_sketchEdit.Store(outState, "SketchEditView");

			var anchorableDialog = FragmentManager.FindFragmentByTag("EldeRex.sketchdroid.DropDownList") as AnchorableDialog;
			if (anchorableDialog != null)
			{
				outState.PutInt(AnchorableDialogAnchorIdKey, anchorableDialog.Anchor.Id);
			}

			base.OnSaveInstanceState(outState);
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			inflater.Inflate(Resource.Menu.sketch_actions, menu);
			base.OnCreateOptionsMenu(menu, inflater);
		}

		public override void OnPrepareOptionsMenu(IMenu menu)
		{
			// The undo item is cached here, and OnUndoEnabled does nothing until it is set.
			_undoButton = menu.FindItem(Resource.Id.undo);

			_undoButton?.SetTitle(RS.UNDO);

			OnUndoEnabled(ModelManager.CurrentProjectModel.WorkspaceController.IsMessageValid(MESSAGE_ID.SKE_UNDO));

			var distoButton = menu.FindItem(Resource.Id.distoButton);
			distoButton.SetTitle(RS.DISTO);
			var icon = distoButton.Icon;
			if (icon != null)
			{
			    // Mutate gives this icon its own drawable state, so the accent tint does not
			    // change other users of the same drawable.
			    icon.Mutate();
			    var color = new Color(ContextCompat.GetColor(Activity, Resource.Color.accent));
			    icon.SetColorFilter(color, PorterDuff.Mode.SrcAtop);
			}

			menu.FindItem(Resource.Id.sketchAndLevelSelection).SetTitle(RS.SKETCHES);
			menu.FindItem(Resource.Id.show_items).SetTitle(RS.ITEMS);
			menu.FindItem(Resource.Id.sketchViewAndOptions).SetTitle(RS.LBL_OPTIONS);
			base.OnPrepareOptionsMenu(menu);
		}

		/// <summary>
		/// The host must implement both IEstimateProvider and ISketchViewPerspectiveModelProvider;
		/// otherwise an InvalidCastException is thrown with the context's text.
		/// </summary>
		public override void OnAttach(Context context)
		{
			base.OnAttach(context);
			_provider = context as IEstimateProvider;
			_sketchViewProvider = context as ISketchViewPerspectiveModelProvider;
			_distoManager = DistoUtils.DistoManager.Instance;
			if(_provider == null || _sketchViewProvider == null)
			{
				throw new System.InvalidCastException(context.ToString());
			}
			RegisterPermissions(context);
		}

		public override void OnDetach()
		{
			base.OnDetach();
			_provider = null;
			_permissionGranter = null;
			_distoManager = null;
			// Clears the static granter that RegisterPermissions set, so the edit view type does
			// not keep the detached host's granter.
			SketchEditView.PermissionGranter = null;
		}

		public override void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			// After the user turns on Bluetooth from the request in ShowDistoMenu, the menu is
			// opened again; any other request code or result is ignored.
			if (requestCode == EnableBluetoothRequestCode && resultCode == (int)Android.App.Result.Ok)
			{
				ShowDistoMenu(Resource.Id.buttonDistoButton);
			}
		}

		public void OnMenuDismissed(object sender, DismissEventArgs args)
		{
			// Moves the anchor canvas back to the origin once the surface popup closes.
			SetCanvasPosition(0, 0);
		}

		public void ShowGenerateRooms()
		{
			var intent = new Intent(Activity, typeof(GenerateWallsActivity));
			StartActivity(intent);
		}

		/// <summary>
		/// The Interior and Exterior items pass false as the last flag, and the All variants pass
		/// true; IDs not in the switch select nothing, but the touch still ends.
		/// </summary>
		public void OnMenuItemClick(object sender, MenuItemClickEventArgs args)
		{
			var model = ModelManager.CurrentProjectModel;
			switch ((SurfaceSelection)args.Item.ItemId)
			{
				case SurfaceSelection.Interior:
					model.WorkspaceController.SelectSurfaces(_uiInfo, _longPressObject, true, false);
					break;
				case SurfaceSelection.Exterior:
					model.WorkspaceController.SelectSurfaces(_uiInfo, _longPressObject, false, false);
					break;
				case SurfaceSelection.AllInterior:
					model.WorkspaceController.SelectSurfaces(_uiInfo, _longPressObject, true, true);
					break;
				case SurfaceSelection.AllExterior:
					model.WorkspaceController.SelectSurfaces(_uiInfo, _longPressObject, false, true);
					break;
			}
			_sketchEdit.SketchTouchUpEnd();
		}

		public void ClearActiveTool()
		{
			_sketchEdit.ClearActiveTool();
		}

		public void UpdatbrimeRelTools()
		{
			// Guards against calls that arrive before OnCreateView has set the edit view.
			if (_sketchEdit != null)
			{
				_sketchEdit.SketchTouchUpEnd();
			}
		}

		public void SetOnSelectionChangedListener(IOnSketchSelectionChangedListener listener)
		{
			_sketchEdit.AddOnSelectionChangedListener(listener);
		}

		void HandleDistoEvents(object eventMsg)
		{
			// Event bus messages of other types are ignored.
			var distoEventType = eventMsg as EventMsgDisto;
			if(distoEventType != null)
			{
				switch(distoEventType.DistoEvent)
				{
					case DistoEventType.Connected:
						DistoConnected();
					break;
					case DistoEventType.Disconnected:
						DistoDisconnected();
					break;
					case DistoEventType.UnableToConnect:
						DistoFailedToConnect();
					break;
				}
			}
		}

		void DistoConnected()
		{
            if(_distoManager.IsAvailable)
            {
                // RunOnUiThread runs the toast on the UI thread, since the event may be raised on
                // another thread.
                Activity.RunOnUiThread(() => Toast.MakeText(Activity, RS.DISTO_CONNECTED, ToastLength.Long).Show());
            }
		}

		void DistoDisconnected()
		{
            if (_distoManager.IsAvailable)
            {
                Activity.RunOnUiThread(() => Toast.MakeText(Activity, RS.DISTO_DISCONNECTED, ToastLength.Long).Show());
            }
		}

        void DistoFailedToConnect()
        {
            if (_distoManager.IsAvailable)
            {
                Activity.RunOnUiThread(() => Toast.MakeText(Activity, RS.DISTO_FAILED_TO_CONNECT, ToastLength.Long).Show());
            }
        }

		void RestoreFragmentUIState(Bundle uiState)
		{
			// The undo flag is applied at the end whether or not the view state is restored.
			var undoEnabled = uiState.GetBoolean(UndoEnabledKey);

			// set perspective like this, because we don't always want to restore state after the perspective was set
			_sketchEdit.SetPerspective(_sketchViewProvider.ProvidePerspectiveModel().CurrentPerspective, false);
			// The edit view state is restored only if the perspective matches the saved one. For
			// example, a state saved in 2D and resumed in 3D only sets the perspective.
			if ((int)_sketchViewProvider.ProvidePerspectiveModel().CurrentPerspective == uiState.GetInt(PreviousPerspectiveKey))
			{
				_sketchEdit.RestoreState(uiState);
			}

			OnUndoEnabled(undoEnabled);
		}

		void SaveFragmentUIState(Bundle uiState)
		{
			var undoView = _sketchEdit.FindViewById(Resource.Id.relativeLayoutUndo);
			// Undo availability is taken from whether OnUndoEnabled left the in-view undo layout
			// visible.
			uiState.PutBoolean(UndoEnabledKey, undoView.Visibility == ViewStates.Visible);
			uiState.PutInt(PreviousPerspectiveKey, (int)_sketchViewProvider.ProvidePerspectiveModel().CurrentPerspective);
		}

		void RegisterPermissions(Context context)
		{
			var permissionHost = context as IPermissionHost;
			// Without an IPermissionHost, _permissionGranter stays null and no granter is given to
			// SketchEditView.
			if (permissionHost != null)
			{
				_permissionGranter = new XactPermissionGranter();
				_permissionGranter.AttachPermissionHost(permissionHost);
				SketchEditView.PermissionGranter = _permissionGranter;
			}
		}

		private void ShowSketchesAndLevelMenu(int anchorId)
		{
			// On small screens the provider's manager shows the menu; otherwise an anchored
			// dropdown dialog is built from the named fragment tag.
			if(Preferences.Instance.SmallScreen)
			{
				(_provider?.ProvideManager() as ISketchManager)?.ShowSketchAndLevelMenu();
			}
			else
			{
				ShowAnchorableDialog(_sketchEdit.FindViewById(anchorId), "EldeRex.Sketch.SelectionMenus.SketchAndLevelsMenu", RS.SKETCH);
			}
		}

		/// <summary>
		/// There are three gates in order, and each returns early: Bluetooth must be on (continued
		/// in OnActivityResult), required permissions are requested one at a time (continued in
		/// OnReceive), and only then is the menu shown.
		/// </summary>
		void ShowDistoMenu(int anchorId)
		{
			if(_distoManager.IsBluetoothAvailable == false)
			{
				var enableIntent = new Intent(Android.Bluetooth.BluetoothAdapter.ActionRequestEnable);
				StartActivityForResult(enableIntent, EnableBluetoothRequestCode);
				return;
			}

			if(_distoManager.HasRequiredPermissions == false)
			{
				var permissionNeeded = _distoManager.GetNextRequiredPermission();
				_permissionGranter.RequestPermission(permissionNeeded, DistoPermissionRequestCode);
				return;
			}

			if(Preferences.Instance.SmallScreen)
			{
				(_provider?.ProvideManager() as ISketchManager)?.ShowDistoMenu();
			}
			else
			{
				ShowAnchorableDialog(_sketchEdit.FindViewById(anchorId), "EldeRex.sketchdroid.distomenu", RS.DISTO);
			}
		}

		void ShowViewsAndOptionsMenu(int anchorId)
		{
			if(Preferences.Instance.SmallScreen)
			{
				(_provider?.ProvideManager() as ISketchManager)?.SketchOptionsClicked();
			}
			else
			{
				ShowAnchorableDialog(_sketchEdit.FindViewById(anchorId), "EldeRex.Sketch.SelectionMenus.PreferencesMenu", Ixrerio.Data.Res.RS.PREFERENCES);
			}
		}

		private void ShowAnchorableDialog(View viewAnchor, string fragmentTagToShow, string title)
		{
			// Shown under the same tag that OnCreateView and OnSaveInstanceState look up, so the
			// dialog can be found again after re-creation.
			AnchorableDialog
				.Create(viewAnchor, fragmentTagToShow, title)
				.Show(FragmentManager, "EldeRex.sketchdroid.DropDownList");
		}

		void ShowItems()
		{
			if(Preferences.Instance.SmallScreen)
			{
				_sketchEdit.ClearUndo();
			}

			// The price-list helper may take over the action; only when it returns false are the
			// details toggled and the selected groups updated with null.
			if(_priceListHelper.HandlePriceListSelectionIfNeeded() == false)
			{
				_provider?.ProvideManager()?.ToggleDetails();
				ModelManager.CurrentProjectModel.ItemModelFactory.ItemsEntryNotifier.UpdateSelectedGroups(null);
			}
		}

		/// <summary>
		/// Saves the long-press context for OnMenuItemClick, then moves the canvas holding the
		/// anchor image to the press position so the popup opens there. Interior clicks offer
		/// Interior and AllInterior; other clicks offer AllExterior and Exterior, all with order 0.
		/// </summary>
		void ShowSurfaceSelectionMenu(UIInfo uiInfo, Base obj)
		{
			_uiInfo = uiInfo;
			_longPressObject = obj;
			SetCanvasPosition((int)uiInfo.PosWin.X, (int)uiInfo.PosWin.Y);

			var menu = new PopupMenu(_imageViewUseAsAnchor.Context, _imageViewUseAsAnchor);

			menu.MenuItemClick += OnMenuItemClick;

			menu.DismissEvent += OnMenuDismissed;

			if (ModelManager.CurrentProjectModel.WorkspaceController.IsClickInterior(uiInfo, _longPressObject))
			{
				menu.Menu.Add(
					groupId: 0,
					itemId: (int)SurfaceSelection.Interior,
					order: 0,
					title: RS.SKPROPDEF_INTERIOR);

				menu.Menu.Add(
					groupId: 0,
					itemId: (int)SurfaceSelection.AllInterior,
					order: 0,
					title: RS.ALL_INTERIOR);
			}
			else
			{
				menu.Menu.Add(
					groupId: 0,

		itemId: (int)SurfaceSelection.AllExterior,
					order: 0,
		title: RS.ALL_EXTERIOR);

				menu.Menu.Add(
					groupId: 0,
		itemId: (int)SurfaceSelection.Exterior,
					order: 0,
					title: RS.SKPROPDEF_EXTERIOR);
			}

			menu.Show();
		}

		private void SetCanvasPosition(int x, int y)
		{
			// The canvas must have margin-based layout params; its margins place it at window
			// coordinates (x, y).
			var canvasLocation = _canvasView.LayoutParameters as ViewGroup.MarginLayoutParams;
			canvasLocation.LeftMargin = x;
			canvasLocation.TopMargin = y;
			_canvasView.LayoutParameters = canvasLocation;
			_canvasView.RequestLayout();
		}

		protected override void LoadData()
		{
		}

		public override void SaveData()
		{
			var model = ModelManager.CurrentProjectModel;
			model.EstimateData.SavbrimeRelInfo(false);
		}

		public override string Tag => FragmentTag;
		/// <summary>
		/// OnResume passes this empty title to the manager view's SetMasterTitle.
		/// </summary>
		public override string Title => string.Empty;

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Resource.Id.undo:
					// After the undo message is sent, the undo state is recomputed from the
					// controller, because one undo may leave nothing more to undo.
					ModelManager.CurrentProjectModel.WorkspaceController.SendSketchMessage(MESSAGE_ID.SKE_UNDO);
					OnUndoEnabled(ModelManager.CurrentProjectModel.WorkspaceController.IsMessageValid(MESSAGE_ID.SKE_UNDO));
					_sketchEdit.ClearActiveTool();
					break;
				case Resource.Id.sketchAndLevelSelection:
					ShowSketchesAndLevelMenu(Resource.Id.buttonSketchAndLevelSelection);
					break;
				case Resource.Id.distoButton:
					ShowDistoMenu(Resource.Id.buttonDistoButton);
					break;
				case Resource.Id.show_items:
					ShowItems();
					break;
				case Resource.Id.sketchViewAndOptions:
					ShowViewsAndOptionsMenu(Resource.Id.buttonSketchViewAndOptions);
					break;
			}

			// The base result is returned for every item, including the ones handled here.
			return base.OnOptionsItemSelected(item);
		}

		public void OnPerspectiveChanged(Perspective newPerspective)
		{
			_sketchEdit.SetPerspective(newPerspective, true);
		}

		public void OnSketchDocumentChanged()
		{
			_sketchEdit?.SketchRenderView?.ChangeWorkspaceDoc();
		}

		/// <summary>
		/// Updates both the toolbar undo item and the undo layout inside the edit view; the
		/// layout's visibility is what SaveFragmentUIState records.
		/// </summary>
		public void OnUndoEnabled(bool enabled)
		{
			if (_undoButton == null || _sketchEdit == null)
			{
				return;
			}

			if (enabled)
			{
				_undoButton.SetVisible(true);
				_undoButton.SetEnabled(true);
				_sketchEdit.FindViewById(Resource.Id.relativeLayoutUndo).Visibility = ViewStates.Visible;
			}
			else
			{
				_undoButton.SetVisible(false);
				_sketchEdit.FindViewById(Resource.Id.relativeLayoutUndo).Visibility = ViewStates.Gone;
			}
		}

		public bool OnMenuItemClick(IMenuItem item)
		{
			// Toolbar clicks are routed through the same handler as options menu items.
			return OnOptionsItemSelected(item);
		}

		public void OnItemChanged(int refId, Ixrerio.Busi.Transfer.TransferItemDoc newTransferItem)
		{
			// Any item change clears the sketch's undo history and hides the undo controls; the
			// other two item callbacks do the same.
			_sketchEdit.ClearUndo();
			OnUndoEnabled(false);
		}

		public void OnItemChanged(List<int> refIds)
		{
			_sketchEdit.ClearUndo();
			OnUndoEnabled(false);
		}

		public void OnItemAdded(List<int> refIds)
		{
			_sketchEdit.ClearUndo();
			OnUndoEnabled(false);
		}

		public void OnListViewToggleClicked()
		{
			// Before switching to the list view, the sketch is set to 2D and rooms below stairs
			// are turned off, unless the price-list helper handles the request first.
			if(_priceListHelper.HandlePriceListSelectionIfNeeded() == false)
			{
				_sketchEdit.SetTo2D();
				_sketchEdit.TurnOffRoomsBelowStairs();
				_provider?.LoadNewManagerInstance(SelectedEstimateView.ListView);
			}
		}

		public void OnReceive(Context context, Intent intent)
		{
			switch (intent.Action)
			{
				case ".SketchEditView.SetAnnotationColor":
				{
					// When the intent has no color extra, the resource id of colorPrimary is used
					// as the default.
					int sketchLineColor = intent.GetIntExtra(".SketchEditView.ActiveColor", Resource.Color.colorPrimary);
					_sketchEdit.SetLineWidthIndicatorColor(sketchLineColor);
				}
				break;
				case "PermissionResultAction":
				{
					var results = (XactPermissionResults)intent.GetParcelableExtra("PermissionResult");
					// The edit view's own permission results are passed on one at a time. For
					// disto requests, when every result is granted, the next required permission
					// is asked for, and this repeats until GetNextRequiredPermission returns null.
					if (results.RequestCode == SketchEditView.PermissionRequestCode)
					{
						foreach (var permissionResult in results)
						{
							_sketchEdit?.PermissionResult(permissionResult);
						}
					}
					else if (results.RequestCode == DistoPermissionRequestCode
					         && results.Any()
					         && results.All(result => result.IsPermissionGranted))
					{
						var nextPermission = _distoManager.GetNextRequiredPermission();
						if (nextPermission != null)
						{
							_permissionGranter.RequestPermission(nextPermission, DistoPermissionRequestCode);
						}
					}
				}
				break;
				case RemoveFlooring:
					// A flooring removal returns the shared perspective model to 2D.
					_sketchViewProvider.ProvidePerspectiveModel().CurrentPerspective = Perspective.Perspective2d;
					break;
			}
		}
	}
}

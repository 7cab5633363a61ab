/*
 * Hosts the notes list for the item being edited. OnCreate restores the ExpansionModel from saved
 * state, and OnViewCreated builds the RecyclerView with swipe-to-delete. When the parent fragment
 * has a view, the parent's floating action menu is also wired for adding text and voice notes.
 * OnStart subscribes to the notes and voice-player view models and registers a local receiver for
 * permission results; OnStop unregisters that receiver. Adapter callbacks arrive through
 * INoteItemListener and are routed to the notes view model, the voice player, or the manager from
 * the IEstimateProvider host. Adding a voice note first requests RecordAudio permission; a granted
 * result arrives as a broadcast and only then opens the voice-note screen.
 */
using System;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Util;
using Android.Views;
using Android.Widget;
using Jalterel.Core.Project;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Services;
using EldeRex.Estimate.Interfaces;
using EldeRex.Items.ItemDetails.ViewModels;
using EldeRex.Items.ItemDetails.ViewModels.Data;
using Shared.Logging;
using Ixrerio.Busi.Transfer;
using Shared.Res;

namespace EldeRex.Items.ItemDetails.EditItemNotes
{
	public class ItemNotesListFragment : global::Android.Support.V4.App.Fragment, VelroFenBroadcastReceiverListener,
		View.IOnClickListener, INoteItemListener, IOnSwipeToDeleteListener
	{
		#region Constants

		public const string FragmentTag = "com.fendanex.jalterel.EditItemDetails.ItemNotesFragment";
		private const string ExpansionModelBundleKey = FragmentTag + ".ExpansionModelKey";
		/// <summary>
		/// Matched against the RequestCode of the broadcast permission result, so results for other
		/// requests are ignored.
		/// </summary>
		private const int PermissionRequestCode = 106;

		#endregion

		#region Fields

		// View Item Configurations Variables
		private RecyclerView _recycler;
		private XactFloatingActionMenu _fam;
		/// <summary>
		/// Created on the first NoteDocs emission and kept across view recreation;
		/// SetUpRecyclerView reattaches it to the new RecyclerView.
		/// </summary>
		private ItemNotesAdapter _noteAdapter;

		// Permissions and Broadcast
		private IPermissionGranter _permissionGranter;
		private XactBroadcastReceiver _receiver;

		private ItemNotesViewModel _notesViewModel;
        //Expansion for Recycler item
        private ExpansionModel _expansionModel;
		private VoiceNotePlayerViewModel _voiceNotePlayer;
		private IEstimateProvider _provider;

		#endregion

		#region ItemNotesListFragment - Override Methods

		/// <summary>
		/// Saved as a Parcelable so that CreateExpansionModelIfNeeded can restore which rows were
		/// expanded.
		/// </summary>
		public override void OnSaveInstanceState(Bundle outState)
		{
			outState.PutParcelable(ExpansionModelBundleKey, _expansionModel);
			base.OnSaveInstanceState(outState);
		}

		public override void OnAttach(Context context)
		{
			base.OnAttach(context);

			// Receives the context from the contextual menu.
			_provider = context as IEstimateProvider;

			// The host Activity must implement IEstimateProvider; all navigation goes through its
			// manager.
			if (_provider == null) { throw new InvalidCastException("Failed to get the manager provider: " + context); }

			// A permission granter is created only when the context is an IPermissionHost. Without
			// one, the voice-note button does nothing.
			RegisterPermissions(context);
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			RetainInstance = false;
			_receiver = new XactBroadcastReceiver();
			_expansionModel = CreateExpansionModelIfNeeded(savedInstanceState);
		}

        // Handles and sets the views for the entire Item Configuration View.
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.frag_ItemNotes, container, false);
        }

        // Binds all of the activity's objects with data and actions
        public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);
			SetUpRecyclerView(view);
			// The floating action menu lives in the parent fragment's layout rather than this
			// fragment's, so it is set up only when that view exists.
			if (ParentFragment?.View != null)
			{
				SetUpFam(ParentFragment.View);
			}
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView();
			// Detaches this fragment as the buttons' click listener and hides the shared menu, so
			// the parent view is left without these actions.
			CleanUpFam();
		}

		public override void OnStart()
		{
			base.OnStart();
			NavigationLogger.EnteredPage(NavigationPage.ItemNotes);
			// EditItemViewModel is scoped to the Activity, while the voice player is scoped to
			// this fragment.
			var vm = Activity.GetViewModel<EditItemViewModel>();
			// The player must be set before NoteDocs is observed below, because OnNotesChanged
			// passes it to the new adapter.
			_voiceNotePlayer = this.GetViewModel<VoiceNotePlayerViewModel>();
			// When playback ends, the row is fully rebound so that its progress and play button
			// reset.
			_voiceNotePlayer.OnPlayAtPositionCompleted.Observe(this, position => { _noteAdapter?.NotifyItemChanged(position); });
			_voiceNotePlayer.OnTimeAtPositionChanged.Observe(this, OnTimeChanged);
			_notesViewModel = vm.NotesViewModel;
			_notesViewModel.NoteDocs.Observe(this, OnNotesChanged);
			_notesViewModel.OnDownloadFinished.Observe(this, OnDownloadFinished);
			_receiver.SetListener(this);
			// The action string must match the one checked in OnReceive.
			var filter = new IntentFilter("PermissionResultAction");
			LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(_receiver, filter);
		}

		public override void OnStop()
		{
			base.OnStop();
			NavigationLogger.LeftPage(NavigationPage.ItemNotes);
			LocalBroadcastManager.GetInstance(Activity).UnregisterReceiver(_receiver);
		}

		public override void OnDetach()
		{
			base.OnDetach();
			_permissionGranter = null;
		}

		#endregion

		#region ItemNotesListFragment - Setup Methods

		private void RegisterPermissions(Context context)
		{
			var permissionHost = context as IPermissionHost;
			if (permissionHost != null)
			{
				_permissionGranter = new XactPermissionGranter();
				_permissionGranter.AttachPermissionHost(permissionHost);
			}
		}

		/// <summary>
		/// Runs from OnViewCreated, which comes before OnStart, so _recycler exists by the time
		/// OnNotesChanged first uses it.
		/// </summary>
		private void SetUpRecyclerView(View view)
		{
			_recycler = view.FindViewById<RecyclerView>(Resource.Id.rv_itemNotes);

			// Vertically Alignes the recyclerview.
			var manager = new LinearLayoutManager(_recycler.Context);
			_recycler.SetLayoutManager(manager);
			_recycler.AddItemDecoration(new DividerItemDecoration(_recycler.Context, manager.Orientation));
			_recycler.SetItemAnimator(new NotesExpansionAnimator());

			// This fixes an issue where the recycler bounces around and causes error loops when expanding.
			ViewCompat.SetNestedScrollingEnabled(_recycler, false);

			// The swipe callback shares the expansion model and reports deletions back through
			// OnSwipeDelete.
			var touchHelper = new ItemTouchHelper(new SwipeDeleteNoteCallback(_expansionModel, this));
			touchHelper.AttachToRecyclerView(_recycler);
			if (_noteAdapter != null) { _recycler.SetAdapter(_noteAdapter); }
		}

		/// <summary>
		/// The first emission creates and attaches the adapter; later emissions are diffed into the
		/// existing list.
		/// </summary>
		private void OnNotesChanged(System.Collections.Generic.List<TransferItemDoc> noteDocs)
		{
			if (_noteAdapter == null)
			{
				_noteAdapter = CreateAdapter(noteDocs, _expansionModel, _notesViewModel.NoteDownloadModel, _voiceNotePlayer);
				_recycler.SetAdapter(_noteAdapter);
				return;
			}
			_noteAdapter?.UpdateItemNotesList(noteDocs);
		}

		private ItemNotesAdapter CreateAdapter(System.Collections.Generic.List<TransferItemDoc> noteDocs, ExpansionModel expansionModel,
			Shared.Project.ItemEntry.ItemNoteDownloadModel downloadModel, VoiceNotePlayerViewModel player)
		{
			return new ItemNotesAdapter(this, expansionModel, downloadModel, player, noteDocs);
		}

		/// <summary>
		/// On success every row is rebound so that the loading and has-audio flags are read again;
		/// a failed download leaves the rows as they are.
		/// </summary>
		private void OnDownloadFinished(bool success)
		{
			if (success) { _noteAdapter?.NotifyDataSetChanged(); }
		}

		private void SetUpFam(View view)
		{
			_fam = view.FindViewById<XactFloatingActionMenu>(Resource.Id.xfam_itemDet);
			_fam.Visibility = ViewStates.Visible;
			// Keeps the menu from covering the bottom of the list.
			_fam.DontCoverBottomOfView(_recycler);

			var voiceNoteButton = _fam.FindViewById<XactFloatingActionButton>(Resource.Id.xfab_2_itemDet);
			voiceNoteButton.Text = RS.ADD_A_NEW_VOICE_NOTE;
			voiceNoteButton.SetOnClickListener(this);

			var textNoteButton = _fam.FindViewById<XactFloatingActionButton>(Resource.Id.xfab_1_itemDet);
			textNoteButton.Text = RS.ADD_A_NEW_TEXT_NOTE;
			textNoteButton.SetOnClickListener(this);
		}

		private void CleanUpFam()
		{
			if (_fam == null)
			{
				return;
			}

			var voiceNoteButton = _fam.FindViewById<XactFloatingActionButton>(Resource.Id.xfab_2_itemDet);
			voiceNoteButton.SetOnClickListener(null);

			var textNoteButton = _fam.FindViewById<XactFloatingActionButton>(Resource.Id.xfab_1_itemDet);
			textNoteButton.SetOnClickListener(null);

			_fam.Visibility = ViewStates.Gone;
			_fam = null;
		}

		#endregion

		#region ItemNotesListFragment - Item Actions

		/// <summary>
		/// Passing null opens the voice-note screen for a new note rather than an existing one.
		/// </summary>
		void CreateVoiceNote()
		{
			_provider?.ProvideManager()?.EnterVoiceNotes(null);
		}

		void CreateTextNote()
		{
			_provider?.ProvideManager()?.EnterItemTextNote(null);
		}

		/// <summary>
		/// A saved model takes precedence. Without one, the current model is kept or a new, empty
		/// one is created.
		/// </summary>
		private ExpansionModel CreateExpansionModelIfNeeded(Bundle savedInstanceState)
		{
			if (savedInstanceState == null || !savedInstanceState.ContainsKey(ExpansionModelBundleKey))
			{
				return _expansionModel ?? new ExpansionModel();
			}

			return (savedInstanceState?.GetParcelable(ExpansionModelBundleKey) as ExpansionModel) ?? new ExpansionModel();
		}

		#endregion

		#region ItemNotesListFragment - Action and Click Listeners

		/// <summary>
		/// Handles only the permission broadcast with this fragment's request code. Each granted
		/// RecordAudio entry in the results opens a new voice note.
		/// </summary>
		public void OnReceive(Context context, Intent intent)
		{
			if (intent.Action == "PermissionResultAction")
			{
				var data = (XactPermissionResults)intent.GetParcelableExtra("PermissionResult");
				if (data.RequestCode == PermissionRequestCode)
				{
					foreach (var result in data)
					{
						if (result.Permission == Manifest.Permission.RecordAudio && result.IsPermissionGranted)
						{
							CreateVoiceNote();
						}
					}
				}
			}
		}

		/// <summary>
		/// The menu collapses first. The voice button only requests permission; navigation happens
		/// later in OnReceive.
		/// </summary>
		public void OnClick(View v)
		{
			_fam.CollapseFloatingMenu();

			if (v.Id == Resource.Id.xfab_1_itemDet)
			{
				CreateTextNote();
			}
			else if (v.Id == Resource.Id.xfab_2_itemDet)
			{
				_permissionGranter?.RequestPermission(Manifest.Permission.RecordAudio, PermissionRequestCode);
			}
		}

		public void TextNoteClicked(TransferItemDoc textNote)
		{
			_provider?.ProvideManager()?.EnterItemTextNote(textNote);
		}

		#endregion

		#region ItemNotesListFragment - INoteClickListener methods

		public void DeleteVoiceNote(int position, TransferItemDoc voiceNote)
		{
			DeleteNote(position, voiceNote);
		}

		/// <summary>
		/// Deletes through the view model and then tells the player which position and note were
		/// removed.
		/// </summary>
		void DeleteNote(int position, TransferItemDoc noteItem)
		{
			_notesViewModel.DeleteNote(noteItem);
            _voiceNotePlayer.NoteDeleted(position, noteItem);
		}

		/// <summary>
		/// A voice note whose audio is not local is downloaded instead of opened, and nothing is
		/// opened in this call.
		/// </summary>
		public void EditVoiceNote(int position, TransferItemDoc voiceNote)
		{
			if (_notesViewModel.IsVoiceNoteDownloadNeeded(voiceNote))
			{
				DownloadVoiceNote(position, voiceNote);
				return;
			}
			_provider?.ProvideManager()?.EnterVoiceNotes(voiceNote);
		}

		/// <summary>
		/// The checks run in order: a note that is still downloading pauses playback; a note
		/// needing download starts one; the active note toggles play/pause; any other note starts
		/// playing.
		/// </summary>
		public void ChangePlayBackVoiceNote(int position, TransferItemDoc voiceNote)
		{
			if (_notesViewModel.IsDownloadingVoiceNote(voiceNote))
			{
				_voiceNotePlayer.PauseVoiceNote();
				_noteAdapter?.NotifyItemChanged(position);
			}
			else if (_notesViewModel.IsVoiceNoteDownloadNeeded(voiceNote))
			{
				DownloadVoiceNote(position, voiceNote);
			}
			else if (_voiceNotePlayer.IsEqualToActiveVoiceNote(voiceNote))
			{
				ToggleVoiceNotePlayBack();
				_noteAdapter?.NotifyItemChanged(position);
			}
			else
			{
				PlayVoiceNote(position, voiceNote);
			}
		}

		private void ToggleVoiceNotePlayBack()
		{
			if (_voiceNotePlayer.IsPlaying)
			{
				_voiceNotePlayer.PauseVoiceNote();
			}
			else
			{
				_voiceNotePlayer.ResumeVoiceNote();
			}
		}

		private void DownloadVoiceNote(int position, TransferItemDoc voiceNote)
		{
			// The payload is sent before the download starts so that the row shows its spinner
			// straight away.
			_noteAdapter?.NotifyItemChanged(position, ItemNotesAdapter.DownloadStarted);
			_notesViewModel.DownloadVoiceNote(voiceNote);
		}

		/// <summary>
		/// Any current note is cleared first and its old row rebound, so that it drops back to 0
		/// progress and a play button. The new note then starts from 0, and its row is rebound.
		/// </summary>
		private void PlayVoiceNote(int position, TransferItemDoc voiceNote)
		{
			if (_voiceNotePlayer.IsVoiceNoteActive)
			{
				var oldPosition = _voiceNotePlayer.ActiveVoiceNotePosition;
				_voiceNotePlayer.RemoveActiveVoiceNote();
				_noteAdapter?.NotifyItemChanged(oldPosition);
			}
			_voiceNotePlayer.PlaySoundNote(position, voiceNote, _notesViewModel.FilePathForNote(voiceNote), 0f);
			_noteAdapter?.NotifyItemChanged(_voiceNotePlayer.ActiveVoiceNotePosition);
		}

		/// <summary>
		/// Seeking on the active note moves the player and sends only a progress payload. Seeking
		/// on another note replaces the active one and starts it at the chosen progress.
		/// </summary>
		public void ChangePlayBackProgress(int position, TransferItemDoc voiceNote, float progress)
		{
			if (_voiceNotePlayer.IsVoiceNoteActive && _voiceNotePlayer.IsEqualToActiveVoiceNote(voiceNote))
			{
				_voiceNotePlayer.UpdatePlayerPercent(progress);
				_noteAdapter?.NotifyItemChanged(position, progress);
			}
			else
			{
				var oldPosition = _voiceNotePlayer.ActiveVoiceNotePosition;
				_voiceNotePlayer.RemoveActiveVoiceNote();
				_noteAdapter?.NotifyItemChanged(oldPosition);
				_voiceNotePlayer.PlaySoundNote(position, voiceNote, _notesViewModel.FilePathForNote(voiceNote), progress);
				_noteAdapter?.NotifyItemChanged(_voiceNotePlayer.ActiveVoiceNotePosition);
			}
		}

		#endregion

		#region ItemNotesListFragment - IOnSwipeToDelete Imple

		/// <summary>
		/// The note is looked up through the view model by position; a null result means the swipe
		/// is ignored.
		/// </summary>
		public void OnSwipeDelete(int position)
		{
			var note = _notesViewModel.NoteAt(position);
			if (note != null) DeleteNote(position, note);
		}

		/// <summary>
		/// Progress ticks reach the adapter only while a voice note is active, and are sent as a
		/// payload-only update.
		/// </summary>
		public void OnTimeChanged(ITimeChangeData data)
		{
			if (_voiceNotePlayer.IsVoiceNoteActive)
			{
				_noteAdapter?.UpdateVoiceNoteProgress(data.Position, data.Progress);
			}
		}

		#endregion
	}
}

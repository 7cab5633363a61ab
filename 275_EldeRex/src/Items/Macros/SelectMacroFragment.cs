/*
 * Adds a set of selected items to a user macro: either an existing macro the user taps, or a new
 * one named in a text dialog. The selections travel as serialized strings in the fragment
 * arguments, built by CreateArguments and read back in OnCreateView. LoadMacrosAsync fetches user
 * macros on a background thread and posts each one to the list on the UI thread. If none were
 * added, it opens the new-macro dialog at once. Both paths end in HandleMacroAddResult, which
 * queues a CRUD task on success, shows a toast, and navigates back. The cancellation token source
 * is shared with OnPause so a paused fragment stops filling the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Android.App;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Animation;
using Android.Graphics;
using Android.Views.Animations;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;

using Java.Lang;

using Shared;
using Shared.Res;
using Ixrerio.Busi.Transfer;

using Ixrerio.Interface.ITables;
using Shared.Project.Macros;
using Shared.Logging;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.IoC;

using EldeRex.AndroidShared;
using EldeRex.Items.Macros;
using EldeRex.Estimate.Interfaces;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Utilities;

using Preferences = EldeRex.AndroidShared.Preferences;


namespace EldeRex.Items.Macros
{
	/// <summary>
	/// Macro selection fragment containing a list of all macros.
	/// </summary>
	public class SelectMacroFragment : BaseEditProjectFragment, Android.Support.V7.Widget.Toolbar.IOnMenuItemClickListener, MacroViewHolder.IOnMacroClickListener
	{
		public const string FragmentTag = "EldeRex.fragments.SelectMacroFragment";

		/// <summary>
		/// Argument key under which the dialog carries AddToMacroDialogId, so
		/// HandleAddToNewDialogAsync can tell its own dialog apart.
		/// </summary>
		private const string AddToMacroDialogIdTag   = "EldeRex.fragments.SelectMacroFragment.AddToMacroDialogId";
		private const string AddToMacroDialogFragmentTag = "EldeRex.fragments.AddToMacroDialogFragment";

		public const string ItemSelectionsKey = "EldeRex.fragments.SelectMacroFragmentItemSelections";

		/// <summary>
		/// Written into the dialog arguments in AddSelectedMacrosToNewMacro and compared in
		/// HandleAddToNewDialogAsync.
		/// </summary>
		private const int AddToMacroDialogId = 27;

		IEstimateProvider _provider;
		RecyclerView _macrosList;
		/// <summary>
		/// Rebuilt from the arguments on every OnCreateView and used by both the new-macro and
		/// existing-macro paths.
		/// </summary>
		List<TransferItemDoc> _selectedItems;

		/// <summary>
		/// One source exists per macro load. It is replaced by each LoadMacrosAsync call and
		/// cancelled, disposed and cleared in OnPause.
		/// </summary>
		private CancellationTokenSource _tokenSource;

		public SelectMacroFragment()
		{
			IsSubFragment = true;

			// Setting HasOptionsMenu makes Android call OnCreateOptionsMenu for this fragment.
			HasOptionsMenu = true;
		}

		/// <summary>
		/// Each selection is serialized to a string with ItemUtil and stored as a string list,
		/// which OnCreateView turns back into objects. The selections list must not be null,
		/// because LINQ Select throws on a null source.
		/// </summary>
		public static Bundle CreateArguments(List<TransferItemDoc> selections)
		{
			Bundle args = new Bundle();
			args.PutStringArrayList(ItemSelectionsKey, selections.Select((selection) =>
			{
				return ItemUtil.SerializeTransferItemDoc(selection);
			}).ToList());

			return args;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// This expects Arguments built by CreateArguments, since the list is read from
			// ItemSelectionsKey without a fallback.
			_selectedItems = Arguments.GetStringArrayList(ItemSelectionsKey).Select((storage) =>
			{
				return ItemUtil.DeserializeTransferItemDoc(storage);
			}).ToList();

			View view = inflater.Inflate(Resource.Layout.fragment_select_macro, container, false);

			_macrosList = view.FindViewById<RecyclerView>(Resource.Id.macroList);
			_macrosList.SetLayoutManager(new LinearLayoutManager(Activity));
			_macrosList.AddItemDecoration(new EldeRex.AndroidShared.Utilities.DividerItemDecoration(Activity));

			return view;
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			inflater?.Inflate(Resource.Menu.menu_select_macro, menu);
		}

		public override void OnAttach(Context context)
		{
			base.OnAttach(context);

			// The host must implement IEstimateProvider. Otherwise attaching fails with an
			// InvalidCastException that names the context.
			_provider = context as IEstimateProvider;
			if (_provider == null)
			{
				throw new InvalidCastException("Failed to get the manager provider: " + context.ToString());
			}
		}

		public override void OnDetach()
		{
			base.OnDetach();

			// After detach, every use of _provider goes through null-conditional calls, so late
			// callbacks do nothing instead of throwing.
			_provider = null;
		}

		public override void OnStart()
		{
			base.OnStart();

			// The master toolbar is restyled only when the tablet list-view preference is off.
			if (!Preferences.Instance.ListViewTablet)
			{
				_provider?.ProvideManager()?.View?.SetMasterToolbarUpNavigation(true);
				_provider?.ProvideManager()?.View?.UpdateMasterToolbarColor(
					Resource.Color.aam_toolbar_background,
					Resource.Color.grey_ic_action_add, 
					Android.Resource.Color.White);
			}
		}

		public override void OnPause()
		{
			base.OnPause();

			// Cancelling stops any running load. Clearing the field makes the null-conditional
			// cancel at the start of the next load skip the disposed source.
			_tokenSource?.Cancel();
			_tokenSource?.Dispose();
			_tokenSource = null;
		}

		/// <summary>
		/// Listener for clicks on titlebar buttons
		/// </summary>
		/// <returns>True if the event is handled. False otherwise.</returns>
		/// <param name="item">The clicked menu item.</param>
		public bool OnMenuItemClick(IMenuItem item)
		{
			// Only the new-macro item is handled here; other items fall back to the standard
			// options handling.
			if (item.ItemId == Resource.Id.item_select_macro_new_user)
			{
				AddSelectedMacrosToNewMacro();
				return true;
			}
			return OnOptionsItemSelected(item);
		}

		protected override void LoadData()
		{
			LoadMacrosAsync();
		}

		public override void SaveData()
		{
		}

		public override string Title
		{
			get
			{
				return RS.ADD_TO_MACRO;
			}
		}

		public override int ContentDescriptionResId
		{
			get
			{
				return Resource.String.accessibility_selectMacro_title;
			}
		}

		public override string Tag
		{
			get
			{
				return FragmentTag;
			}
		}

		/// <summary>
		/// Opens the inputDialog to get the user macro name and kicks off the background task to add in the item selections.
		/// </summary>
		private void AddSelectedMacrosToNewMacro()
		{
			var addMacroDialog = TextInputDialog.Create(
				RS.CREATE_NEW,
				Ixrerio.Data.Res.RS.IXRERIO_MACRO_NAME,
				string.Empty,
				RS.OK,
				RS.CANCEL,
				true);

			// Tagging the dialog with this id lets the handler ignore button events from any other
			// dialog.
			addMacroDialog.Arguments.PutInt(AddToMacroDialogIdTag, AddToMacroDialogId);

			// Names are limited to 60 characters, and the OK button stays disabled while the text
			// is empty.
			addMacroDialog.InputFilter = new InputFilterLengthFilter(60);
			addMacroDialog.OnXactDialogButton += HandleAddToNewDialogAsync;
			addMacroDialog.DisablePositiveButtonIfEmptyText = true;

			addMacroDialog.Show(FragmentManager, AddToMacroDialogFragmentTag);
		}

		private void HandleAddToNewDialogAsync(XactDialogFragment sender, int eventId)
		{
			// The handler unsubscribes first, so each dialog instance triggers at most one macro
			// creation.
			sender.OnXactDialogButton -= HandleAddToNewDialogAsync;

			// GetInt returns -1 when the id is missing, so only a positive click on this
			// fragment's own dialog goes on.
			if (eventId == XactDialogFragment.DialogEventPositiveButton && sender.Arguments.GetInt(AddToMacroDialogIdTag, -1) == AddToMacroDialogId)
			{
				string inputName = ((TextInputDialog)sender).TextValue;
				// A whitespace-only name falls back to the default macro label.
				if (string.IsNullOrWhiteSpace(inputName)) inputName = Ixrerio.Data.Res.RS.MACRO;

				CreateEditMacroModel createMacroModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateCreateEditMacroModel();

				//Generate unique macro code
				string uniqueMacroCode = ModelManager.CurrentProjectModel.ItemModelFactory.CreateAddItemModel(false).GenerateUniqueMacroCode();

				//Add the selected items to create new macro
				string detail = string.Empty;
				List<string> notes;
				// Returns the number of items added. detail receives the error text that is shown
				// when nothing was added.
				int itemsAdded = createMacroModel.AddItemsToNewUserMacro(_selectedItems, uniqueMacroCode, ref detail, out notes, macroDescription: inputName);

				// A new macro is queued as Create. Adding to an existing macro uses Update.
				HandleMacroAddResult(itemsAdded, inputName, uniqueMacroCode, CRUDQueueOperation.Create, detail);

				// The list is reloaded after the create attempt, starting a fresh load with a new
				// token.
				LoadMacrosAsync();
			}
		}

		/// <summary>
		/// Handles the result of adding an item to a (new or existing) macroand displaying the result.
		/// </summary>
		/// <param name="itemsAdded">The number of items that were sucessfully added to the macro.</param>
		/// <param name="macroName">The name of the macro the item(s) are added to.</param>
		/// <param name="macroCode">The uid of the new/existing macro to enqueue</param>
		/// <param name="op">The operation of macro to enqueue</param>
		/// <param name="errorMessage">Error message to tell the user why adding the item failed</param>
		private void HandleMacroAddResult(int itemsAdded, string macroName, string macroCode, CRUDQueueOperation op, string errorMessage)
		{
			// Example: adding 3 items to a macro named Kitchen queues one task and shows the
			// count-based message built from 3 and Kitchen. With 0 items, no task is queued and
			// only the detail text is shown, for longer.
			if (itemsAdded > 0)
			{
				EnqueueMacroItem(op, macroCode);

				string result = RS.PRICE_LIST_ITEMS_ADDED_TO_MACRO(itemsAdded, macroName);
				UiDisplayUtil.MakeCenteredToast(Activity, result, ToastLength.Short).Show();
			}
			else
			{
				UiDisplayUtil.MakeCenteredToast(Activity, errorMessage, ToastLength.Long).Show();
			}

			// Back navigation happens on both success and failure.
			_provider?.ProvideManager()?.OnBackButton();
		}

		/// <summary>
		/// Async call to load the user-created macros for the project.
		/// </summary>
		private async void LoadMacrosAsync()
		{
			// Cancelling the previous load keeps two loads from appending to the list at once. The
			// token is captured locally so later replacement of the field does not affect this
			// run.
			_tokenSource?.Cancel();
			_tokenSource = new CancellationTokenSource();
			CancellationToken token = _tokenSource.Token;

			MacroListModel model = ModelManager.CurrentProjectModel.ItemModelFactory.CreateMacroListModel();
			// A new adapter with only the header replaces the old one, so rows from any earlier
			// load are dropped.
			var macroAdapter = new MacroListAdapter(this);
			macroAdapter.AddHeader(model.TitleForHeader, Resources.GetString(Resource.String.accessibility_selectMacro_userMacroSection));
			_macrosList.SetAdapter(macroAdapter);

			bool hasUserMacros = false;
			try
			{
				// GetUserMacros runs off the UI thread. Each macro is then posted to the UI thread
				// on its own.
				await Task.Run(() =>
				{
					token.ThrowIfCancellationRequested();

					IList<MacroSelectionItem> userMacros = model.GetUserMacros().ToList();
					
					foreach (MacroSelectionItem macro in userMacros)
					{
						token.ThrowIfCancellationRequested();

						Activity?.RunOnUiThread(() =>
						{
							// The check is repeated inside the posted action, because it can run
							// after the fragment was removed or the load cancelled.
							if (IsAdded && !token.IsCancellationRequested)
							{
								// hasUserMacros is set only inside the posted UI action, together
								// with adding the row.
								hasUserMacros = true;
								macroAdapter.AddMacro(macro);
							}
						});
					}
				});
			}
			catch (OperationCanceledException)
			{
				// Cancellation ends the load silently, with no dialog and no message.
				return;
			}

			// The fragment may have been paused or removed while awaiting, so nothing more is done
			// in that case.
			if (!IsAdded || token.IsCancellationRequested)
			{
				return;
			}
			if (!hasUserMacros)
			{
				// With no user macros to choose from, the user is sent straight to naming a new
				// macro.
				AddSelectedMacrosToNewMacro();
			}
		}

		#region CRUD
		private void EnqueueMacroItem(CRUDQueueOperation operation, string macroCode)
		{
			// A macro CRUD task is built from the macro code, the operation and the global state,
			// then handed to the queue manager resolved from the IoC container.
			ICRUDQueueTask task = IoCContainer.Instance.Resolve<ICRUDQueueAbstractFactory>().GetFactory(CRUDQueueTaskType.Macro).Make(macroCode, operation, Shared.Data.GlobalXm8StateWrapper.Xm8State);
			IoCContainer.Instance.Resolve<IQueueManager<ICRUDQueueTask>>().Enqueue(task);
		}
		#endregion

		#region IOnMacroClickListener
		public void OnMacroClicked(string macroCode, string macroDescription, bool isUserMacro)
		{
			// Tapping an existing macro adds the selections to it and passes Update to
			// HandleMacroAddResult, which queues it only if items were added.
			CreateEditMacroModel createMacroModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateCreateEditMacroModel();

			string detail = string.Empty;
			List<string> notes;
			int itemsAdded = createMacroModel.AddItemsToExistingUserMacro(_selectedItems, macroCode, ref detail, out notes);

			HandleMacroAddResult(itemsAdded, macroDescription, macroCode, CRUDQueueOperation.Update, detail);
		}
		#endregion
	}
}

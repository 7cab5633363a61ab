/*
 * Drives a smart list of narrative sections, with columns for print order, name and instructions,
 * backed by asynchronous calls on the state's narrative section table. Loading runs one
 * non-deletable check per section, one after another, and hands the finished rows to RefreshList
 * in source order. Up and Down move a row in the local list, record its offset and name in
 * MoveList and send them through MakeMoves. Delete and OK also run through MakeMoves first, so
 * recorded moves reach the table before those actions. Every Busy change is reported through
 * NotifyPresenterOnChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ClaimManager.Model {
	/// <summary>
	/// SmartList that displays a list of all the narratives the user can choose from.
	/// </summary>
	public class NarrativeSectionSlModel: SmartListModel {
		#region Fields

		/// <summary>
		/// These keys must match the NarrativeSectionSLRow column names, because GetColVal throws
		/// for any other key.
		/// </summary>
		const string SL_NAME_COL = "Name";
		const string SL_INSTRU_COL = "Instructions";
		const string SL_ORDER_COL = "Order";
		#endregion

		#region Constructors

		/// <summary>
		/// BusyReasons must exist before UpdateList runs, because UpdateList adds to it; the
		/// columns are also set up before the first load.
		/// </summary>
		public NarrativeSectionSlModel([NotNull] IXm8State xm8State) {
			Xm8State = xm8State;
			BusyReasons = new ObservableCollection<string>();
			InitList();
			UpdateList();
		}

		#endregion

		#region Methods

		#region ContextMenu

		void InitList() {
			InitColumns();

			ShowGroupPanel = false;
			ShowButtonsPanel = true;
			ShowSearchPanel = true;
			ShowComboBox = false;

			InitButtonsAndOptions();
		}

		void InitColumns() {
			var colOrder = new SmartListColumn(SL_ORDER_COL, RS.XC_CM_NR_PRINT_ORDER, typeof(int), false, false, false, true, true, true);
			colOrder.AutoWidth = true;
			var colName = new SmartListColumn(SL_NAME_COL, RS.XC_CM_NR_SECTION, typeof(string), true, false, false, true, true, true)
			              	{AutoWidth = true};
			var colInstruc = new SmartListColumn(SL_INSTRU_COL, "Instructions", typeof(string), false, false, false, false, false, true);

			ColumnsList.Add(colOrder);
			ColumnsList.Add(colName);
			ColumnsList.Add(colInstruc);
		}

		void InitButtonsAndOptions() {
			ShowButtonsPanel = true;

			var buttonsToRemove = new List<ButtonController> {CancelButton, OpenButton, ViewButton};
			RemoveButtons(buttonsToRemove);

			Flags |= SLFlags.HasPasteNew;

			var optionsToRemove = new List<ContextMenuController> {CopyMni, CutMni, PasteMni};
			RemoveOptions(optionsToRemove);
		}

		/// <summary>
		/// Works on the currently selected rows rather than on toDelete, and runs inside MakeMoves
		/// so recorded moves are sent first. Predefined rows are kept unless the XactNetUser option
		/// is available, and the warning is shown at most once per call: selecting three rows, two
		/// of them predefined, shows one warning and deletes one row. The deletable rows are
		/// removed from the list at once, then deleted by name in the table, and the list is
		/// reloaded afterwards.
		/// </summary>
		protected override void OnDelete(List<SmartListRow> toDelete) {
			var rowsToDelete = GetSelectedRows();
			MakeMoves(() => {
				Busy = true;
				var narrativeSLRows = new List<NarrativeSectionSLRow>();
				var allNarrativeNames = new ObservableCollection<string>();
				bool nonDeleteMessagesCheckAlreadyDisplayed = false;
				foreach (var row in rowsToDelete) {
					var sectionRow = (NarrativeSectionSLRow) row;
					if (sectionRow.IsNonDeletable && !Xm8State.IsAvailable(AvailableEnum.XactNetUser)) {
						if (!nonDeleteMessagesCheckAlreadyDisplayed) {
							DisplayWarningMessage(RS.XC_CM_NR_NOT_DEL_PREDEFINED);
							nonDeleteMessagesCheckAlreadyDisplayed = true;
						}
					}
					else {
						narrativeSLRows.Add(sectionRow);
						allNarrativeNames.Add(sectionRow.Name);
					}
				}

				if (narrativeSLRows.Count > 0) {
					BusyReasons.Add("Delete");
					AgDeleteRows(narrativeSLRows);
					Xm8State.Xm8Tables.NarrativeSection.DeleteSectionsAsync(allNarrativeNames, true, allDeleted => {
					                                                                                 	UpdateList();
					                                                                                 	BusyReasons.Remove("Delete");
					                                                                                 });
				}
				else {
					// With nothing to delete, the Busy flag set above is cleared here. In the
					// delete path it stays set until the reload clears it.
					Busy = false;
				}
			});
		}

		/// <summary>
		/// Acts only on a single selected row that is not the first; an offset of -1 moves it up
		/// one place.
		/// </summary>
		protected override void OnUp() {
			var rowsToMove = GetSelectedRows();
			if (rowsToMove.Count == 1) {
				var rowToMove = rowsToMove[0];
				// Get the index of the Selected row
				if (ListData.IndexOf(rowToMove) > 0) {
					PreMoveSelection(rowToMove, -1);
				}
			}
		}

		/// <summary>
		/// Acts only on a single selected row that is not the last.
		/// </summary>
		protected override void OnDown() {
			var rowsToMove = GetSelectedRows();
			if (rowsToMove.Count == 1) {
				var rowToMove = rowsToMove[0];
				// Get the index of the Selected row
				if (ListData.IndexOf(rowToMove) < ListData.Count - 1) {
					PreMoveSelection(rowToMove, 1);
				}
			}
		}

		/// <summary>
		/// Sends any recorded moves before the base OK runs.
		/// </summary>
		protected override void OnOk() {
			MakeMoves(base.OnOk);
		}

		/// <summary>
		/// Sets the selection and updates UI
		/// </summary>
		/// <param name="selectedRow"></param>
		/// <param name="offset">How far to move the item</param>
		void PreMoveSelection(SmartListRow selectedRow, int offset) {
			// The index is read before the row is removed. A row at index 3 moved by -1 is
			// reinserted at 2; moved by +1 it is reinserted at 4, which, after the removal shifts
			// later rows up, is one place below where it started. Selection is restored by the
			// row's Order key, which does not change, and the move is recorded and sent right
			// away.
			var selectedRowIndex = ListData.IndexOf(selectedRow);
			// Remove the item from the list data (so that the Move function does not complain)
			ListData.Remove(selectedRow);
			ListData.Insert(selectedRowIndex + offset, selectedRow);
			SelectedKeys.Clear();
			var key = ((NarrativeSectionSLRow) selectedRow).Order;
			SelectedKeys.Add(new object[] {key});
			SetSelectKeys();
			MoveList.Add(new object[] {offset, selectedRow.GetColVal(SL_NAME_COL)});
			MakeMoves(null);
		}

		/// <summary>
		/// Each entry holds an offset and a section name, and the entries are passed to the table's
		/// bulk move in the order they were recorded.
		/// </summary>
		readonly List<object[]> MoveList = new List<object[]>();

		/// <summary>
		/// With no recorded moves, it clears Busy and runs onComplete immediately. Otherwise it
		/// queues the bulk move on the current dispatcher, and onComplete runs only from the move's
		/// callback, after Busy is cleared.
		/// </summary>
		public void MakeMoves(Action onComplete) {
			Busy = true;
			if (MoveList.Count == 0) {
				Busy = false;
				SysAction.RunAction(onComplete);
				return;
			}
			Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => {
				Xm8State.Xm8Tables.NarrativeSection.MoveSectionsInBulkAsync(MoveList, () => {
				                                                                       	Busy = false;
				                                                                       	SysAction.RunAction(onComplete);
				                                                                       });
			                                                                  	}));
		}

		#endregion

		/// <summary>
		/// For a single selected row, Up and Down are set by position. A middle row enables both
		/// buttons; the first row disables Up and the last row disables Down, leaving the other
		/// button as the base set it. In a one-row list both are disabled. With more than one row
		/// selected, the base state is kept.
		/// </summary>
		public override void RowSelectionChanged() {
			base.RowSelectionChanged();
			var selectedRows = GetSelectedRows();
			if (selectedRows.Count == 1) {
				SmartListRow selectedRow = selectedRows[0];
				// Get the index of the Selected row
				int selectedRowIndex = ListData.IndexOf(selectedRow);
				if (selectedRowIndex == 0) {
					UpButton.IsEnabled = false;
				}
				if (selectedRowIndex == ListData.Count - 1) {
					DownButton.IsEnabled = false;
				}
				if (selectedRowIndex > 0 && selectedRowIndex < ListData.Count - 1) {
					UpButton.IsEnabled = true;
					DownButton.IsEnabled = true;
				}
			}
		}

		public void UpdateList() {
			GetAllNarratives(RefreshList);
		}

		/// <summary>
		/// Busy and its reason are cleared as soon as the row building has been started, not from
		/// the building's completion callback.
		/// </summary>
		void GetAllNarratives(Action<List<SmartListRow>> refreshList) {
			BusyReasons.Add("GetAllNarratives");
			Busy = true;
			Xm8State.Xm8Tables.NarrativeSection.GetSelectionItemsAsync(allNarratives => {
			                                                           	// Get a complete list of all the narratives that exist in the database (all the predefined narratives and user narratives):
			                                                           	var rows = new List<SmartListRow>();
			                                                           	BuildNarrativeSLRowsRecursive(rows, allNarratives, 0, () => {
			                                                           		refreshList(rows);
			                                                            	});
			                                                           	Busy = false;
			                                                           BusyReasons.Remove("GetAllNarratives");
			                                                           });
		}

		/// <summary>
		/// Each section's non-deletable check starts only from the previous check's callback, so
		/// the rows keep the source order. When the index passes the end, or immediately for an
		/// empty list, onComplete runs. The row must be built before ++index, because the lambda
		/// reads the same captured index. Names are passed through the translator for display.
		/// </summary>
		void BuildNarrativeSLRowsRecursive(List<SmartListRow> rows, ObservableCollection<NarrativeSectionSelectionItem> allNarratives, int index, Action onComplete) {
			if (index < allNarratives.Count) {
				Xm8State.Xm8Tables.NarrativeSection.IsNonDeletableAsync(allNarratives[index].Name, isNonDeletable => {
				                                                                                    	var row = new NarrativeSectionSLRow(Xm8State.Translator.MiscStrToDisplay(allNarratives[index].Name),
				                                                                                    	                                    allNarratives[index].Instructions,
				                                                                                    	                                    allNarratives[index].Order,
				                                                                                    	                                    isNonDeletable);
				                                                                                    	rows.Add(row);
				                                                                                    	BuildNarrativeSLRowsRecursive(rows, allNarratives, ++index, onComplete);
				                                                                                    });
			}
			else {
				SysAction.RunAction(onComplete);
			}
		}

		#endregion

		#region Properties

		public IXm8State Xm8State { get; set; }

		/// <summary>
		/// Called with "Busy" on every set, even when the value has not changed.
		/// </summary>
		public System.Action<string> NotifyPresenterOnChanged;
		bool _busy;

		public bool Busy {
			get { return _busy; }
			set {
				_busy = value;
				if (NotifyPresenterOnChanged != null) {
					NotifyPresenterOnChanged("Busy");
				}
			}
		}

		/// <summary>
		/// Tags for running work, "Delete" and "GetAllNarratives"; each is added before its call
		/// starts and removed in its callback.
		/// </summary>
		public ObservableCollection<string> BusyReasons { get; private set; }

		public NarrativeSectionSLRow SelectedRow { get; set; }

		#endregion
	}

	/// <summary>
	/// Defines an SL row of Narrative data.
	/// </summary>
	public class NarrativeSectionSLRow: SmartListRow {
		#region Private Fields

		/// <summary>
		/// Column keys read by GetColVal; ORDER_COL is also the row key used for selection.
		/// </summary>
		internal const string NAME_COL = "Name";
		internal const string INSTRUCTIONS_COL = "Instructions";
		internal const string ORDER_COL = "Order";

		private string _name;
		private string _instructions;
		private int _order;

		#endregion

		#region Constructor

		/// <summary>
		/// Assigns the backing fields directly, so building a row raises no change notifications.
		/// </summary>
		public NarrativeSectionSLRow(string name, string instructions, int order, bool isNonDeletable) {
			_name = name;
			_instructions = instructions;
			_order = order;
			IsNonDeletable = isNonDeletable;
		}
		#endregion

		#region SmartListRow Overrides

		public override object GetColVal(string columnName) {
			switch (columnName) {
				case NAME_COL:
					return Name;
				case INSTRUCTIONS_COL:
					return Instructions;
				case ORDER_COL:
					return Order;
				default:
					throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
			}
		}

		public override string[] ColumnKeys {
			get { return _keyColumns; }
		}

		private static readonly string[] _keyColumns = new[] {ORDER_COL};

		#endregion

		#region Public Fields

		/// <summary>
		/// Each setter raises OnChange with its column key only when the new value differs from the
		/// old one.
		/// </summary>
		public string Name {
			get { return _name; }
			set {
				if (_name != value) {
					_name = value;
					OnChange(NAME_COL);
				}
			}
		}

		public string Instructions {
			get { return _instructions; }
			set {
				if (_instructions != value) {
					_instructions = value;
					OnChange(INSTRUCTIONS_COL);
				}
			}
		}

		public int Order {
			get { return _order; }
			set {
				if (_order != value) {
					_order = value;
					OnChange(ORDER_COL);
				}
			}
		}

		/// <summary>
		/// OnDelete checks this to keep predefined sections from being deleted.
		/// </summary>
		public bool IsNonDeletable { get; set; }

		#endregion
	}
}

/*
 * Shows the expenses of an ExpensesDoc as rows in a smart list and keeps the list and the document
 * in step. The constructor wraps the model in a SmartListPresenter, subscribes to its selection
 * changes, and then configures buttons, options, columns and visible panels. Setting ExpensesDoc
 * stores it in the model and rebuilds the rows from it. After that, Add, RemoveRows and
 * ReplaceExpenseDoc change the document and the rows together. Add, edit and delete clicks are
 * passed on as the AddButtonClicked, EditButtonClicked and DeleteButtonClicked events, carrying
 * the current selection, so the editing itself is left to subscribers.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Data.Res;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.MP.ClaimManager.Model;

#endregion

namespace Ixrerio.MP.ClaimManager.Presenter
{
	public class ActivityDiaryExpenseSmartListPresenter : Presenter<ActivityDiaryExpenseSmartListModel>
	{
		#region Constructors

		public ActivityDiaryExpenseSmartListPresenter(ActivityDiaryExpenseSmartListModel model) : base(model)
		{
			// SmartListPresenter has to be assigned before the SetUp calls below, because they
			// read its buttons and set its panel flags.
			SmartListPresenter = new SmartListPresenter(_model, false);
			SmartListPresenter.SelectionChanged += SelectionChanged;

			SetUpSmartListButtons();
			SetUpSmartListOptions();
			SetUpSmartListColumns();
			SetUpSmartListVisiblePieces();
		}

		#endregion

		#region Public

		public event Action AddButtonClicked;

		public event Action<ActivityDiaryExpenseRow> EditButtonClicked;

		public event Action<IList<ActivityDiaryExpenseRow>> DeleteButtonClicked;

		[NotNull]
		public SmartListPresenter SmartListPresenter { get; private set; }

		[NotNull]
		public IList<ActivityDiaryExpenseRow> SelectedRows
		{
			get
			{
				// GetSelectedRows is a delegate on the model that may be unset, so both a null
				// delegate and a null result become an empty list. OfType then drops any row that
				// is not an ActivityDiaryExpenseRow.
				var selectedRows = _model.GetSelectedRows != null ? _model.GetSelectedRows() : null;
				if (selectedRows == null)
				{
					selectedRows = new List<SmartListRow>();
				}
				return selectedRows.OfType<ActivityDiaryExpenseRow>().ToList();
			}
		}

		/// <summary>
		/// Get/set the expenses doc that this presenter uses.  Once you set it, loads all the data.
		/// </summary>
		public ExpensesDoc ExpensesDoc
		{
			get
			{
				return _model.ExpensesDoc;
			}
			set
			{
				_model.ExpensesDoc = value;

				// The rows are rebuilt on every assignment, so assigning the same document again
				// discards the rows and recreates them.
				LoadDataFromExpensesDoc();
			}
		}

		#endregion

		#region Override

		public override void Initialized()
		{
		}

		#endregion

		#region Helpers

		private void SetUpSmartListButtons()
		{
			_model.RemoveButtons(new ButtonController[]
																{
																	SmartListPresenter.CancelButton,
																	SmartListPresenter.OkButton,
																	SmartListPresenter.OpenButton,
																	SmartListPresenter.OptionsButton,
																	SmartListPresenter.ViewButton
																});

			// Every "..." is removed from the edit button's caption.
			SmartListPresenter.EditButton.ButtonName = SmartListPresenter.EditButton.ButtonName.Replace("...", string.Empty);

			SmartListPresenter.AddButtonClick += AddButtonClick;
			SmartListPresenter.EditButtonClick += EditButtonClick;
			SmartListPresenter.DeleteButtonClick += DeleteButtonClick;
		}

		private void SetUpSmartListOptions()
		{
			_model.RemoveCutCopyPasteDuplicate();
		}

		private void SetUpSmartListColumns()
		{
			// Each column displays a preformatted string property, while SortMemberPath points at
			// the raw property, so sorting follows the underlying values rather than text order.
			// For example, 9 sorts before 10 even though "10" < "9" as text. The code column sets
			// no SortMemberPath.
			var hoursColumn = new SmartListColumn("HoursFormatted", RS.HOURS_INITIAL_CAP, typeof(string), true, false, false, false, true, true);
			hoursColumn.Width = 60;
			hoursColumn.SortMemberPath = "Hours";
			_model.ColumnsList.Add(hoursColumn);

			var amountColumn = new SmartListColumn("AmountFormatted", Data.Res.RS.FEES_AMOUNT, typeof(string), true, false, false, false, true, true);
			amountColumn.Width = 84;
			amountColumn.SortMemberPath = "Amount";
			_model.ColumnsList.Add(amountColumn);

			var expenseCodeColumn = new SmartListColumn("ExpenseCodeFormatted", Data.Res.RS.IXRERIO_UI_LOW_CODE, typeof(string), true, false, false, false, true, true);
			expenseCodeColumn.Width = 40;
			_model.ColumnsList.Add(expenseCodeColumn);

			var paidByEmployeeColumn = new SmartListColumn("PaidByEmployeeFormatted", Data.Res.RS.ACTIVITY_DIARY_PAID_BY_EMPLOYEE, typeof(string), true,
																										 false, false, false, true, true);
			paidByEmployeeColumn.Width = 100;
			paidByEmployeeColumn.SortMemberPath = "PaidByEmployee";
			_model.ColumnsList.Add(paidByEmployeeColumn);

			var milesColumn = new SmartListColumn("MilesFormatted", Data.Res.RS.DISTANCE_MILES, typeof(string), true, false, false, false, true,
																						true);
			milesColumn.Width = 65;
			milesColumn.SortMemberPath = "Miles";
			_model.ColumnsList.Add(milesColumn);

			var personalCarColumn = new SmartListColumn("PersonalCarFormatted", Data.Res.RS.ACTIVITY_DIARY_PERSONAL_CAR, typeof(string), true, false, false,
																									false, true, true);
			personalCarColumn.Width = 100;
			personalCarColumn.SortMemberPath = "PersonalCar";
			_model.ColumnsList.Add(personalCarColumn);
		}

		private void SetUpSmartListVisiblePieces()
		{
			SmartListPresenter.ShowButtonsPanel = true;
			SmartListPresenter.ShowGroupPanel = false;
			SmartListPresenter.ShowSearchPanel = false;
		}

		#endregion
		#region Event handling

		private void SelectionChanged(object sender, EventArgs e)
		{
			var selectedRows = SelectedRows;
			// Edit needs exactly one selected row and delete needs at least one. For example, with
			// two rows selected, edit is disabled and delete is enabled.
			SmartListPresenter.EditButton.IsEnabled = selectedRows.Count == 1;
			SmartListPresenter.DeleteButton.IsEnabled = selectedRows.Count > 0;
		}

		private void AddButtonClick(object sender, EventArgs e)
		{
			SysAction.RunAction(AddButtonClicked);
		}

		private void EditButtonClick(object sender, EventArgs e)
		{
			var selectedRows = SelectedRows;
			// Acts only for a single selected row, the same rule SelectionChanged applies to the
			// edit button.
			if (selectedRows.Count == 1)
			{
				SysAction.RunAction(EditButtonClicked, selectedRows[0]);
			}
		}

		private void DeleteButtonClick(object sender, EventArgs e)
		{
			// The subscriber receives a new list built by SelectedRows, not the model's own row
			// collection.
			SysAction.RunAction(DeleteButtonClicked, SelectedRows);
		}

		#endregion

		#region My methods

		public void Add(ExpenseDoc expenseDoc)
		{
			Add(expenseDoc, true);
		}

		/// <summary>
		/// A null expense is ignored. addToExpensesDoc is false when rows are being built from
		/// ExpensesDoc itself, which would otherwise add each expense to it a second time.
		/// </summary>
		private void Add(ExpenseDoc expenseDoc, bool addToExpensesDoc)
		{
			if (expenseDoc == null)
			{
				return;
			}
			if (addToExpensesDoc)
			{
				ExpensesDoc.Add(expenseDoc);
			}
			_model.AddRow(new ActivityDiaryExpenseRow(expenseDoc, _model.Translator));
		}

		/// <summary>
		/// Removes the rows from the screen, and from the ExpensesDoc.
		/// </summary>
		public void RemoveRows([NotNull] IEnumerable<ActivityDiaryExpenseRow> rows)
		{
			// For each row, the expense is taken out of ExpensesDoc and then the row is removed
			// from the list.
			foreach (var row in rows)
			{
				ExpensesDoc.Remove(row.ExpenseDoc);
				_model.ListData.Remove(row);
			}
		}

		/// <summary>
		/// Replaces the expense doc that the given row holds with the new expenseDoc passed in.  This is used after the user has edited an expense in the expense edit panel.
		/// </summary>
		public void ReplaceExpenseDoc([NotNull] ActivityDiaryExpenseRow row, [NotNull] ExpenseDoc expenseDoc)
		{
			var oldExpDoc = row.ExpenseDoc;

			ExpensesDoc.Remove(oldExpDoc);
			ExpensesDoc.Add(expenseDoc);

			// Only the row's ExpenseDoc reference changes, and the row object itself stays in the
			// list.
			row.ExpenseDoc = expenseDoc;
		}

		private void LoadDataFromExpensesDoc()
		{
			// The list is cleared before the null check, so a null document leaves the list empty.
			_model.ListData.Clear();
			if (ExpensesDoc == null)
			{
				return;
			}

			foreach (ExpenseDoc expenseDoc in ExpensesDoc)
			{
				Add(expenseDoc, false);
			}

		}

		#endregion
	}
}

/*
 * Builds the model and presenter pair for one line-item editor and returns the presenter as an
 * untyped object. GetPresenter picks a private factory by the requested presenter kind, and each
 * factory reads the estimate data, the price list or the line-item data it needs from its
 * arguments. The popup calculator factory does the most work: it asks the estimate's state which
 * features are available, translates formulas, variable buttons and the stored expression for
 * display, and binds an evaluator to one group and item.
 */
using Ixrerio.Busi.EDPL;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using System;
using Ixrerio.Busi.Transfer;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.Busi.EstimateData;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Core.Interface.ITables;
using static Core.Data.CalculatorData;

namespace Ixrerio.MP.EWD.Model.LinHelpers
{
	public class LinGetPresenter : ILinGetPresenter
	{
		/// <summary>
		/// Callers must cast the result to the presenter type they asked for; a presenter kind with
		/// no case here yields null. Only the two notes-editor cases use dispatcher, noteCollection
		/// and unattachedID.
		/// </summary>
		public object GetPresenter(LinPresenters presenter, LineItemData lineItemData, [NotNull] TransferItemDoc transferItemDoc, Dispatcher dispatcher, int unattachedID = -1, ObservableCollection<QuickEntryNote> noteCollection = null)
		{
			switch (presenter)
			{
				case LinPresenters.SalvageRetention:
					return GetSalvageRetentionPresenter(lineItemData.EstDataPriceList, transferItemDoc);
				case LinPresenters.UnitPrice:
					return GetUnitPriceEditPresenter(lineItemData, transferItemDoc);
				case LinPresenters.Depreciation:
					return GetDepreciationEditPresenter(transferItemDoc, lineItemData);
				case LinPresenters.Age:
					return GetAgeEditPresenter(lineItemData.EstDataPriceList, transferItemDoc);
				case LinPresenters.NotesEditor:
					return GetNotesEditorPresenter(lineItemData, transferItemDoc, noteCollection, dispatcher);
				case LinPresenters.NotesEditorUnattached:
					// Passing isAttached as false makes the notes model work with unattachedID
					// rather than the transfer item's own attachment.
					return GetNotesEditorPresenter(lineItemData, transferItemDoc, noteCollection, dispatcher, false, unattachedID);
				case LinPresenters.PopupCalculatorPresenter:
					return GetPopupCalculatorPresenter(lineItemData.EstDataPriceList.ED, transferItemDoc);
			}
			return null;
		}

		private static SalvageRetentionPresenter GetSalvageRetentionPresenter(EDPL estDataPriceList, [NotNull] TransferItemDoc transferItemDoc)
		{
			// The model is made read-only whenever the estimate data reports itself read-only.
			var model = new SalvageRetentionModel(estDataPriceList.ED, transferItemDoc, estDataPriceList.ED.IsReadOnly());
			var presenter = new SalvageRetentionPresenter(model);

			return presenter;
		}

		private static UnitPriceEditControlPresenter GetUnitPriceEditPresenter(LineItemData lineItemData, [NotNull] TransferItemDoc transferItemDoc)
		{
			var model = new UnitPriceControlModel(lineItemData.EstDataPriceList, transferItemDoc, false, true, lineItemData.ItemEditMode);
			var presenter = new UnitPriceEditControlPresenter(model);
			return presenter;
		}

		private static DepreciationEditPresenter GetDepreciationEditPresenter([NotNull] TransferItemDoc transferItemDoc, [NotNull] LineItemData lineItemData)
		{
			var model = new DepreciationEditModel(transferItemDoc, null);
			// A fresh LinStates is passed on each call, and the read-only, summary and all-same
			// flags come straight from the line-item data.
			model.InitializeForLineItemEdit(lineItemData.EstDataPriceList.ED, new LinStates(), lineItemData.IsReadOnly, lineItemData.IsSummary, lineItemData.AllDeprSame, lineItemData.AllAgeSame);
			var presenter = new DepreciationEditPresenter(model);
			return presenter;
		}

		private static object GetAgeEditPresenter(EDPL estDataPriceList, [NotNull] TransferItemDoc transferItemDoc)
		{
			// The age model gets the estimate's date of loss as its reference date, together with
			// the transfer item's current age.
			var model = new AgeEditModel(estDataPriceList.ED.Adm.DateOfLoss.DateTime, transferItemDoc.Age);
			var presenter = new AgeEditPresenter(model);

			return presenter;
		}

		private static object GetNotesEditorPresenter(LineItemData lineItemData, [NotNull] TransferItemDoc transferItemDoc, ObservableCollection<QuickEntryNote> noteCollection, Dispatcher dispatcher, bool isAttached = true, int unattachedID = -1)
		{
			var model = new NotesEditorModel(lineItemData, transferItemDoc.RefItemID, noteCollection, isAttached, unattachedID);
			var presenter = new NotesEditorPresenter(model, dispatcher);
			return presenter;
		}

		private static object GetPopupCalculatorPresenter(EstData estData, TransferItemDoc transferItemDoc)
		{
			var xm8State = estData.Xm8State;
			var translator = xm8State.Translator;
			Formulas formulas = null;
			// When the formula feature is unavailable, formulas stays null and the calculator
			// model gets no formula list.
			if (xm8State.IsAvailable(AvailableEnum.InsDataFormula))
			{
				formulas = translator.CalcFormulaListToDisplay(Ixrerio.Data.ProjPLShared.Calculator.Formulas);
			}
			var requireMetric = estData.Info.IsMetric;
			// The variable-button set depends on both the estimate's metric setting and
			// building-code availability, and it is translated for display before the model
			// receives it.
			var varButtons = Ixrerio.Data.ProjPLShared.Calculator.GetVarButtons(requireMetric, xm8State.IsAvailable(AvailableEnum.BuildingCode));
			var model = new CalculatorModel();
			var popCalcModel = new PopupCalculatorModel(model);
			model.VarButtons = translator.VarButtonsToDisplay(varButtons);
			popCalcModel.ListData = estData.GetSubroomList(transferItemDoc.RefGrpID);
			model.Formulas = formulas;
			popCalcModel.IsOkEnabled = true;

			// Evaluation uses the transfer item's group, which also supplies the subroom list. An item
			// with no group (RefGrpID 0, as a summary row's) uses the first marked group.
			var grpID = transferItemDoc.RefGrpID != 0 ? transferItemDoc.RefGrpID : estData.EstItemsGroupMarks[0];
			var linId = transferItemDoc.RefItemID;
			// The evaluator is bound to the chosen group and the transfer item's own ID, and only
			// its Handler is kept on the calculator model.
			var spHandler = new EvalEstDataTranslated(estData, grpID, linId);
			model.Handler = spHandler.Handler;

			// The calculator opens showing the item's stored Calc expression, with variable codes
			// translated into their display form.
			var presenter = new PopupCalculatorPresenter(popCalcModel)
			{
				CalcPresenter = { Expression = translator.VarCodeToDisplay(transferItemDoc.Calc) }
			};
			return presenter;
		}
	}
}

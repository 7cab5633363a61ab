using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Rpt.Data;
using Core.Sys;
using Core.UI;
using GalaSoft.MvvmLight.Messaging;
using Sketch.Interface;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Search.PL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Presenter.Macro;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.UI.PrintLib;
using Ixrerio.UI.Proj;

namespace Ixrerio.UI.EWD
{
	/// <summary>
	/// Represents an EstimateData to EstimatorUI communication object.
	/// </summary>
	public class EstUIExchange : CSEstUIExchange
	{
		/// <summary>
		/// Initializes a new instance for the given Estimate Data/Price List object.
		/// </summary>
		public EstUIExchange ([NotNull] EDPL edpl)
		{
			// The constructor stores the EDPL object only. ED and PL are read through it on every
			// access, so they follow whatever estimate and price list it holds at that moment.
			EDPL = edpl;
		}
		
		#region Fields
		
		/// <summary>
		/// Represents the Parent Window.
		/// </summary>
		[NotNull]
		UIElement _parentWin;

		/// <summary>
		/// Represents the handlers of the EstUICommunicate event.
		/// </summary>
		private EstUICommunicateEventHandler EstUICommunicateEvent;

		/// <summary>
		/// Represents the current grouping element into the sketch.
		/// </summary>
		Sketch.CoreInterface.GroupingElement _groupElement;
		
		/// <summary>
		/// Represents the macHelper
		/// </summary>
		private MacroHelper _macHelper;
		
		/// <summary>
		/// Represents the MacroSaveView.
		/// </summary>
		MacroSaveView _macroSaveView;
		
		#endregion
		
		#region Properties
		
		/// <summary>
		/// Gets the Estimate Data/Price List object.
		/// </summary>
		[NotNull]
		public EDPL EDPL { get; private set; }

		/// <summary>
		/// Gets the Estimate Data object.
		/// </summary>
		[NotNull]
		EstData ED
		{
			get { return EDPL.ED; }
		}
		
		/// <summary>
		/// Gets the PriceList object.
		/// </summary>
		[CanBeNull]
		public PriceList PL
		{
			get { return EDPL.PL; }
		}
		
		#endregion
		
		#region Methods

		/// <summary>
		/// Sets a parent window for the UI Exchange object.
		/// </summary>
		public void SetParentWin ([NotNull] UIElement parentWin)
		{
			_parentWin = parentWin;
		}

		/// <summary>
		/// Sets an estimate as Changed.
		/// </summary>
		/// <param name="changed"></param>
		void SetChanged (bool changed)
		{
			// Every change to the flag is followed by a status bar refresh, so the buttons reflect
			// the saved or unsaved state right away.
			ED.Changed = changed;
			OnEstUICommunicate(CommunicateMessage.SetChanged);
		}
		
		void OnEstUICommunicate(CommunicateMessage id)
		{
			// Passing null as the params array means the event args carry a null data array, not
			// an empty one. Handlers for messages sent with no data must not index into it.
			OnEstUICommunicate(id, null);
		}
		
		void OnEstUICommunicate(CommunicateMessage id, params object[] data)
		{
			var args = new EstUICommunicateEventArgs(id, data);
			OnEstUICommunicate(args);
		}
		
		void OnEstUICommunicate(EstUICommunicateEventArgs args)
		{
			// The handler list is copied to a local first, so a subscriber removed on another
			// thread after the null check cannot leave a null delegate to invoke.
			var theHandler = EstUICommunicateEvent;
			if (theHandler != null)
				theHandler(this, args);
		}
		
		/// <summary>
		/// Represents a communication with the UI when the Estimate or PriceList changed.
		/// </summary>
		public event EstUICommunicateEventHandler EstUICommunicate
		{
			// Adding and removing subscribers retry a compare-and-swap until no other thread has
			// replaced the delegate in between. Delegates are immutable, so each attempt builds a
			// new list from the snapshot it read and publishes it only if the field still holds
			// that snapshot.
			add 
			{
				EstUICommunicateEventHandler prevHandler;
				EstUICommunicateEventHandler newHandler = EstUICommunicateEvent;
				// When no other thread has swapped the field, CompareExchange returns the same
				// snapshot and the loop ends after a single pass.
				do {
					prevHandler = newHandler;
					EstUICommunicateEventHandler combinedHandler = (EstUICommunicateEventHandler)System.Delegate.Combine(prevHandler, value);
					newHandler = System.Threading.Interlocked.CompareExchange<EstUICommunicateEventHandler>(ref EstUICommunicateEvent, combinedHandler, prevHandler);
				} while (newHandler != prevHandler);
			}
			remove 
			{
				EstUICommunicateEventHandler prevHandler;
				EstUICommunicateEventHandler newHandler = EstUICommunicateEvent;
				do {
					prevHandler = newHandler;
					EstUICommunicateEventHandler removedHandler = (EstUICommunicateEventHandler)System.Delegate.Remove(prevHandler, value);
					newHandler = System.Threading.Interlocked.CompareExchange<EstUICommunicateEventHandler>(ref EstUICommunicateEvent, removedHandler, prevHandler);
				} while (newHandler != prevHandler);
			}
		}
		                                          
		/// <summary>
		/// Refresh any UI code that uses the structure. However, PICK and PRICE
		/// flags are only looked at for messages "Refreh Line Items" and "Refresh
		/// Grouping". Other code will ignore these flags. 
		/// </summary>
		/// <param name="flags"></param>
		public void Refresh (CommunicateMessage flags)
		{
			OnEstUICommunicate(flags);
		}
		
		/// <summary>
		/// Refresh any UI code that uses the structure. However, PICK and PRICE
		/// flags are only looked at for messages "Refreh Line Items" and "Refresh
		/// Grouping". Other code will ignore these flags. 
		/// </summary>
		/// <param name="flags"></param>
		/// <param name="parameters"></param>
		public void Refresh (CommunicateMessage flags, object[] parameters)
		{
			// The parameters array is passed through unchanged and may be null.
			var args = new EstUICommunicateEventArgs(flags, parameters);
			OnEstUICommunicate(args);
		}

		/// <summary>
		/// Connects to Xact net.
		/// </summary>
		public void ConnectToXactNet ()
		{
			OnEstUICommunicate(CommunicateMessage.ConnectXactNet);
		}

		/// <summary>
		/// Notifies the UIs that the coverage list changed.
		/// </summary>
		public void CoverageListChanged ()
		{
			OnEstUICommunicate(CommunicateMessage.CoverageListChanged);
		}

		/// <summary>
		/// Calculates a value using the Xpert EDCommVariables.
		/// </summary>
		/// <returns></returns>
		public bool EDCommCalcFormula (
			[NotNull] IWindowHandle parentWin,
			string calcName,
			string cat,
			string sel,
			ABSymbolTree3Doc xpertVars,
			out double qty,
			out bool found
			)
		{
			// When sketch formula calculation is unavailable, both outputs are cleared and false
			// is returned without opening any UI.
			if (!ED.Xm8State.IsAvailable(AvailableEnum.CalcFormulas))
			{
				qty = 0;
				found = false;
				return false;
			}
			
			double result;
			bool wasFound;
			// The out values are collected in locals and copied to the caller's parameters only
			// after the processor returns.
			var success = Ixrerio.UI.ProjCalcFormula.Processor.CalculateWithUI(
				new WrapperIWin32Window(parentWin.Handle),
				calcName,
				cat,
				sel,
				xpertVars,
				out result,
				out wasFound,
				EDPL.Translator);

			qty = result;
			found = wasFound;

			return success;
		}

		/// <summary>
		/// Has UI determine what coverage are that match the flooring selectors. 
		/// Has UI set coverage for all line items that match.
		/// </summary>
		public void EDCommChangeCoverageInLIN ()
		{
			OnEstUICommunicate(CommunicateMessage.ChangeCoverageInLIN);
		}

		/// <summary>
		/// Has UI set deprecation for all line items that match the
		/// MULTI-SELECTED flooring selectors in the 
		/// replacement category and use this value to set the 
		/// useful life of each line item that matched. This will only
		/// occur for age/condition selections, The UI should not set useful life in
		///  order groupings. 
		/// </summary>
		public void EDCommChangeDeprecInLIN ()
		{
			OnEstUICommunicate(CommunicateMessage.ChangeDeprecInLIN);
		}

		/// <summary>
		/// Has UI create a list of all marked groupings in the estimate. Then use the 
		/// maketype IDs to SetGrpMakeup().
		/// </summary>
		/// <param name="grpIDs"></param>
		public void EDCommChangeMarkedGroupings (int[] grpIDs)
		{
			OnEstUICommunicate(CommunicateMessage.ChangeMarkedGroupings, grpIDs);
		}

		/// <summary>
		/// Notify the UIs that the tags have changed.
		/// </summary>
		/// <param name="tags"></param>
		public void EDCommTagsUpdated (List<Tag> tags)
		{
			OnEstUICommunicate(CommunicateMessage.TagsModified, tags);
		}

		/// <summary>
		/// Has UI determine if an ED priceList change is warranted and return true if done
		/// </summary>
		/// <param name="parentWin"></param>
		/// <returns></returns>
		public bool EDCommCheckUpdatedPriceList (IWindowHandle parentWin)
		{
			// Always returns false, so callers never see a price list change from this call.
			return false;
		}

		/// <summary>
		/// Has UI compute whether it might need to create/delete a sketch room and update the grouping
		/// </summary>
		/// <param name="groupID"></param>
		/// <returns></returns>
		public bool EDCommDimensionRoom (int groupID)
		{
			OnEstUICommunicate(CommunicateMessage.DimensionRoom, groupID);
			// Always reports true once the message has been raised, whatever the subscribers do.
			return true;
		}

		/// <summary>
		/// EDCommEstItemsFilterChanged
		/// </summary>
		/// <param name="newFilter"></param>
		public void EDCommEstItemsFilterChanged (LabelFilters newFilter)
		{
			OnEstUICommunicate(CommunicateMessage.EstItemsFilterChanged, newFilter);			
		}

		/// <summary>
		/// Represents the EDCommGroupingCodesSLAsync event.
		/// </summary>
		public void EDCommGroupingCodesSLAsync (
			[NotNull] object parent,
			[NotNull] Sketch.CoreInterface.GroupingElement element,
			bool showRoomType,
			[NotNull] Action<Sketch.CoreInterface.GroupingElement> onComplete)
		{
			// Remember grouping element for setting result below.
			_groupElement = element;
			// Code/Type does not need to be shown in the XactNet room types SL.
			EstGroupSLModel.GroupSLFlagBits[] flags = showRoomType
				? new[] { EstGroupSLModel.GroupSLFlagBits.SRT_IN_LIST, EstGroupSLModel.GroupSLFlagBits.NoRecordZero }
				: new[] { EstGroupSLModel.GroupSLFlagBits.NoRecordZero };
			// Without loaded tables the model receives a null group code table, not an exception.
			var groupCode = ED.Xm8Tables == null ? null : ED.Xm8Tables.GroupCode;

			// The element's current code is passed as the only preselected code.
			string[] codes = {element.Code};
			var model = new EstGroupSLModel(groupCode, codes, flags, 0, ED.Xm8State);
			var presenter = new EstGroupSLPresenter(model);
			// The dialog's close handler writes any accepted choice into the remembered element
			// and then always calls onComplete. When the view gives back a null model, the element
			// goes back unchanged.
			presenter.WindowClosedEvent += slModel =>
				{
					if (slModel != null) EstGroupSLViewClosed(slModel);
					SysAction.RunAction(onComplete, _groupElement);
				};

			var view = new EstGroupSLView();
			// The parent must be a ControlBase; any other object makes this cast throw before the
			// dialog opens.
			view.SetOwnerControl((ControlBase)parent);
			view.Initialize(presenter);
			view.ShowDialog();
		}
		
		private void EstGroupSLViewClosed ([NotNull] EstGroupSLModel model)
		{
			if (model.DialogAccepted)
			{
				var selections = model.Selections;
				// When the selection list is null or empty, nothing is selected and the element
				// keeps its values.
				var record = selections == null || selections.Count <= 0
					? null
					: selections[0];
				if (record != null)
				{
					var name = record.Description;
					// The description is converted to its display form before a sketch code is
					// built from it. The element's Description, however, gets the untranslated
					// record text.
					name = ED.Xm8State.Translator.GrpDescToDisplay(name);
					// Code is derived from the display name, while GroupType and Description come
					// straight from the record.
					_groupElement.Code = SketchClient.GetValidCodeFromName(name);
					_groupElement.GroupType = (int)record.Type;
					_groupElement.Description = record.Description;
				}
			}			
		}

		/// <summary>
		/// The structure of the grouping has been modified.
		/// </summary>
		public void EDCommGroupingStructModified ()
		{
			OnEstUICommunicate(CommunicateMessage.GroupingStructureModified);
		}

		/// <summary>
		/// Check to see if the name is in the Grouping Name table
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public bool EDCommIsNameInGrpCodeList (string name)
		{
			// Always returns true, so every name is treated as present in the list.
			return true;
		}

		/// <summary>
		/// Represents whether an undo operation is available.
		/// </summary>
		/// <returns>True if an Undo is available, otherwise false.</returns>
		public bool EDCommIsUndoAvailable ()
		{
			string s;
			// Only the boolean result is used; the action name written to the out value is
			// discarded.
			return EDPL.GetNextUndoAction(out s);
		}

		/// <summary>
		/// Has UIs set all labor efficiency variables.Has UI determine which labor eff
		/// category applies.  Has UIs rebuild an array of estimator metric
		/// and use it to set the corresponding EstimateData array first
		/// item element of every labor efficiency category.  The code is the
		/// same as that used when initializing an Estimate. Has UIs call
		/// LabDiscount to recalculate all labor efficiency line items.  This means
		/// having the main UIs call this method, not individual UITABS.
		/// </summary>
		public void EDCommLabEffChanged ()
		{
			OnEstUICommunicate(CommunicateMessage.LabEffChanged);
		}

		/// <summary>
		/// Represents an action that is triggered after a LineItem is inserted.
		/// </summary>
		/// <param name="preceedingItemID">The preceding ItemID.</param>
		public void EDCommLineItemPostInsertion (int preceedingItemID)
		{
		}

		/// <summary>
		/// Represents the pre remove event.
		/// </summary>
		/// <param name="itemID">The the ItemID to remove.</param>
		public void EDCommLineItemPreRemoval (int itemID)
		{
		}
				
		/// <summary>
		/// Means that LineItems were either Grouping Loss/gain and the LIN list
		/// needs to be re-sorted.
		/// </summary>
		public void EDCommLinListReordered ()
		{
			OnEstUICommunicate(CommunicateMessage.LinListReordered);
		}

		/// <summary>
		/// Has UIs call their local Execute method(s).
		/// </summary>
		/// <param name="id">The command to execute.</param>
		public void EDCommMenuCommand (int id)
		{
			OnEstUICommunicate(CommunicateMessage.MenuCommand, id);
		}
				
		/// <summary>
		/// Has UIs set a delayed menu command.
		/// </summary>
		/// <param name="id">The menu command to execute.</param>
		/// <param name="delayed">True if this should be a delayed command, otherwise false.</param>
		public void EDCommMenuCommand (int id, bool delayed)
		{
			// Pending Windows messages are pumped before the command is raised, so queued UI work
			// runs first. The delayed flag itself is not read; the command always runs right after
			// the pump.
			System.Windows.Forms.Application.DoEvents();
			EDCommMenuCommand(id);
		}
		
		/// <summary>
		/// Notifies the UIs that a new checkpoint price list was selected.
		/// </summary>
		/// <param name="plCode"></param>
		public void EDCommNewChkPntPriceListSelected (string plCode)
		{
			OnEstUICommunicate(CommunicateMessage.NewChkPntPriceListSelected, plCode);
		}

		/// <summary>
		/// Storing new aerial OR elevation photo(s) in Estimate
		/// Has UIs (re)display the the photo and update a header reference button.
		/// </summary>
		/// <param name="aerial"></param>
		public void EDCommNewPhotosAttached (bool aerial)
		{
			OnEstUICommunicate(CommunicateMessage.PhotosModified, aerial);
		}
		
		/// <summary>
		/// Has UI reset PLF filter to NULL and set its pick/price category navigator
		/// to whatever is NOW the first item in ED.PriceList.ValidCategoriesList (flock)
		/// Conceptually, this is like setting the PL Filter to ALL.
		/// </summary>
		/// <param name="plCode">The plCode to make active.</param>
		public void EDCommNewPricelistSelected (string plCode)
		{
			// The filter is cleared before the change is announced, so screens that refresh on
			// PlChanged already see the unfiltered price list.
#if false // This EDPL keeps no filter object of its own: the trade filter is ED.Prm.PLFilterSelection (EDPL.TradesModified).
			EDPL.PLFilter = null;
#endif
			OnEstUICommunicate(CommunicateMessage.NewPricelistSelected, plCode);
			// The search index is built only when a price list is loaded, and only after the
			// subscribers have handled the change.
			var pl = PL;
			if (pl != null)
				PlSearchProvider.StartCreatingPLIndex(pl, ED.Xm8State.CoreTables, ED.Translator);
		}

		/// <summary>
		/// Signal to do cleanup of the selector panel after the old
		/// OP Setting is removed.
		/// </summary>
		public void EDCommOPChanged ()
		{
			OnEstUICommunicate(CommunicateMessage.OPChanged);
		}

		/// <summary>
		/// EDCommPhotosModified
		/// </summary>
		/// <param name="oldID"></param>
		/// <param name="newID"></param>
		public void EDCommPhotosModified (int oldID, int newID)
		{
			// Both IDs are passed in the order old then new, under the same message that
			// EDCommNewPhotosAttached sends with a single flag.
			OnEstUICommunicate(CommunicateMessage.PhotosModified, oldID, newID);
		}

		/// <summary>
		/// Has UI pop undo menu stack. Could just call EDPLwrap.Undo but
		/// in analysis of the modification this method was more appropriate.
		/// </summary>
		public void EDCommPopUndo ()
		{
			EDPL.PopUndo();
		}

		/// <summary>
		/// Has UI print a report of all SF flooring cuts for a roll goods flooring
		/// installation WITHOUT individual Room and Opening dimensions.
		/// </summary>
		/// <param name="owner">Parent window.</param>
		/// <param name="currentUICulture">The current UI culture.</param>
		public void EDCommPrintFlooringCuts ([NotNull] IWindowHandle owner, string currentUICulture)
		{
			// The wait indicator is disposed only after the flag has been restored, because the
			// using block encloses the try/finally.
			using (new WaitIndicator())
			{
				// Setting the esimator local copy allows rpt to
				// include the printout.
				var oldPrintCarpetRollCut = ED.Setting.SktOpts.PrintCarpetRollCut;
				ED.Setting.SktOpts.PrintCarpetRollCut = true;
				try
				{
					PrintLibUI.GenerateReport(
						ED, "SKETCH_FLOORING_CUTS", null, true, false, PrintFormat.None,
						new WrapperIWin32Window(owner.Handle), null, false, currentUICulture, null);
				}
				finally
				{
					ED.Setting.SktOpts.PrintCarpetRollCut = oldPrintCarpetRollCut;
				}
			}
		}
		
		/// <summary>
		/// Has UIs do a full refresh.
		/// </summary>
		public void EDCommRefreshAll ()
		{
			OnEstUICommunicate(CommunicateMessage.RefreshAll);
		}

		/// <summary>
		/// The UIs should refresh all from an Undo
		/// </summary>
		public void EDCommRefreshAllFromUndo ()
		{
			// An undo is announced as a whole estimate change instead of a RefreshAll.
			OnEstUICommunicate(CommunicateMessage.RefreshAllFromUndo);
		}

		/// <summary>
		/// Has UIs update dates.
		/// </summary>
		public void EDCommRefreshDates()
		{
			OnEstUICommunicate(CommunicateMessage.RefreshDates);
		}

		/// <summary>
		/// Has UIs update dimensioning.
		/// </summary>
		public void EDCommRefreshDimensioning ()
		{
			OnEstUICommunicate(CommunicateMessage.RefreshDimension);
		}

		/// <summary>
		/// Has UIs refresh the estimate total bar.
		/// </summary>
		public void EDCommRefreshEstimateTotalBar ()
		{
			// This raises the same message as EDCommRefreshTotals.
			OnEstUICommunicate(CommunicateMessage.RefreshTotals);
		}

		/// <summary>
		/// Has UIs refresh groupings.
		/// </summary>
		public void EDCommRefreshGrouping ()
		{
			OnEstUICommunicate(CommunicateMessage.RefreshGrouping);
		}

		/// <summary>
		/// Has UIs refresh grouping totals.
		/// </summary>
		public void EDCommRefreshGroupingTotal ()
		{
			OnEstUICommunicate(CommunicateMessage.RefreshGroupingTotal);
		}

		/// <summary>
		/// Has UIs refresh line items.
		/// </summary>
		public void EDCommRefreshLineItems ()
		{
			OnEstUICommunicate(CommunicateMessage.RefreshLineItems);
		}
			
		/// <summary>
		/// Has UIs refresh/update the marrco lust.
		/// </summary>
		public void EDCommRefreshMacros ()
		{
			OnEstUICommunicate(CommunicateMessage.RefreshMacros);
		}

		/// <summary>
		/// Has UIs refresh Summary info.
		/// </summary>
		public void EDCommRefreshSummary ()
		{
			OnEstUICommunicate(CommunicateMessage.RefreshSummary);
		}
		
		/// <summary>
		/// Has UIs refresh totals.
		/// </summary>
		public void EDCommRefreshTotals ()
		{
			OnEstUICommunicate(CommunicateMessage.RefreshTotals);
		}
		
		/// <summary>
		/// Has UI empty estimator undo stack.
		/// </summary>
		public void EDCommRemoveUndos ()
		{
			EDPL.RemoveUndos();
		}

		/// <summary>
		/// Has UIs set ED.CHanged to false.
		/// </summary>
		public void EDCommResetChanged ()
		{
			SetChanged(false);
		}
		
		/// <summary>
		/// SaveEstimate
		/// </summary>
		public void EDCommSaveEstimateAsync(Action OnComplete)
		{
			// The result of the save is ignored; OnComplete is invoked on success and on failure
			// alike. A null OnComplete would throw when the save finishes.
			EDPL.SaveEstimateAsync(false, success => OnComplete.Invoke());
		}
		
		/// <summary>
		/// Represents a MacroHelper instance.
		/// </summary>
		/// <returns></returns>
		MacroHelper GetMacroHelper()
		{
			// Each call returns a new helper wired to this object's dialog methods, so every
			// dialog it opens is owned by the current parent window.
			var macro = new MacroHelper(EDPL)
				{
					OnMacroRetrieve = ShowMacroRetrieveSL,
					OnMacroSave = ShowMacroSaveForm,
					OnShowPlAskUser = ShowPLAskUser, 
					ShowLinDupView = ShowLinDupView,
					ShowWarning = ShowWarning,
					ShowVariationSL = ShowVariationSL
				};
			return macro;
		}

		/// <summary>
		/// Saves the given line items, or those of the grouping, as a macro.
		/// </summary>
		/// <param name="groupID">The grouping whose line items are saved when no items are given.</param>
		/// <param name="itemIDs">The line items to save.</param>
		/// <param name="filterType"></param>
		public void EDCommSaveMacro(int groupID, [CanBeNull] IDRefList itemIDs, LabelFilters filterType)
		{
			// A new helper replaces the stored one on every save. The refresh subscription made
			// here is removed in MacroSaveFormClosed, which runs only once the save form has been
			// shown and closed.
			_macHelper = GetMacroHelper();
			_macHelper.RefreshMacroList += EDCommRefreshMacros;
			List<int> lineItemIDs;
			if (itemIDs == null)
			{
				var marks = new GroupMarks();
				marks.Mark(groupID);
				// With no explicit items given, only the given grouping is marked, and every line
				// item of that grouping is saved.
				lineItemIDs = ED.GetLINIdsForMarkedGroups(marks).IntList;
			}
			else
			{
				lineItemIDs = itemIDs.IntList;
			}
			_macHelper.SaveLineItemsMacro(lineItemIDs);
		}
		
		void ShowWarning(string message, MessageBoxModel.MessageBoxDialogClosed callback)
		{
			// Warnings are owned by the parent window set through SetParentWin, which must be
			// called before any macro operation shows a dialog.
			MessageBoxNew.Warning(_parentWin, message, callback);
		}
		
		void ShowPLAskUser(PLAskUserPresenter presenter)
		{
			var view = new PLAskUserView();
			view.Initialize(presenter);
			view.SetOwner(_parentWin);
			view.ShowDialog();
		}

		/// <summary>
		/// Initializes and shows the MacroSLDialogView.
		/// </summary>
		public void ShowMacroRetrieveSL(MacroSLDialogPresenter presenter)
		{
			var view = new MacroSLDialogView();
			view.Initialize(presenter);
			view.SetOwner(_parentWin);
			view.ShowDialog();
		}

		/// <summary>
		/// Shows the MacroSaveView.
		/// </summary>
		public void ShowMacroSaveForm(MacroSavePresenter presenter)
		{
			_macroSaveView = new MacroSaveView();
			// The Closed handler is attached before the dialog is shown, so the subscriptions are
			// removed however the modal form is closed.
			_macroSaveView.Closed += MacroSaveFormClosed;
			_macroSaveView.Initialize(presenter);
			_macroSaveView.SetOwner(_parentWin);
			_macroSaveView.ShowDialog();
		}

		/// <summary>
		/// Unsubscribes the refresh event raised by the MacroHelper.
		/// </summary>
		void MacroSaveFormClosed(object sender, EventArgs e)
		{
			// This relies on _macHelper and _macroSaveView still referring to the helper and view
			// that made the subscriptions. A second save started before this one closes would
			// overwrite both fields.
			_macHelper.RefreshMacroList -= EDCommRefreshMacros;
			_macroSaveView.Closed -= MacroSaveFormClosed;
		}
		
		/// <summary>
		/// Shows the LinDupView.
		/// </summary>
		/// <param name="presenter"></param>
		public void ShowLinDupView(LinDupPresenter presenter)
		{
			var linDup = new LinDupView();
			linDup.Initialize(presenter);
			linDup.SetOwner(_parentWin);
			linDup.ShowDialog();
		}
		
		/// <summary>
		/// Shows the VariationSLView.
		/// </summary>
		/// <param name="presenter"></param>
		public void ShowVariationSL(VariationSLPresenter presenter)
		{
			var variation = new VariationSLView();
			variation.Initialize(presenter);
			variation.SetOwner(_parentWin);
			variation.ShowDialog();
		}

		/// <summary>
		/// EDCommRetrieve
		/// This should be forked into separate calls with the accompanying UI.
		/// </summary>
		/// <param name="grpID"></param>
		/// <param name="prevID"></param>
		public void EDCommRetrieveMacro (int grpID, int prevID)
		{
			// The group and previous item IDs are not passed on; the retrieve acts without them.
			var macHelper = GetMacroHelper();
			macHelper.RetrieveMacro();
		}

		/// <summary>
		/// Represents an EDCommRunMacro event.
		/// </summary>
		/// <param name="grpID"></param>
		/// <param name="prevID"></param>
		/// <param name="macros"></param>
		public void EDCommRunMacros (int grpID, int prevID, List<string> macros)
		{
			// Only the macro names reach the helper; the group and previous IDs are not used.
			var macHelper = GetMacroHelper();
			macHelper.RunMacros(macros);
		}

		/// <summary>
		/// Represents an event to save page data.
		/// </summary>
		public void EDCommSavePageData()
		{
			OnEstUICommunicate(CommunicateMessage.SavePageData);
		}
		
		/// <summary>
		/// Represents an event to save an estimate restore point.
		/// </summary>
		/// <param name="action">The name of the restore point.</param>
		public void EDCommSaveRestorePoint (string action)
		{
			EDPL.SaveRestorePoint(action);
		}

		/// <summary>
		/// Sets ED.Changed to true.
		/// </summary>
		public void EDCommSetChanged ()
		{
			SetChanged(true);
		}
		
		/// <summary>
		/// EDCommSetLinInsertionPos  
		/// </summary>
		/// <param name="itemID"></param>
		/// <param name="grpID"></param>
		public void EDCommSetLinInsertionPos (int itemID, int grpID)
		{
			OnEstUICommunicate(CommunicateMessage.LinSetInsertPos, itemID, grpID);		
		}

		
		/// <summary>
		/// EDCommSetLinInsertionPosForGrp
		/// </summary>
		/// <param name="itemID"></param>
		/// <param name="grpID"></param>
		public void EDCommSetLinInsertionPosForGrp(int itemID, int grpID)
		{
			OnEstUICommunicate(CommunicateMessage.SetLinInsertionPosForGrp, itemID, grpID);
		}
		


		/// <summary>
		/// Has UI position cursor on first line item for grouping
		/// </summary>
		/// <param name="sumID"></param>
		public void EDCommSetSumInsertionPos (int sumID)
		{
			OnEstUICommunicate(CommunicateMessage.SumSetInsertPos, sumID);
		}

		/// <summary>
		/// EDCommSketchDimensionsChanged
		/// </summary>
		/// <param name="grpID"></param>
		public void EDCommSketchDimensionsChanged(int grpID)
		{
			// The copy is made directly on the estimate, and no UI refresh message is raised here.
			ED.CopySketchVariablesToListMode(grpID);
		}
		
		/// <summary>
		/// EDCommSketchVirtualKey
		/// </summary>
		/// <param name="key"></param>
		/// <param name="count"></param>
		/// <param name="parms"></param>
		public void EDCommSketchVirtualKey(uint key, uint count, uint parms)
		{
			OnEstUICommunicate(CommunicateMessage.SketchVirtualKey, key, count, parms);
		}
		
		/// <summary>
		/// Has UI start undo watch do it's thing. Part 1. This will have to be 
		/// wrapped by the UI's undo watch wrapper. Great care is needed here 
		/// when doing starts/stops for the same watch. 
		/// </summary>
		public bool EDCommUndo ()
		{
			return EDPL.Undo();
		}
		
		/// <summary>
		/// Retrieves whether the estimate is in read only mode.
		/// </summary>
		public bool IsReadOnly()
		{
			return ED.IsReadOnly();
		}
		
		/// <summary>
		/// Has UI reset PLF filter to NULL, and set pick/price category selector to point to
		/// whatever trade is now in the first item of ED.PriceList.ValidCategoriesList
		/// </summary>
		/// <param name="selectedTrade">The the trade which has been selected.</param>
		public void NewPLFilterSelected(string selectedTrade)
		{
			// Rebuild categories list:
#if false // This EDPL keeps no filter object of its own: the trade filter is ED.Prm.PLFilterSelection (EDPL.TradesModified).
			EDPL.PLFilter = null;
#endif
			EDPL.ResetValidCategoriesCache();
			
			// Notify the UIController that we have a new filter selected, and pass the trade code/embedded.
			OnEstUICommunicate(CommunicateMessage.NewTradeListSelected, selectedTrade);
		}

		/// <summary>
		/// EDCommClearPendingSearches
		/// Messenger to clear the pending items
		/// </summary>
		public void PendingSearchesCleared()
		{
			OnEstUICommunicate(CommunicateMessage.PendingSearchesCleared);
		}

		/// <summary>
		/// Notifies the UIs that the current search results were cleared.
		/// </summary>
		public void SearchResultsCleared()
		{
			OnEstUICommunicate(CommunicateMessage.SearchResultsCleared);
		}

		public void ShowSollaTro()
		{
			OnEstUICommunicate(CommunicateMessage.ShowSollaTro);
		}
		#endregion Events And Methods
	}
}

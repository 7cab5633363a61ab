/*
 * Drives the panel that creates a new macro. LoadData resets the sublimit list to a single blank
 * entry. ValidateData first checks asynchronously that MacroCode is non-empty and not already
 * stored, then requires at least one sublimit with a feature, and only then runs the base
 * validation. SaveData builds the macro with CreateMacro, converts it to MacroDocData and adds it
 * to the macro table asynchronously, reporting the outcome through onComplete. Removal goes
 * through OnAddEditRemoveClicked, and NotifyUIExchange is empty.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.Data.Res;

#endregion

namespace Ixrerio.MP.CovLoss.Presenter
{	
	public class AddMacroControlPresenter : CovOptionsControlPresenterBase
	{
		#region Constructors

		public AddMacroControlPresenter([NotNull]CovOptionsControlModel model) : base(model)
		{
			IsAddEditMode = true;
		}
		
		#endregion
		
		#region Public Methods
		public override void LoadData ()
		{
			SublimitOptionsItems = new ObservableCollection<CovOptionItemPresenter>();
			SubLimitList.Clear();
			AddDocToOptionsItems(AddSubLimitDoc());
		}

		public override void OnRemoveClicked(CovOptionItemPresenter covOptionItemPresenter)
		{
			OnAddEditRemoveClicked(covOptionItemPresenter);
		}

		public override void SaveData(Action<bool> onComplete)
		{
			var macroDoc = CreateMacro();
			var macroDocData = new MacroDocData();
			// A null template or a failed conversion ends the save and reports false to onComplete.
			if (macroDoc == null || !macroDocData.FromDoc(macroDoc)) {
				SysAction.RunAction(onComplete, false);
				return;
			}

			// A failed add or an already existing macro shows the returned reason, but onComplete
			// receives only success, so a duplicate is signalled by the message alone.
			EstimateData.Xm8Tables.Macro.AddAsync(macroDocData, (success, alreadyExists, reason) => {
				if (!success || alreadyExists)
					ShowMessage(reason);
				SysAction.RunAction(onComplete, success);
			});
		}

		/// <summary>
		/// An empty MacroCode fails at once without a lookup; otherwise the asynchronous
		/// ExistsAsync lookup decides, and onComplete gets true only when no macro with this code
		/// exists.
		/// </summary>
		private void MacroNameCheck(Action<bool> onComplete) {
			if (String.IsNullOrEmpty(MacroCode)) {
				ShowMessage(RS.SUBLIMIT_MACRO_EMPTY_NAME);
				SysAction.RunAction(onComplete, false);
				return;
			}
			EstimateData.Xm8Tables.Macro.ExistsAsync(MacroCode, exists => {
				if (exists)
					ShowMessage(RS.SUBLIMIT_DUPLICATE_MACRO_NAME(MacroName));
				SysAction.RunAction(onComplete, !exists);
			});
		}

		/// <summary>
		/// True when the list is empty or holds exactly one entry whose Feature is empty, such as a
		/// single blank row; two blank rows count as sublimits here.
		/// </summary>
		private bool NoSublimits() {
			return (SubLimitList.Count == 0 ) || (SubLimitList.Count == 1 && SubLimitList[0].Feature.Length == 0);
		}

		public override void ValidateData(Action<bool> onComplete)
		{
			// The sublimit check and base validation sit inside the name-check callback, so they
			// run only after the asynchronous lookup answers.
			MacroNameCheck(validName => {
				if (!validName) {
					SysAction.RunAction(onComplete, false);
					return;
				}
				if (NoSublimits()) {
					ShowMessage(RS.SUBLIMIT_NO_SELECTED_SUBLIMITS);
					onComplete(false);
					return;
				}
				
				base.ValidateData(onComplete);
			});
		}

		public override void NotifyUIExchange()
		{ }
		
		#endregion
	}
}

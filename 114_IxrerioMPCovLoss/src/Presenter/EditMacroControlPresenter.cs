/*
 * Edits an existing macro. LoadData resets the list to one blank sublimit entry, then fetches the
 * stored macro by MacroCode asynchronously and, if its bytes load into a MacroSublimitDoc, fills
 * the list from that document's coverage. Validation requires only a non-empty MacroName before
 * running the base validation.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.CovLoss.Model;

#endregion

namespace Ixrerio.MP.CovLoss.Presenter
{	
	public class EditMacroControlPresenter : CovOptionsControlPresenterBase
	{
		#region Constructors

		public EditMacroControlPresenter([NotNull]CovOptionsControlModel model) : base(model)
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
			EstimateData.Xm8Tables.Macro.GetAsync(
				MacroCode,
				bytes => {
					var macroSLDoc = new MacroSublimitDoc();
					// If the bytes fail to load, the list keeps only the blank entry.
					if (macroSLDoc.Load(bytes, true))
						LoadSublimits(macroSLDoc.Coverage);
				});
		}

		public override void OnRemoveClicked(CovOptionItemPresenter covOptionItemPresenter)
		{
			OnAddEditRemoveClicked(covOptionItemPresenter);
		}

		public override void ValidateData(Action<bool> onComplete)
		{
			if (String.IsNullOrEmpty(MacroName)) {
				ShowMessage(RS.SUBLIMIT_MACRO_EMPTY_NAME);
				SysAction.RunAction(onComplete, false);
				return;
			}
			base.ValidateData(onComplete);
		}

		public override void NotifyUIExchange()
		{ }
		
		#endregion
	}
}

/*
 * Models a dialog that shows one component's cost and the summary items linked to it. Labor
 * dialogs edit the labor markup, minimum dialogs edit nothing, and every other type edits the base
 * cost. The constructor builds two calc boxes and a smart list. Once the view loads,
 * SetupWhenViewLoaded gathers the linked items, fills the list and raises the event for this
 * dialog type. Editing a calc box enables Recalculate when the value differs from the component.
 * Recalculate takes one undo point per session, writes the value back, re-finds the component and
 * refreshes. Restore undoes that work, and Save commits a pending change.
 */
using System;
using System.Collections.Generic;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Rpt.DataParse;

namespace Ixrerio.MP.Proj.Model
{
	public class ComponentDialogModel : IModel
	{
		public enum DialogType {CmpDlg, MinCmpDlg, LaborCmpDlg, HomeownerLaborCmpDlg,
			// Named by 142 (Ixrerio.MP.EWD: the base service charge list's read-only component dialog), which no version of the enum held; added at the end, no number moved.
			Summary};

		/// <summary>
		/// True while an undo point taken by Recalculate is still active. Restore clears it only
		/// when the undo succeeds.
		/// </summary>
		private bool _hasRestorePoint = false;
		private readonly List<SummaryInfo> _summaryList = new List<SummaryInfo>();

		public ComponentDialogModel([NotNull] EDPL edPL, [CanBeNull] GroupMarks groupMarks, [NotNull] ComponentDoc component,
									bool readOnly, DialogType dialogType)
		{
			EdPL = edPL;
			Component = component;
			// A negative price means none was given, so SetFormInfo shows Component.Base instead.
			UnitPrice = -1.0;
			// Must be set before SetupSubModels, because the calc boxes copy ReadOnly when they
			// are created.
			ReadOnly = readOnly;
			GroupMarks = groupMarks;
			ComponentDialogType = dialogType;

			RecalculateCommand = new RelayCommand(Recalculate);

			SetupSubModels();

			// These overrides run after SetupSubModels, since that is where the calc box and list
			// columns are created.
			if (DialogType.HomeownerLaborCmpDlg == dialogType)
				CmpCostsCalcBox.NumDecimalPlaces = 2;
			else if (DialogType.MinCmpDlg == dialogType)
				ComponentSmartListModel.QtyColumn.IsVisible = false;
		}


		public ComponentDialogModel([NotNull] EDPL edPL, [CanBeNull] GroupMarks groupMarks, [NotNull] ComponentDoc component,double unitPrice,
									bool readOnly, DialogType dialogType)
			: this(edPL,groupMarks,component,readOnly, dialogType)
		{
			// Runs after the chained constructor, replacing its -1 default with the caller's
			// price.
			UnitPrice = unitPrice;
		}

		private void SetupSubModels()
		{
			// Holds the base cost, from 0 to 9999999.99 with three decimals. SetFormInfo lowers
			// this to two decimals for "L" and "H" divisions.
			CmpCostsCalcBox = new CalcBoxModel {MaxValue = 9999999.99,MinValue = 0,NumDecimalPlaces = 3
																  ,NumDigits = 27, ReadOnly = ReadOnly};
			CmpCostsCalcBox.ValueChanged += CalcBoxValueChanged;

			// Holds the labor markup. Its minimum of 0 is replaced in SetFormInfo once the base
			// cost and burden are known.
			LaborOverheadCalcBox = new CalcBoxModel {MaxValue = 9999999.99, MinValue = 0,
													 NumDecimalPlaces = 2, NumDigits = 6, ReadOnly = ReadOnly};
			LaborOverheadCalcBox.ValueChanged += CalcBoxValueChanged;

			SetupSmartList();
		}

		private void SetupSmartList()
		{
			ComponentSmartListModel = new ComponentDialogSmartListModel(EdPL.ED, SmartListModel.SmartListIDEnum.XM8CmpDlgID);
			// Sorting, Filtering, UseStyle, AllowOpenEvent: 196's SLFlags has none of these and nothing reads them.
			ComponentSmartListModel.Flags |= SmartListModel.SLFlags.SL_NONE;
		}

		internal event Action	SetLaborCmpDlgInfo,
								SetMinCmpDlgInfo,
								SetCmpDlgInfo;

		public bool DialogAccepted { get; internal set; }

		internal EDPL EdPL { get; set; }

		internal ComponentDoc Component { get; private set; }

		internal GroupMarks GroupMarks { get; private set; }

		internal bool ReadOnly { get; private set; }

		internal double UnitPrice { get; private set; }

		internal DialogType ComponentDialogType { get; private set; }

		#region CalcBoxes
		internal CalcBoxModel CmpCostsCalcBox { get; private set; }
		internal CalcBoxModel LaborOverheadCalcBox { get; private set; }
		#endregion

		#region Commands
		internal RelayCommand RecalculateCommand { get; private set; }
		#endregion

		#region Smart Lists
		internal ComponentDialogSmartListModel ComponentSmartListModel { get; private set; }
		#endregion

		public class SummaryInfo
		{
			public int SumID { get; private set; }
			public string CatCode { get; private set; }
			public string SelCode { get; private set; }
			/// <summary>
			/// Settable so AdjustItemQtyToMatchComponentQty can write back the adjusted quantities.
			/// </summary>
			public double ExtendedQty { get; set; }
			public SummaryInfo(int sumID, string catCode, string selCode)
			{
				SumID = sumID;
				CatCode = catCode;
				SelCode = selCode;
			}
		}

		#region Methods
		internal void Restore()
		{
			// The flag stays set if the undo fails, so a later Restore tries again.
			if (_hasRestorePoint)
				_hasRestorePoint = !EdPL.ED.UIExchange.EDCommUndo();
		}

		internal void Save()
		{
            // Save the component changes if we are not ReadOnly and components have changed
			if (!ReadOnly && NeedsSave())
			{
                SaveData();
				EdPL.ModifyComponent(Component.ID, Component, GroupMarks);
			}
		}
        
        internal double GetLaborBurden()
        {
            return EstData.GetLaborBurden(Component);   
        }
		#endregion

		#region Private Methods

		private void Recalculate()
		{
			// Input stays off for the whole recalculation and is switched back on at the end,
			// whether or not the refresh ran.
			ChangeAllowUserInput(false);

			// The command stays disabled until a calc box changes again and NeedsSave is true.
			RecalculateCommand.IsEnabled = false;
			// Only the first recalculation in a session takes an undo point, so Restore goes back
			// to the state before any of them.
			if (!_hasRestorePoint) 
                _hasRestorePoint = EdPL.ED.SetCmpChangeRestorePoint(Component.Div);

			// The edited value must be in Component before ModifyComponent receives it.
			SaveData();
            
			string targetDiv = Component.Div;
			// After a successful modify, the division is read again from Component; an empty one
			// keeps the earlier value.
			if (EdPL.ModifyComponent(Component.ID, Component, GroupMarks) && !string.IsNullOrEmpty(Component.Div))
				targetDiv = Component.Div;

			// The list and form refresh only when the component, or its replacement in targetDiv,
			// can be found.
			if (!string.IsNullOrEmpty(targetDiv) && UpdateCmp(targetDiv))
			{
				GenerateSummaryItemList();
				FillSmartlist();
				SetFormInfo();
			}
			ChangeAllowUserInput(true);
		}

		

		internal event Action<bool> AllowUserInput;

		private void ChangeAllowUserInput(bool allowed)
		{
			var handler = AllowUserInput;
			if (handler != null)
				handler(allowed);
		}

		private void CalcBoxValueChanged(object sender, EventArgs e)
		{
			// Example: base 10.00 with the box at 12.50 enables Recalculate; setting the box back
			// to 10.00 disables it.
			RecalculateCommand.IsEnabled = !ReadOnly && NeedsSave();
		}

		private bool NeedsSave()
		{
			switch (ComponentDialogType)
			{
				case DialogType.LaborCmpDlg:
					// CompareDoubles returning 0 is taken as equal, so any other result means a
					// change is pending.
					return !(SysMath.CompareDoubles(Component.LabMarkup, LaborOverheadCalcBox.DoubleVal) == 0);
				case DialogType.MinCmpDlg:
					// Minimum dialogs have no editable value, so they never need a save.
					return false;
				default:
					return !(SysMath.CompareDoubles(Component.Base, CmpCostsCalcBox.DoubleVal) == 0);
			}
		}

		private void SaveData()
		{
			switch (ComponentDialogType)
			{
				case DialogType.LaborCmpDlg:
					Component.LabMarkup = LaborOverheadCalcBox.DoubleVal;
					break;
				case DialogType.MinCmpDlg:
					break;
				default:
					Component.Base = CmpCostsCalcBox.DoubleVal;
					break;
			}
		}

		private bool UpdateCmp(string div)
		{
			ComponentDoc cmp;
            // If the ID still exists, Component is kept as it is.
            if (EdPL.ED.Components.Get(Component.ID, out cmp))
            {
                return true;
            }
            else
            {
                int targetID;
                // Otherwise the component is searched for in div, and Component is replaced by the
                // match so later reads use the current record.
                if (!EdPL.ED.Components.Find(div, Component, out targetID, true))
                    return false;
                if (EdPL.ED.Components.Get(targetID, out cmp))
                {
                    Component = cmp;                    
                    return true;
                }
                else
                    return false;
            }
		}

		internal bool SetupWhenViewLoaded()
		{
			GenerateSummaryItemList();
			// With no qualifying items, the list and form are left unfilled and the caller
			// receives false.
			if (_summaryList.Count == 0)
				return false;

			FillSmartlist();
			SetFormInfo();
			return true;
		}

		private void GenerateSummaryItemList()
		{
			var ed = EdPL.ED;

			int cmpID = Component.ID;
			_summaryList.Clear();

            var quickLookup = ed.QuickLookup;
            var numLinks = quickLookup.GetCmpNumSumLinks(cmpID);
            for (int i = 0; i < numLinks; i++)
            {
                int sumID = quickLookup.GetCmpNthSumLink(cmpID, i);
                SumItemDoc sumItemDoc;
                // An item is kept only if it loads, has an empty PriceNote and passes the group
                // filter.
                if (ed.Get(sumID, out sumItemDoc) && string.IsNullOrEmpty(sumItemDoc.PriceNote) && quickLookup.GetQLSum(sumID).IsIncludedInGroupingFilter(GroupMarks))
                {
                    // Minimum dialogs also drop items marked BSCDontApply; other dialog types keep
                    // them.
                    if(DialogType.MinCmpDlg != ComponentDialogType || !sumItemDoc.BSCDontApply)
                    {
                        var info = new SummaryInfo(sumID, sumItemDoc.Cat, sumItemDoc.Sel) {
                            ExtendedQty = ed.GetTotalComponentQtyAsUsedInProjAccum(sumID, cmpID, null, GroupMarks, null)};
                        _summaryList.Add(info);
                    }
                }
			}

			// Align the subitem quantities to equal the component quantity
			// CRPM#3934: If components with same line numbers don't have same labor base, and a quantity differs between them, can add up to wrong component quantity
			AdjustItemQtyToMatchComponentQty(cmpID);
		}

		// CRPM#3934: If components with same line numbers don't have same labor base, and a quantity differs between them, can add up to wrong component quantity
		private void AdjustItemQtyToMatchComponentQty(int cmpID)
		{
			int count = _summaryList.Count;
			// The helper works on a plain array, so the quantities are copied out and written back
			// by index in the same order. An empty list gives an empty array.
			double[] quantities = new double[_summaryList.Count];
			for (int i = 0; i < count; i++)
				quantities[i] = _summaryList[i].ExtendedQty;
			var cmpTotalQty = this.GetExtendedQty(cmpID);
            // The component's own quantity under GroupMarks is the target total, and 2 is passed
            // as the precision.
            SysMath.AdjustTotalDecisively(quantities, cmpTotalQty, 2);
			
			for (int i = 0; i < count; i++)
				_summaryList[i].ExtendedQty = quantities[i];
		}

		private double GetExtendedQty(int cmpID)
		{
			return EdPL.ED.QuickLookup.QLCmps.GetQty(cmpID, null, GroupMarks);
		}

		private void SetFormInfo()
		{
			switch (ComponentDialogType)
			{
				case DialogType.LaborCmpDlg:
					{
                        var baseCost = Component.Base;
                        var mkup = Component.LabMarkup;

                        var burden = GetLaborBurden();
                        // Example: base 10 and burden 2 give a minimum markup of -12, so the
                        // markup cannot take more than base plus burden below zero.
                        LaborOverheadCalcBox.MinValue = -(baseCost + burden);
                        LaborOverheadCalcBox.DoubleVal = mkup;
                        RunEvent(SetLaborCmpDlgInfo);
					}
					break;
				case DialogType.MinCmpDlg:
					RunEvent(SetMinCmpDlgInfo);
					break;
				default:
					// A unit price of 0 counts as given, because only negative values fall back to
					// Component.Base.
					CmpCostsCalcBox.DoubleVal = UnitPrice >= 0 ? UnitPrice : Component.Base;
					if ("L" == Component.Div || "H" == Component.Div)
						CmpCostsCalcBox.NumDecimalPlaces = 2;
					RunEvent(SetCmpDlgInfo);
					break;
			}
		}

		private static void RunEvent(Action evAction)
		{
			// An event with no subscribers is null, so it is skipped.
			if (evAction != null)
			{
				evAction();
			}
		}


		#region Smart Lists
		private void FillSmartlist()
		{
			// The same list instance is handed over, so clearing _summaryList later also empties
			// what the smart list holds until Reload rebuilds its rows.
			ComponentSmartListModel.SummaryList = _summaryList;
			ComponentSmartListModel.Reload();
		}
		#endregion
		
		#endregion
	}
}

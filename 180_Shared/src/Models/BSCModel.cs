/*
 * Builds one BSCItem per contractor labour component of the estimate and lets callers change hours
 * or the BSC choice by component ID. Changes pass through each item into its component document,
 * so the model keeps no separate copy. If the constructor is told not to load, the list stays
 * empty until RefreshModel runs. Static helpers map choices to and from the resource strings shown
 * in the UI.
 */
using System;
using System.Collections.Generic;
using Shared.Res;
using Ixrerio.Busi.EstimateData;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
// The choice is BSCItem.ValueState's (Jalterel.Core.Project's).
using BSCComponentChoice = Jalterel.Core.Project.BSCComponentChoice;

namespace Shared.Models
{
	public class BSCModel
	{
		private readonly List<BSCItem> _bscItems = new List<BSCItem>();
		private readonly EstData _estData;

		public static readonly string[] VALUE_STATE_OPTION_STRINGS =
		{
		   RS.YES,
		   RS.BSC_DO_NOT_APPLY,
		   RS.BSC_FACTOR_UNIT_COSTS
		};

		public BSCModel(EstData estData, bool loadData = true)
		{
		        this._estData = estData;

		        if (loadData) {
			        this.RefreshModel();
		        }
		}

		public List<BSCItem> BSCItems
		{
			get
			{
				return this._bscItems;
			}
		}

		/// <summary>
		/// An ID with no matching item is ignored without any error.
		/// </summary>
		public void UpdateHours(int bscId, double newHourValue)
		{
			BSCItem item = GetBscItem(bscId);
			if(item == null)
			{
				return;
			}
			
			item.Hours = newHourValue;
		}

		public void SetValueState(int bscId, BSCComponentChoice valueState)
		{
			BSCItem item = GetBscItem(bscId);
			if(item == null)
			{
				return;
			}

			item.ValueState = valueState;
		}

		public void RefreshModel()
		{
			// The list is cleared before the null check, so a model without estimate data ends up
			// empty rather than stale.
			this._bscItems.Clear();
			if(this._estData == null)
			{
				return;
			}

			ContractorLabComponentsDoc labDoc = this._estData.EstimateDoc.EmbeddedPL.Components.ContractorLabComponents;
			if(labDoc.Count == 0)
			{
				return;
			}

			BSCItem bscItem = null;
			foreach (IContractorLabComponentDoc componentDoc in labDoc.Items)
			{
				bscItem = new BSCItem(componentDoc);
				_bscItems.Add(bscItem);
			}
		}

		/// <summary>
		/// Linear search that returns the first item with that ID, so with duplicate IDs only the
		/// first is ever changed.
		/// </summary>
		private BSCItem GetBscItem(int id)
		{
			for(int i = 0; i < _bscItems.Count; i++)
			{
				if(_bscItems[i].ID.Equals(id))
				{
					return _bscItems[i];
				}
			}

			return null;
		}

		public static String BSCComponentChoiceToString(BSCComponentChoice choice)
		{
			switch (choice)
			{
				case BSCComponentChoice.Yes:
					return RS.YES;
				case BSCComponentChoice.BSCDoNotApply:
					return RS.BSC_DO_NOT_APPLY;
				case BSCComponentChoice.BSCFactorUnitCosts:
					return RS.BSC_FACTOR_UNIT_COSTS;
				// Any unlisted value shows as the Yes text.
				default:
					return RS.YES;
			}
		}

		public static BSCComponentChoice StringToBSCComponentChoice(String choiceText)
		{
			// Matching is case-sensitive under the current culture. Unmatched text falls back to
			// Yes, and null text throws.
			if (choiceText.Equals(RS.YES, StringComparison.CurrentCulture))
				return BSCComponentChoice.Yes;
			if (choiceText.Equals(RS.BSC_DO_NOT_APPLY, StringComparison.CurrentCulture))
				return BSCComponentChoice.BSCDoNotApply;
			if (choiceText.Equals(RS.BSC_FACTOR_UNIT_COSTS, StringComparison.CurrentCulture))
				return BSCComponentChoice.BSCFactorUnitCosts;
			return BSCComponentChoice.Yes;
		}
	}
}

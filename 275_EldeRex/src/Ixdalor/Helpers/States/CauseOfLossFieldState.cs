/*
 * Cause-of-loss field holding CauseOfLossData, with spinner options, selection state and
 * deselected text, plus a view id and title of its own for the "other" input.
 */
using System.Collections.Generic;
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
	public class CauseOfLossFieldState : BaseFieldState<CauseOfLossData>
	{
		public CauseOfLossFieldState(string id, RequiredField requiredField = RequiredField.Required)
			: base(id, StateType.CauseOfLoss, requiredField)
		{
		}

		public List<string> Options { get; set; }
		public SpinnerSelectionState SelectionState { get; set; }
		public string DeselectedText { get; set; }
		public int OtherViewId { get; set; }
		public string OtherTitle { get; set; }
	}
}

/*
 * Two comparers sort form selection items by display text using the current culture and break ties
 * by id with an invariant comparison, so items with equal titles still get a fixed order. A null
 * item compares as null text, which string.Compare places before any non-null string.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project.Forms.Old;
using Ixrerio.Busi.EstimateData;

namespace Shared.Forms.Interface
{
	internal class AvailableFormSelectionItemComparer : IComparer<IAvailableFormSelectionItem>
	{
		public int Compare(IAvailableFormSelectionItem a, IAvailableFormSelectionItem b)
		{
			var titleRes = string.Compare(a?.Name, b?.Name, StringComparison.CurrentCulture);
			var idRes = string.Compare(a?.TemplateId, b?.TemplateId, StringComparison.InvariantCulture);

			return titleRes == 0 ? idRes : titleRes;
		}
	}

	internal class AddedFormSelectionItemComparer : IComparer<IAddedFormSelectionItem>
	{
		public int Compare(IAddedFormSelectionItem a, IAddedFormSelectionItem b)
		{
			var titleRes = string.Compare(a?.Title, b?.Title, StringComparison.CurrentCulture);
			var idRes = string.Compare(a?.Id, b?.Id, StringComparison.InvariantCulture);

			return titleRes == 0 ? idRes : titleRes;
		}
	}
}

/*
 * Delegate signature: a description, a CoverageDataRow, and doubles for reported cost, unit cost,
 * quantity and age.
 */
using Ixrerio.Data;

namespace Ixrerio.MP.EWD.ViewModel.XactContents.Search
{
	public delegate void UpdateSelectedItemHandler(string description, CoverageDataRow coverage, double reportedCost, double unitCost, double quantity, double age);
}

/*
 * Carries settings for a selection list as public fields with no behaviour of its own: category
 * code, default position, several flags, a price list, a transfer document, group id, division and
 * label filters.
 */
using Core.Data;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.MP.Proj.Model
{
	public class SelectorSLParams
	{
		public string					_catCode;
		public string					_defPos;
		public bool						_fromReadOnlyEst;
		public bool						_allowModifications;
		public bool						_allowMultipleItemSelection;
		public bool                     _hasNoneItem;
		public PriceList				_pl;
		public TransferContainerDoc		_tr;
		public int						_grpID;
		public bool						_fromComponent;
		public string					_div;
		public LabelFilters				_filter;
	}
}

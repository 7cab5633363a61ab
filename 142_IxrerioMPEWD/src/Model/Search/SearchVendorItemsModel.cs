/*
 * Holds the vendor items section visibility flag and reports whether contents searching is enabled
 * by querying the supplied state on every read.
 */
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model.Search
{
	public class SearchVendorItemsModel : IModel
	{
		readonly IXm8State _state;

		public SearchVendorItemsModel([NotNull] IXm8State state)
		{
			_state = state;
		}

		public bool IsVendorItemsSectionVisible { get; set; }

		public bool IsContentsEnabled
		{
			get
			{
				return _state.IsAvailable(AvailableEnum.XACTCONTENTS);
			}
		}
	}
}

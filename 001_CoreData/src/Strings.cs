/*
 * Exposes the resource string shown for the none item.
 */
using Core.Data.Res;

namespace Core.Data
{
	public static class Strings
	{
		public static string NoneString => RS.SMARTFIELD_NONE_ITEM;

	}
}

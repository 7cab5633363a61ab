/*
 * Holds a code paired with its description for one selectable entry.
 */
using Core.Sys.NoRes;

namespace Core.Interface.ITables
{
	public class GlobalDataSelectionItem
	{
		#region Public properties

		[NotNull]
		public string Code { get; set; }

		[NotNull]
		public string Desc { get; set; }

		#endregion
	}
}

/*
 * Outcome of adding a macro: whether it was added, whether it already existed, and a reason
 * string.
 */
namespace Ixrerio.Interface.ITables
{
	public class MacroAddResult
	{
		public bool MacroAdded { get; set; }

		public bool AlreadyExists { get; set; }

		public string Reason { get; set; }
	};
}

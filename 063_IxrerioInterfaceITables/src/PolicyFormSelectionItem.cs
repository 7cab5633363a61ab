/*
 * Policy form row with a code, an edition and a description.
 */
namespace Ixrerio.Interface.ITables
{
	public class PolicyFormSelectionItem
	{
		public string Code{set;get;}

		public string Edition {set;get;}

		public string Description {set;get;}
	};
}

/*
 * Network address group row with four strings: name, description, user and public.
 */
namespace Ixrerio.Interface.ITables
{
	public class NetAddressGroupSelectionItem
	{
		public string Name{set;get;}

		public string Description {set;get;}

		public string User {set;get;}

		public string Public {set;get;}
	};
}

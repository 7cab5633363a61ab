/*
 * Message template row holding a name and a description.
 */
namespace Ixrerio.Interface.ITables
{
	public class MessageTemplateSelectionItem
	{
		public string Name{set;get;}

		public string Description {set;get;}
	};
}

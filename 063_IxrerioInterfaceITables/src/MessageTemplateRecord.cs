/*
 * Message template that adds a body text, initially empty, to the template's name and description.
 */
namespace Ixrerio.Interface.ITables
{
	public class MessageTemplateRecord : MessageTemplateSelectionItem
	{
		private string _text = string.Empty;

		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}
	};
}

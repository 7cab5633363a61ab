/*
 * Carries a form action response and the id of its project as a TinyMessenger message; both values
 * are set once, by the constructor.
 */
using VALDANOR.Forms.FormActionConsumer;

namespace Ixrerio.Data.Forms
{
	public class FormActionResponseMessage : TinyMessenger.TinyMessageBase
	{
		public FormActionResponse Response { get; private set; }
		public string ProjectId { get; private set; }

		public FormActionResponseMessage( object sender, FormActionResponse response, string projectId ) : base( sender )
		{
			Response = response;
			ProjectId = projectId;
		}
	}
}

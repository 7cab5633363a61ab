/*
 * An empty model with no members beyond its constructor.
 */
using Core.Sys;

namespace Ixrerio.MP.Global.Model
{
	public class PasswordDialogModelStub : IModel
	{
		#region * PasswordDialogModelStub *
		
		public PasswordDialogModelStub()
		{
		}
		
		#endregion
	}
}

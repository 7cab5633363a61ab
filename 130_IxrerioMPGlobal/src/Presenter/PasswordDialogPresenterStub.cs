/*
 * Dialog presenter that adds no behaviour of its own beyond its base class.
 */
using Core.Sys;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Global.Presenter
{
	public class PasswordDialogPresenterStub : PresenterDialog<PasswordDialogModelStub>
	{
		public PasswordDialogPresenterStub(PasswordDialogModelStub model) : base(model)
		{
		}

		public override void Initialized()
		{
		}
	}
}

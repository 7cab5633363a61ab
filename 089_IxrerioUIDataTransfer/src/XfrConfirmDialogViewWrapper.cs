/*
 * Closes the generic WindowBase over the confirmation dialog's presenter and model and adds
 * nothing else.
 */
using Core.UI;
using Ixrerio.MP.DataTransfer.Model;
using Ixrerio.MP.DataTransfer.Presenter;

namespace Ixrerio.UI.DataTransfer
{
	public class XfrConfirmDialogViewWrapper : WindowBase<XfrConfirmDialogPresenter, XfrConfirmDialogModel>
	{
		public XfrConfirmDialogViewWrapper()
		{
		}
	}
}

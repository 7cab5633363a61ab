using Ixrerio.Data.ProjDoc;

using Core.UI;
using Core.MP.Presenter;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.ClaimManager.Model;

namespace Ixrerio.UI.ClaimManager
{
	// wrapper class to create Generic base class for
	// AddCommentsDialog
	public class AddCommentsDialogWrapper : WindowBase<AddCommentsPresenter, AddCommentsModel>
	{
	}
}

using Core.UI;

using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.UI.EWD
{
	/// <summary>Defines the <see cref="EditCovLimitWrapper"/> class.</summary>
	public class EditCovLimitWrapper : WindowBase<EditCovLimitPresenter, EditCovLimitModel>
	{
	}
}

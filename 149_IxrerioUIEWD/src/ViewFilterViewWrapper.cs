/*
 * An empty subclass that closes WindowBaseVM over ViewModelBaseEventArgs and ViewFiltersViewModel.
 */
using Core.UI;
using Core.Sys.MVVM;
using Ixrerio.MP.EWD.ViewModel;

namespace Ixrerio.UI.EWD
{
	public class ViewFilterViewWrapper : WindowBaseVM<ViewModelBaseEventArgs, ViewFiltersViewModel>
	{
	}
}

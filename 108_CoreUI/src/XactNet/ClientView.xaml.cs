/*
 * Gives ClientPresenter and ClientModel a named, non-generic WindowBase subclass.
 */
using Core.MP.XactNet.Model;
using Core.MP.XactNet.Presenter;

namespace Core.UI.XactNet
{
	public class ClientViewWrapper : WindowBase<ClientPresenter, ClientModel> {}
}

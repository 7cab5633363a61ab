using System.CodeDom.Compiler;

using Core.MP.XactNet.Model;
using Core.MP.XactNet.Presenter;

namespace Core.UI.XactNet
{
	public class IPAddressViewWrapper : WindowBase<IPAddressPresenter, IPAddressModel> { }

	[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	public partial class IPAddressView : IPAddressViewWrapper
	{
		public IPAddressView()
		{
			InitializeComponent();
		}
	}
}

using System.CodeDom.Compiler;
using Core.MP.XactNet.Model;
using Core.MP.XactNet.Presenter;

namespace Core.UI.XactNet
{
	public class ErrorLogFormWindowWrapper : WindowBase<ErrorLogFormPresenter, ErrorLogFormModel> { }

	[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	public partial class ErrorLogFormView : ErrorLogFormWindowWrapper
	{
		public ErrorLogFormView()
		{
			InitializeComponent();
			SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
		}
	}
}

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Documents.FormatProviders.Html;
using Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration;

namespace Ixrerio.UI.EWD.XactContents.Collaboration
{
	/// <summary>
	/// Interaction logic for CollaborationPreviewView.xaml
	/// </summary>
	public partial class CollaborationPreviewView : CollaborationPreviewViewWrapper
	{
		public CollaborationPreviewView()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Turns the view model's HTML into the read-only rich text box document. This runs once,
		/// when the view is initialized.
		/// </summary>
		protected override void OnInitialize([Core.Sys.NotNull] CollaborationPreviewViewModel viewModel)
		{
#if false // The RadRichTextBox stand-in is a plain WPF RichTextBox: it shows no RadDocument (nothing built opens this preview; CollaborationView is out).
			string html = viewModel.PreviewHtml;
			HtmlFormatProvider htmlProvider = new HtmlFormatProvider();
			var htmlDoc = htmlProvider.Import(html);

			_richTextBox.Document = htmlDoc;
#endif

			// Guarantee that SizeToContent is initially Manual
			this.SizeToContent = SizeToContent.Manual;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Close window when return is pressed. This is the same behavior we have with other message boxes.
			if (e.Key == System.Windows.Input.Key.Return)
			{
				// Marking Return as handled before closing stops it reaching other handlers, so
				// one key press only closes the window.
				e.Handled = true;
				this.Close();
			}
			base.OnKeyDown(e);
		}

		private void _okBtn_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
	}
}

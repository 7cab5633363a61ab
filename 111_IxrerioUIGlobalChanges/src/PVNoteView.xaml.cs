/*
 * Shows one note of a post-wizard step. The presenter is the data context, and its Note text, read
 * as RTF, becomes the rich text box's document.
 */
namespace Ixrerio.UI.GlobalChanges
{
	using System.Windows;
	using System.Windows.Controls;

	using Core.Sys;
	using Core.UI;
	using Telerik.Windows.Controls;
	using Telerik.Windows.Documents.FormatProviders.Rtf;

	using Ixrerio.MP.GlobalChanges.Model;
	using Ixrerio.MP.GlobalChanges.Presenter;



	public partial class PVNoteView : ControlBase, IViewControl<PVNotePresenter, PVNoteModel>
	{
		public PVNoteView()
			: base() {
			this.InitializeComponent();
		}


		public void Initialize(PVNotePresenter presenter) {
			this.DataContext = presenter;
			var provider = new RtfFormatProvider();
			// Note must hold RTF that RtfFormatProvider can import; the document is built once, at
			// initialization.
			this._noteRichTextBox.Document = provider.Import(presenter.Note);
		}
	}
}

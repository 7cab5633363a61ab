/*
 * Dialog for a roof request note with an embedded contact section, shown without its address, and
 * a phone control wired to the presenter's phone presenter.
 */
using System.Windows;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.UI.Contact;
using System.Windows.Controls;
using Ixrerio.Data.Res;
using Ixrerio.Busi;

namespace Ixrerio.UI.Global
{
	public class RoofRequestNoteDialogWrapper : Core.UI.WindowBase<RoofRequestNotePresenter,RoofRequestNoteModel>
	{}

	public partial class RoofRequestNoteDialog : RoofRequestNoteDialogWrapper
	{
		const int LABEL_WIDTH = 75;

		public RoofRequestNoteDialog()
		{
			InitializeComponent();

			_contact.HideAddress();
			_contact.SetLabelWidth(LABEL_WIDTH);
		}

		public void InitializeCtrl()
		{
			// Without a presenter the phone control is left uninitialized.
			if(_presenter != null)
			{
				_phoneControl.Initialize(_presenter.PhonePresenter);
			}

			// Contact editing is disabled only when a presenter exists and reports MultiProj.
			_contact.IsEnabled = _presenter == null || !_presenter.MultiProj;
		}

		private void LinkLabelView_LinkClicked(object sender, RoutedEventArgs e)
		{
			_presenter.UseAlternate = true;
		}
	}
}

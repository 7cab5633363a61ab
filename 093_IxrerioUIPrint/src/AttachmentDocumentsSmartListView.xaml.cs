/*
 * A minimal smart-list view for attachment documents. It rejects a null presenter, initializes the
 * embedded list from the presenter's list presenter and then calls Initialized. It sets no
 * DataContext and subscribes to no events.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Core.Sys.Windows;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;

namespace Ixrerio.UI.Print
{
	public partial class AttachmentDocumentsSmartListView : ControlBase, IViewControl<AttachmentDocumentsSmartListPresenter, AttachmentDocumentsSmartListModel>
	{
		public AttachmentDocumentsSmartListView()
		{
			InitializeComponent();
		}

		public void Initialize(AttachmentDocumentsSmartListPresenter presenter)
		{
			if (presenter == null)
			{
				throw new ArgumentNullException("presenter");
			}
			_smartList.Initialize(presenter.SmartListPresenter);
			presenter.Initialized();
		}
	}
}

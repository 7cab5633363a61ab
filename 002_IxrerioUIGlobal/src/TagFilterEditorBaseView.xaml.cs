/*
 * Shows one tag filter editor bound to its presenter. The presenter gets ShowContFieldSmartList as
 * a callback, which opens a read-only administrative contact smart list as a modal dialog owned by
 * this view. Picking an entry with OK copies its name into ContactField1Text, and closing the
 * dialog detaches both handlers.
 */
using System.Windows;
using Core.Sys;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
	public partial class TagFilterEditorBaseView : IViewControl<TagFilterEditorBasePresenter, TagFilterEditorBaseModel>
	{

		public TagFilterEditorBaseView()
		{
			InitializeComponent();
		}
	
		public TagFilterEditorBasePresenter Presenter{ get; private set; }

		public void Initialize( TagFilterEditorBasePresenter presenter )
		{
			// Presenter is also the value the pane view compares when it removes an editor.
			DataContext = Presenter = presenter;
			Presenter.ShowContFieldSmartList = ShowContFieldSmartList;
		}

		/// <summary>
		/// Kept in fields so the OK and Closed handlers can reach the current dialog; each call
		/// replaces them.
		/// </summary>
		private Ixrerio.UI.Contact.ContactSmartListView _contactSL;
		private Ixrerio.MP.Contact.Presenter.ContactSmartListPresenter _contactSLPresenter;

		private void ShowContFieldSmartList()
		{
			Ixrerio.MP.Contact.Model.AdministrativeSmartlistModel abcm = new Ixrerio.MP.Contact.Model.AdministrativeSmartlistModel(Core.MP.Model.SmartListModel.SmartListIDEnum.Adhoc_Contact_Filters);
			abcm.Initialize( Ixrerio.Interface.ITables.ContactTypeEnum.Administrative, Presenter.State, Presenter.State.Translator, new[]{""}, Core.MP.Model.SmartListModel.SLFlags.SL_READ_ONLY );

			_contactSLPresenter = new Ixrerio.MP.Contact.Presenter.ContactSmartListPresenter( abcm );
			_contactSLPresenter.SlPresenter.OkButtonClick += ContactSLSelected;
			
			_contactSL = new Ixrerio.UI.Contact.ContactSmartListView();
			_contactSL.Closed += ContactSLClosed;			
			_contactSL.Initialize( _contactSLPresenter );
			_contactSL.SetOwner( this );
			// ShowDialog blocks until the list window closes.
			_contactSL.ShowDialog();
		}

		private void ContactSLSelected(object sender, System.EventArgs e)
		{
			string selectedValue = _contactSLPresenter.SelectedName;
			Presenter.ContactField1Text = selectedValue;
		}

		void ContactSLClosed(object sender, System.EventArgs e)
		{
			// Unhooking here drops the links between the list presenter, the dialog and this view
			// once the list is gone.
			_contactSLPresenter.SlPresenter.OkButtonClick -= ContactSLSelected;
			_contactSL.Closed -= ContactSLClosed;
		}

	}
}

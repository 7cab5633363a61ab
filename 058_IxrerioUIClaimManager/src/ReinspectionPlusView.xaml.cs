/*
 * Hooks the reinspection view into its presenter's contact smart-list events: the open event
 * builds a ContactSmartListView from the supplied presenter, makes this view its owner and shows
 * it with ShowDialog, and the close event closes that same dialog. Handlers are attached in
 * InitializeImpl and detached in DeinitializeImpl, before the presenter is cleaned up.
 */
using System.Windows;
using System.Windows.Markup;
using Core.Sys;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.UI.Contact;

namespace Ixrerio.UI.ClaimManager {
	public class ReinspectionPlusViewWrapper : ClaimManagerView<ReinspectionPlusPresenter, ReinspectionPlusModel, Ixrerio.Data.ProjDoc.GaltavexReportFlag > { }

	/// <summary>
	/// Interaction logic for ReinspectionPlusView.xaml
	/// </summary>
	public partial class ReinspectionPlusView : ReinspectionPlusViewWrapper, IComponentConnector {

		public ReinspectionPlusView()
		{
			this.InitializeComponent();
		}
		
		protected override void InitializeImpl()
		{
			base.InitializeImpl();
			this.Presenter.OpenContactSL += this.OpenContactSL;
			this.Presenter.CloseContactSL += this.CloseContactSL;
		}

		protected override void DeinitializeImpl()
		{
			if( this.Presenter != null )
			{
				this.Presenter.OpenContactSL -= this.OpenContactSL;
				this.Presenter.CloseContactSL -= this.CloseContactSL;
				// Runs only after both handlers are removed, so cleanup cannot trigger the dialog
				// handlers.
				this.Presenter.CleanUpPresenter();
			}
			base.DeinitializeImpl();
		}

		/// <summary>
		/// Set only by OpenContactSL; CloseContactSL closes whichever dialog was opened last.
		/// </summary>
		private ContactSmartListView _contactSLView;

        private void OpenContactSL( [NotNull]ContactSmartListPresenter param )
        {
            this._contactSLView = new ContactSmartListView();
            this._contactSLView.Initialize( param );
            this._contactSLView.SetOwnerControl( this );
            this._contactSLView.ShowDialog();
        }
        
		private void CloseContactSL()
        {
            // Assumes OpenContactSL already ran; until then this field is null.
            this._contactSLView.Close();
        }
	}
}

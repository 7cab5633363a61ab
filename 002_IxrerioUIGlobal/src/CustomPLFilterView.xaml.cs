/*
 * Hosts the PL filter window: the constructor makes the tree items checkable and sizes the window
 * to its width, OnInitialize fills the category/division combo and keeps the presenter's filter
 * name, and the Loaded handler runs once to hand that name back to the presenter and focus the
 * name box.
 */
using System.Windows;
using System.Windows.Controls;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.Busi;
using Ixrerio.Data.Res;
using Telerik.Windows.Controls;

namespace Ixrerio.UI.Global
{
	public class CustomPLFilterViewWrapper : Core.UI.WindowBase<CustomPLFilterPresenter, CustomPLFilterModel>
	{}

	public partial class CustomPLFilterView : CustomPLFilterViewWrapper
	{
		string initialPlFilterName; //temporary until we get the window itself initialized
		public CustomPLFilterView()
		{
			InitializeComponent();
			SizeToContent = System.Windows.SizeToContent.Width;
			_treeView.ItemContainerStyle = (Style)Resources["CheckableTreeViewItemStyle"];
			this.Loaded += ViewLoaded;
		}

		protected override void OnInitialize( CustomPLFilterPresenter presenter)
		{
			// Read before base.OnInitialize so the presenter's name at this point is kept and
			// written back in ViewLoaded.
			initialPlFilterName = presenter.PlFilterName;

			_catDivCombo.Items.Add( new RadComboBoxItem { Name = "_category", Content = RS.EWD2_SEARCHPAD_CAT, IsSelected = true } );
			// Category is always added and preselected; division is offered only when
			// IsXactContentsOnline is false.
			if (presenter.IsXactContentsOnline == false)
				_catDivCombo.Items.Add( new RadComboBoxItem { Name = "_division", Content = RS.EWD2_SEARCHPAD_DIV} );

			base.OnInitialize( presenter );
		}

		private void ViewLoaded( object sender, RoutedEventArgs e )
		{
			// Unhooking first makes this run once even if Loaded fires again.
			this.Loaded -= ViewLoaded;
			_presenter.PlFilterName = initialPlFilterName;

			_filterName.Focus();
		}
	}
}

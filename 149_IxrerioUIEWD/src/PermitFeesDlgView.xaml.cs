using System.Windows;
using Ixrerio.MP.Proj.Presenter;
using Core.UI;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.UI.EWD
{
	/// <summary>
	/// ViewWrapper of PermitFeesDlgView
	/// </summary>
	public class PermitFeesDlgViewWrapper : WindowBase<PermitFeesDlgPresenter, PermitFeesDlgModel>
	{
	}
	
	/// <summary>
	/// Interaction logic for PermitFeesDlgView.xaml
	/// </summary>
	public partial class PermitFeesDlgView
	{
		#region Constructor & Related Methods

		/// <summary> Constructor </summary>
		public PermitFeesDlgView()
		{
			InitializeComponent();
		}

		protected override void OnInitialize( PermitFeesDlgPresenter presenter )
		{
			// The child views read from _presenter, which the code relies on being set from
			// presenter before this override runs.
			if( presenter != null )
			{
				_feesContainerView.Initialize( _presenter.FeesContainerPresenter );
				_maxCmpContainerView.Initialize( _presenter.MaxCmpContainerPresenter );

				// When maximum comparisons are hidden, rows 1 and 2 (splitter and comparisons) get
				// zero height, leaving only the fees list.
				if( !presenter.MaxCmpVisible )
				{
					//there are only 3 rows, so no need to check again, but making sure it's there just in case the row count changes
					if( _grid.RowDefinitions.Count >= 3 )
					{
						//Hide the gridsplits and max comp
						_grid.RowDefinitions[1].Height = _grid.RowDefinitions[2].Height = new GridLength( 0 );
					}
				}
			}

			_grid.SizeChanged += ( s, e ) =>
			{
				//Calculate the new window dimensions
				var buffer = System.Windows.SystemParameters.ResizeFrameVerticalBorderWidth;
				// The window is held to exactly the grid width plus its margins plus one resize
				// border on each side, so it can be resized only vertically.
				MinWidth = _grid.ActualWidth + _grid.Margin.Left + _grid.Margin.Right + ( buffer * 2 );
				MaxWidth = MinWidth;
			};

			// There was a weird bug with no max comps diplaying and the fees list box would scroll and expand on
			// the fee on click. The SizeToContent solve that issue.
			SizeToContent = SizeToContent.WidthAndHeight;
		}

		#endregion Constructor & Related Methods
		#region Event Handlers

		private void _btnOK_Click( object sender, RoutedEventArgs e )
		{
			_presenter.OkClicked();
		}

		private void _btnCancel_Click( object sender, RoutedEventArgs e )
		{
			_presenter.CancelClicked();
		}

		/// <summary>
		/// The window content has been rendered.
		/// </summary>
		protected override void OnContentRendered( System.EventArgs e )
		{	
			// Lock in the minimum height.
			MinHeight = Height;
		}

		#endregion Event Handlers
	}
}

/*
 * Hosts a generic list view whose initialization binds the smart list to the presenter's
 * SlPresenter. GenericListViewWrapper is an empty window typed to that presenter and model.
 */
using System.Windows;
using Ixrerio.MP.ClaimManager.Model;
using static Ixrerio.MP.ClaimManager.Presenter.AssignReferralPresenter;
using Core.UI;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Ixrerio.UI.ClaimManager
{
	/// <summary>
	/// Interaction logic for GenericListView.xaml
	/// </summary>
	public partial class GenericListView
	{
		public GenericListView()
		{
			InitializeComponent();
		}

		protected override void OnInitialize(GenericListPresenter presenter)

		{
			// Binds the list before base.OnInitialize runs.
			_smartList.Initialize(presenter.SlPresenter);

			base.OnInitialize(presenter);
		}

		
	}

	public class GenericListViewWrapper : WindowBase<GenericListPresenter, GenericListModel>
	{
	}
}

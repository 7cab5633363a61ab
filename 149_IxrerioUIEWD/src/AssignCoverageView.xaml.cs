/*
 * Window code-behind for assigning coverage. Selection changes in the coverage list are forwarded
 * to the presenter, and a static factory builds a new presenter from estimate data and transfer
 * items.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// A closed, non-generic type over WindowBase for this presenter and model pair.
    /// </summary>
    public class AssignCoverageWrapper : Core.UI.WindowBase<AssignCoveragePresenter, AssignCoverageModel>{}

    public partial class AssignCoverageView
    {
		public AssignCoverageView() {
			InitializeComponent();
		}

        protected override void OnInitialize(AssignCoveragePresenter presenter)
        {
            DataContext = presenter;
        }

        private void CoverageSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _presenter.CoverageSelectionChanged();
        }

        /// <summary>
        /// The transfer item list is passed unchanged to CreateNew.
        /// </summary>
        public static AssignCoveragePresenter SetupNewPresenter(EstData ed, [NotNull] List<TransferItemDoc> trItems)
        {
            return AssignCoveragePresenter.CreateNew(ed, trItems);
        }
    }
}

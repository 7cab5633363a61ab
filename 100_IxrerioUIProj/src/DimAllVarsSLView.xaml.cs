/*
 * A user control that stores DimAllVarsSLPresenter as both field and DataContext. It subscribes to
 * ShowDimensioningDialog and signals the presenter as initialized. It then hands the nested smart
 * list its own presenter.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Data;
using Core.MP.Model;
using Core.MP.Presenter.UI.Extended;
using Core.UI;
using Core.Sys;
using Core.UI.Extended;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Proj.Model.Dim;
using Ixrerio.MP.Proj.Presenter.Dim;
using Ixrerio.UI.Global;

namespace Ixrerio.UI.Proj
{
    public partial class DimAllVarsSLView : ControlBase, IViewControl<DimAllVarsSLPresenter, DimAllVarsSLModel>
    {
        #region Private Members

        private DimAllVarsSLPresenter _presenter;

        #endregion

        #region Constructor

        public DimAllVarsSLView()
        {
            InitializeComponent();
        }

        #endregion

        #region IViewControl<DimAllVarsSLPresenter,DimAllVarsSLModel> Members

        public void Initialize([NotNull] DimAllVarsSLPresenter presenter)
        {
            // Bindings and the event handlers both use the same presenter instance.
            DataContext = _presenter = presenter;
            _presenter.ShowDimensioningDialog += ShowDimensioningDialog;
            presenter.Initialized();

            // The sub-presenter is read only after presenter.Initialized() has run.
            ConfigureSubViews();
        }

        private void ConfigureSubViews()
        {
            _smartList.Initialize(_presenter.SlPresenter);
        }

        private static void ShowDimensioningDialog(BaseDimensionFormPresenter baseDimensionFormPresenter)
        {
        }

        #endregion
    }
}

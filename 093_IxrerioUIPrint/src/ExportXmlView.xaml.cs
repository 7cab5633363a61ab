/*
 * Connects this export view to its presenter, so that the presenter's OpenCatSL request opens a
 * CatSL dialog through the base class's OpenDialog until CleanUp detaches it.
 */
using Core.UI.Extended;
using System.Windows;
using Ixrerio.MP.Global.Model.Low;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.MP.Print.Presenter;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.Print
{
    public partial class ExportXmlView : ExportXmlViewWrapper
    {
        public ExportXmlView()
        {
            InitializeComponent();
        }//Constructor

        protected override void OnInitialize(ExportXmlPresenter presenter)
        {
            _presenter = presenter;
            _presenter.OpenCatSL += base.OpenDialog<CatSLModel, CatSLView, CatSLPresenter>;
            base.OnInitialize(presenter);
        }//OnInitialize

        public void CleanUp()
        {
            // Assigning null drops every handler on OpenCatSL, not only the one added in
            // OnInitialize.
            this._presenter.OpenCatSL = null;
        }
    }//Class ExportXmlView
}//Namespace Ixrerio.UI.Print

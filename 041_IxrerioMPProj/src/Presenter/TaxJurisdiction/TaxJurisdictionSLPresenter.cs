/*
 * Wraps a tax-jurisdiction smart list. The None link and the window-closed notice are forwarded to
 * the model, and the model can close the window through its CloseJurisdictionWindow event. View
 * looks up the selected jurisdiction by name. After an asynchronous price-list check, it raises
 * ShowSalesTaxView with a new SalesTaxViewModel. CleanUp detaches the three handlers the
 * constructor attaches.
 */
using System.Linq;
using Ixrerio.MP.Proj.Model.TaxJurisdiction;
using Core.MP.Presenter;
using Ixrerio.MP.Proj.ViewModel;
using Core.Sys;
using Core.MP.Model;
using Core.Data;
using Core.Interface.ITables;
using System;

namespace Ixrerio.MP.Proj.Presenter.TaxJurisdiction
{
    public class TaxJurisdictionSLPresenter : PresenterDialog<TaxJurisdictionSLModel>
    {
        private const int COMBO_BOX_WIDTH = 125;
        public SmartListPresenter SLPresenter //S3897
        { get; private set; }               

        public event Action<SalesTaxViewModel> ShowSalesTaxView; //raised during OnViewClicked.

        public TaxJurisdictionSLPresenter(TaxJurisdictionSLModel model)
            : base(model)
        {
            SLPresenter = new SmartListPresenter(_model, false);
            // Sets the smart list's combo box width to this fixed value.
            SLPresenter.ComboBoxWidth = COMBO_BOX_WIDTH;
            SLPresenter.NoneLinkClick += this.NoneLinkClick;
            SLPresenter.ViewButtonClick += this.OnViewClicked;
            _model.CloseJurisdictionWindow += OnCloseWindow;
        }

        public override void Initialized()
        {}

        public void WindowClosed() //S3897
        {
            _model.WindowClosed();
        }

        /// <summary>
        /// The event argument is not used; the selection comes from the model's CurrentItem. With
        /// no selection nothing happens. If the name is no longer in JurisdictionsDoc, a warning is
        /// sent and no view is shown.
        /// </summary>
        private void OnViewClicked(object sender, SelectedRowEventArg selectedroweventarg) //S3899
        {
            //get the selected jurisdiction
            SmartListRow selectedJurisdiction = _model.CurrentItem;

            if (selectedJurisdiction != null)
            {
                string jurisName = selectedJurisdiction.GetColVal("Name").ToString();

                //need to create a viewmodel from a doc so get the JurisdictionsDoc-
                Ixrerio.Data.PLDoc.JurisdictionDoc jurisDoc;
                _model.JurisdictionsDoc.Get(jurisName, out jurisDoc);

                if (jurisDoc == null)
                {
                    //trying to display a jurisdiction which no longer exists
                    SendWarning(Ixrerio.Data.Res.RS.PL_UI_JURISDICTION_NOT_IN_PL(jurisName));
                    return;
                }
                // ShowSalesTaxView is raised inside the callback. It therefore runs only when the
                // price list answers, not before OnViewClicked returns. The view model receives
                // the taxable-default-version result and whether multi-jurisdiction price lists
                // are available.
                _model.Xm8State.Xm8Tables.PriceList.IsTaxableDefaultVersionAsync(_model.PriceList,
                (isTaxableDefaultVersion) =>
                {
                    SalesTaxViewModel salesTaxViewModel = new SalesTaxViewModel(jurisDoc, isTaxableDefaultVersion, 
                    _model.Xm8State.IsAvailable(AvailableEnum.MultiJurisdictionPL));
                    SysAction.RunAction<SalesTaxViewModel>(ShowSalesTaxView, salesTaxViewModel);
                });
            }
        }

        private void OnCloseWindow(object sender, EventArgs e)
        {
            CloseWindow();
        }

        /// <summary>
        /// Removes exactly the handlers the constructor added. After this, the model can no longer
        /// close this window.
        /// </summary>
        public void CleanUp()
        {
            SLPresenter.NoneLinkClick -= NoneLinkClick;
            SLPresenter.ViewButtonClick -= OnViewClicked;
            _model.CloseJurisdictionWindow -= OnCloseWindow;
        }

        public bool DisableCancel
        {
            get { return _model.DisableCancel; } //S3890
        }

        #region Event Handler

        /// <summary>
        /// Forwards the None link to the model; the presenter changes nothing itself.
        /// </summary>
        private void NoneLinkClick(object sender, EventArgs e)
        {
            _model.NoneLinkClicked();
        }
        #endregion
    }
}

/*
 * Presents a subrogation dialog over a VendorInvoiceSubrogationModel, exposing its name,
 * explanation text and button list. The constructor forwards the model's property changes and
 * close requests. It then builds child presenters for addresses, the phone control and the RTF
 * editor from the model's sub-models. Address editing takes the caller's list of all address
 * types, with "Business" passed in as the type string.
 */
using System.Collections.Generic;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.Contact.ViewModel;
using Ixrerio.MP.Proj.Model.VendorInvoice;

namespace Ixrerio.MP.Proj.Presenter.VendorInvoice
{
    public class VendorInvoiceSubrogationPresenter : PresenterDialog<VendorInvoiceSubrogationModel>
    {
        public VendorInvoiceSubrogationPresenter([NotNull] VendorInvoiceSubrogationModel model, [NotNull] List<string> allAddressTypes)
            : base(model)
        {
            _model.OnPropertyChanged += OnChange;
            _model.CloseEvent += CloseWindow;

            AddressesModel = new MultiAddressModel(_model.Addresses, "Business", _model.Xm8State, allAddressTypes);
            PhoneControlPresenter = new PhoneControlPresenter(_model.PhoneControlModel);
            RtfEditorPresenter = new RtfEditorPresenter(_model.RtfEditorModel);
        }

        public override void Initialized()
        {
        }

        /// <summary>
        /// NotNull passthroughs: the model is expected never to return null for these strings.
        /// </summary>
        [NotNull]
        public string Explaination
        {
            get { return _model.Explaination; }
            set { _model.Explaination = value; }
        }

        [NotNull]
        public string Name
        {
            get { return _model.Name; }
            set { _model.Name = value; }
        }

        [NotNull]
        public RtfEditorPresenter RtfEditorPresenter { get; private set; }

        public Core.MP.ViewModel.ButtonListModel ButtonList
        {
            get { return _model.ButtonList; }
        }

        [NotNull]
        public MultiAddressModel AddressesModel { get; private set; }

        [NotNull]
        public PhoneControlPresenter PhoneControlPresenter { get; private set; }
    }
}

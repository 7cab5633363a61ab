/*
 * Runs the dialog that adds a line item, pairing a line-item pad with a list of related items. The
 * constructor stores the dispatcher and hands the supplied related items to the model before
 * creating both child presenters, so the list presenter starts with them. OK and Cancel from the
 * pad set DialogResult and close the window. On OK, unless the model saves to the estimate, the
 * pad's item and the selected related items are sent to the sketch workspace.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Transfer;
using Ixrerio.MP.Proj;
using System.Windows.Threading;
using Sketch.Interface;
using global::Sketch.CoreInterface;
using Ixrerio.MP.EWD.Model;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Presenter
{
    public class LinPadDlgPresenter : PresenterDialog<LinPadDlgModel>
    {
        #region Private Fields
        private readonly Dispatcher _dispatcher;
        /// <summary>
        /// Starts false, so the constructor's assignment of true raises a change.
        /// </summary>
        private bool _isRelatedItemsVisible;
        #endregion

        #region Public Properties

        [NotNull]
        public LineItemPadPresenter LineItemPadPresenter { get; private set; }
        [NotNull]
        public RelatedItemsListPresenter RelatedItemsListPresenter { get; private set; }

        #endregion

        #region Construction

        public LinPadDlgPresenter(LinPadDlgModel model, Dispatcher dispatcher, [CanBeNull] ISketchTransferItemDoc transferItem, [CanBeNull] List<ISketchTransferItemDoc> relatedItems, bool isSketch = false)
            : base(model)
        {
            _dispatcher = dispatcher;
            model.RelatedItemsListModel.LoadedRelatedItems = relatedItems;
            IsRelatedItemsVisible = true;
            InitializePresenters(model, isSketch);

        }
        #endregion

        #region Methods

        /// <summary>
        /// Detaches the three pad handlers that InitializePresenters attached.
        /// </summary>
        public void CleanUpPresenter()
        {
            LineItemPadPresenter.OKClicked -= OnOkCommand;
            LineItemPadPresenter.CancelClicked -= OnCancelCommand;
            LineItemPadPresenter.PropertyChanged -= LineItemPadPresenter_PropertyChanged;
        }

        private void InitializePresenters([NotNull] LinPadDlgModel model, bool isSketch)
        {
            LineItemPadPresenter = new LineItemPadPresenter(model.LineItemPadModel, _dispatcher, isSketch);
            LineItemPadPresenter.OKClicked += OnOkCommand;
            LineItemPadPresenter.CancelClicked += OnCancelCommand;
            LineItemPadPresenter.PropertyChanged += LineItemPadPresenter_PropertyChanged;
            RelatedItemsListPresenter = new RelatedItemsListPresenter(model.RelatedItemsListModel, _dispatcher);
        }

        private void LineItemPadPresenter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // When the pad's DisplaySelector changes, the related list is rebuilt from the pad's
            // current transfer item.
            if (RelatedItemsListPresenter != null && e.PropertyName == "DisplaySelector")
            {
                RelatedItemsListPresenter.SetTransferItems(_model.LineItemPadModel.TransferItem);
            }
        }

        private void OnOkCommand()
        {
            DialogResult = true;
            CloseWindow();
            // Runs after the window has been closed. Items is copied into a list of the sketch
            // interface type, together with the model's Modify flag.
            if (!_model.SaveToEstimate)
            {
                _model.EstDataPriceList.ED.SketchHost.Workspace.AddLineItems(_model.Modify, new List<ISketchTransferItemDoc>(Items));
            }
        }

        private void OnCancelCommand()
        {
            DialogResult = false;
            CloseWindow();
        }

        public override void Initialized()
        {
        }
        #endregion

        #region Public Properties

        public string TitleString
        {
            get { return RS.EWD2_ADD_LIN_ITEM; }
        }

        public List<TransferItemDoc> Items
        {
            get
            {
                // Built anew on each read, with the pad's item first and then each selected
                // related item, so the list always has at least one entry.
                var i = new List<TransferItemDoc>();
                i.Add(_model.LineItemPadModel.TransferItem);
                i.AddRange(RelatedItemsListPresenter.SelectedTransferItems);
                return i;
            }
        }

        public bool IsRelatedItemsVisible
        {
            get { return _isRelatedItemsVisible; }
            set 
            {
                // The change is raised only when the value actually differs.
                if (value != _isRelatedItemsVisible)
                {
                    _isRelatedItemsVisible = value;
                    OnChange(() => IsRelatedItemsVisible);
                }
            }
        }

        public void SetSelectedCategory()
        {
            _model.LineItemPadModel.SetSelectedCategory();
        }
        #endregion
    }
}

/*
 * Backs an item image button by exposing the model's image bytes and a Visible flag, forwarding
 * detail, refresh and dispose calls to the ItemImageModel, and relaying the model's property
 * changes through OnChange. The model calls back into this presenter through ShowImageDefinition
 * and ShowItemFeatureComparisonForm. Those callbacks build a child presenter or view model and
 * hand it to the view action the owner has assigned, and nothing is shown when that action is
 * null.
 */
using System;
using System.Windows.Input;
using Core.Data;
using Core.Data.Res;
using Core.Data.SollaTro;
using Core.Sys;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.MP.EWD.Presenter
{
    public class ItemImagePresenter : Presenter<ItemImageModel>
    {
        #region Properties
        private const string PROPERTY_NAME_IS_BUSY = "IsBusy";
        #region Handlers
        /// <summary>
        /// The owner sets these public handler fields. ShowWarningMessage has to be assigned before
        /// Initialized, because Initialized subscribes whatever delegate it holds at that moment.
        /// </summary>
        public ItemImageModel.ShowWarningMessageDelegate ShowWarningMessage;
        public Action<ItemDefGraphicFormPresenter> ShowImageDefView;
        public Action<ItemFeatureComparisonViewModel> ShowFeatureComparisonForm;
        #endregion Handlers

        #region Full Properties
        private bool _visible;
        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                _visible = value;
                OnChange(() => Visible);
            }
        }
        #endregion Full Properties

        #region Model Properties
        public byte[] ButtonImage
        {
            get
            {
                return _model.ButtonImage;
            }
        }
        #endregion Model Properties

        #region Commands
        public ICommand DetailCommand { get; private set; }
        #endregion Commands
        #endregion Properties

        #region Constructors
        public ItemImagePresenter(ItemImageModel model)
            : base(model)
        {
            // The backing field is set directly so that no change notification is raised during
            // construction.
            _visible = true;
            // Every property change on the model is re-raised as a change on this presenter.
            _model.PropertyChanged += OnChange;
            _model.ShowImageDefinition = ShowImageDefinition;
            _model.ShowItemFeatureComparisonForm = ShowMILFeatureForm;

            DetailCommand = new RelayCommand(OnDetailCommand);
        }

        public override void Initialized()
        {
            _model.ShowWarningMessage += ShowWarningMessage;
        }
        #endregion

        #region Methods
        private void OnDetailCommand()
        {
            _model.OpenItemDetail();
        }

        public void Refresh()
        {
            _model.Refresh();
        }

        public void DisposeImage()
        {
            _model.DisposeImage();
        }

        private void ShowMILFeatureForm(SearchResultItem item)
        {
            if (ShowFeatureComparisonForm != null)
            {
                ItemFeatureComparisonViewModel comparisonModel = new ItemFeatureComparisonViewModel();
                // The comparison opens with this single item, an empty array of other results, a
                // null argument and link mode None.
                comparisonModel.Init(item, new SearchResultItem[0], null, ItemComparisonAddReplaceLinkMode.None);

                ShowFeatureComparisonForm.Invoke(comparisonModel);
            }
        }

        private void ShowImageDefinition(ItemDefGraphicFormModel model)
        {
            if (ShowImageDefView != null)
            {
                var newPresenter = new ItemDefGraphicFormPresenter(model);
                // When no ShowWarningMessage handler is set, SendWarning is used instead. The
                // choice is fixed when the child presenter is built, so a handler assigned later
                // is not used by this presenter.
                ItemImageModel.ShowWarningMessageDelegate messageHandler = ShowWarningMessage ?? new ItemImageModel.ShowWarningMessageDelegate(SendWarning);
                newPresenter.EventInitializationFailure += (message =>
                    {
                        messageHandler(message);
                    });

                ShowImageDefView(newPresenter);
            }
        }
        #endregion
    }
}

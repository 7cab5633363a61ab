#region

#endregion

using Core.Sys;
using Ixrerio.Data.XV;
using Ixrerio.MP.Proj.Model.SoldeFen;
using ItemInfo = Ixrerio.Data.XV.CheckboxSectionData.ItemInfo;

namespace Ixrerio.MP.Proj.Presenter.SoldeFen
{
    /// <summary>
    ///     Defines a presenter for HistoricHomeItem
    /// </summary>
    public class HistoricHomeItemPresenter : Presenter<HistoricHomeItemModel>
    {
        #region Constructors

        /// <summary>
        ///     Instantiates a presenter for HistoricHomeItemModel
        /// </summary>
        /// <param name="model"></param>
        public HistoricHomeItemPresenter(HistoricHomeItemModel model)
            : base(model)
        {
            // The presenter relays each model event to its own presenter event, so the view
            // subscribes only here and never to the model directly.
            _model.AddHistHomeCheckboxModelEvent +=
                _model_AddHistHomeCheckbox;

            _model.AdjustHistHomeItemHeightModelEvent +=
                _model_AdjustHistHomeItemHeight;

            _model.HistHomeSetAllCheckboxesModelEvent +=
                _model_HistHomeSetAllCheckboxes;

            _model.HistHomeCheckboxChangedModelEvent +=
                _model_HistHomeCheckboxChanged;
        }

        #endregion

        #region Presenter Events

        /// <summary>
        ///     Defines a delegate for the Add Hist Home Checkbox event from
        ///     HistoricHomeItemModel
        /// </summary>
        public delegate void AddHistHomeCheckboxPresenterDelegate(ItemInfo itemInfo);


        /// <summary>
        ///     Defines a delegate for the Adjust Hist Home Item Height event from
        ///     HistoricHomeItemModel
        /// </summary>
        public delegate void AdjustHistHomeItemHeightPresenterDelegate();


        /// <summary>
        ///     Defines a delegate for the HistHomeSetAllCheckboxes event from
        ///     HistoricHomeItemModel
        /// </summary>
        public delegate void HistHomeSetAllCheckboxesPresenterDelegate(bool isChecked);


        /// <summary>
        ///     Defines a delegate for the HistHomeCheckboxChanged event from
        ///     HistoricHomeItemModel
        /// </summary>
        public delegate void HistHomeCheckboxChangedPresenterDelegate();
        

        /// <summary>
        ///     Defines an event for the Add Hist Home Checkbox event
        /// </summary>
        public event AddHistHomeCheckboxPresenterDelegate
            AddHistHomeCheckboxPresenterEvent;


        /// <summary>
        ///     Defines an event for the Adjust Hist Home Item Height event
        /// </summary>
        public event AdjustHistHomeItemHeightPresenterDelegate
            AdjustHistHomeItemHeightPresenterEvent;
        

        /// <summary>
        ///     Defines an event for the HistHomeSetAllCheckboxes event
        /// </summary>
        public event HistHomeSetAllCheckboxesPresenterDelegate
            HistHomeSetAllCheckboxesPresenterEvent;


        /// <summary>
        ///     Defines an event for the HistHomeCheckboxChanged event
        /// </summary>
        public event HistHomeCheckboxChangedPresenterDelegate
            HistHomeCheckboxChangedPresenterEvent;
        

        #endregion

        #region Overriden Methods

        /// <summary>
        ///     Tests initialized status
        /// </summary>
        public override void Initialized()
        {
            // All four presenter events are passed, so the check covers every event a view is
            // expected to handle; a new event left out of this list is not tested.
            TestEventList(AddHistHomeCheckboxPresenterEvent,
                          AdjustHistHomeItemHeightPresenterEvent,
                          HistHomeSetAllCheckboxesPresenterEvent,
                          HistHomeCheckboxChangedPresenterEvent);
        }

        #endregion

        #region Public Methods

        /// <summary>
        ///     Runs initial startup procedures between Model and Presenter
        /// </summary>
        public void Initialize()
        {
            // The model raises AddHistHomeCheckboxModelEvent as it builds the items, so the view
            // must already be subscribed before this runs or the checkboxes are lost.
            _model.AddCheckboxItems();
        }


        /// <summary>
        ///     Updates group information
        /// </summary>
        public void UpdateGroupInfo(string desc, bool isChecked)
        {
            // The description identifies which group item changes; the presenter adds no lookup or
            // checking of its own.
            _model.UpdateGroupInfo(desc, isChecked);
        }


        /// <summary>
        ///     Gets group header
        /// </summary>
        /// <returns></returns>
        public string GetGroupHeader()
        {
            return _model.GroupHeader;
        }



        /// <summary>
        ///     Sets all checkbox values
        /// </summary>
        /// <param name="isChecked"></param>
        public void SetAllCheckboxValues(bool isChecked)
        {
            // The model reports the result back through HistHomeSetAllCheckboxesModelEvent, which
            // this presenter forwards to the view as a bool.
            _model.SetAllCheckboxValues(isChecked);
        }


        /// <summary>
        ///     Forces resizing of checkbox height on model
        /// </summary>
        public void AdjustHeight()
        {
            // The resize reaches the view only through AdjustHistHomeItemHeightPresenterEvent;
            // with no subscriber, nothing changes on screen.
            _model.AdjustHeight();
        }

        #endregion

        #region Handle Model Events

        /// <summary>
        ///     Handles AddHistHomeCheckboxModelEvent
        /// </summary>
        private void _model_AddHistHomeCheckbox(ItemInfo itemInfo)
        {
            // Copying the delegate to a local first means a subscriber removed between the null
            // test and the call cannot cause a null invocation.
            AddHistHomeCheckboxPresenterDelegate eventTemp = AddHistHomeCheckboxPresenterEvent;
            if (eventTemp != null)
            {
                eventTemp(itemInfo);
            }
        }


        /// <summary>
        ///     Handles AdjustHistHomeItemHeightModelEvent
        /// </summary>
        private void _model_AdjustHistHomeItemHeight()
        {
            // Same local-copy pattern as above; with no subscriber the model event is dropped
            // without error.
            AdjustHistHomeItemHeightPresenterDelegate eventTemp = AdjustHistHomeItemHeightPresenterEvent;
            if (eventTemp != null)
            {
                eventTemp();
            }
        }


        /// <summary>
        ///     Handles HistHomeSetAllCheckboxesModelEvent
        /// </summary>
        private void _model_HistHomeSetAllCheckboxes(bool isChecked)
        {
            HistHomeSetAllCheckboxesPresenterDelegate eventTemp = HistHomeSetAllCheckboxesPresenterEvent;
            if (eventTemp != null)
            {
                eventTemp(isChecked);
            }
        }


        /// <summary>
        ///     Handles HistHomeCheckboxChangedModelEvent
        /// </summary>
        private void _model_HistHomeCheckboxChanged()
        {
            HistHomeCheckboxChangedPresenterDelegate eventTemp = HistHomeCheckboxChangedPresenterEvent;
            if (eventTemp != null)
            {
                eventTemp();
            }
        }
        #endregion
    }
}

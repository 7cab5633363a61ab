/*
 * Relays the model's three events (add a group, adjust height, control changed) up to the view by
 * re-raising matching presenter events. It also forwards three view calls down to the model. The
 * model subscriptions are made in the constructor. Model events raised during Initialize therefore
 * reach the view only if the view has subscribed before calling it. Initialized passes the three
 * presenter events to TestEventList.
 */
using Ixrerio.Data.XV;
using Ixrerio.MP.Proj.Model.SoldeFen;
using Core.Sys;
using System.Collections.Generic;

namespace Ixrerio.MP.Proj.Presenter.SoldeFen
{
    /// <summary>
    /// Primary responsibilities
    /// 
    ///  - manage the model, and pass data back to the view
    ///  
    /// Similarities
    /// 
    ///  - call model when user takes some action
    ///  
    /// </summary>
    public class HistoricHomeControlPresenter : Presenter<HistoricHomeControlModel>
    {
        #region Event Declarations

        /// <summary>
        /// The id, header, item list and left value are passed to the view unchanged from the
        /// model's event.
        /// </summary>
        public delegate void AddHistHomeGroupPresenterDelegate(int id, string groupHeader, List<CheckboxSectionData.ItemInfo> groupInfo, int left);
        public event AddHistHomeGroupPresenterDelegate AddHistHomeGroupPresenterEvent;

        public delegate void AdjustHistHomeControlHeightPresenterDelegate();
        public event AdjustHistHomeControlHeightPresenterDelegate AdjustHistHomeControlHeightPresenterEvent;

        public delegate void HistHomeControlChangedPresenterDelegate();
        public event HistHomeControlChangedPresenterDelegate HistHomeControlChangedPresenterEvent;

        #endregion

        public HistoricHomeControlPresenter(HistoricHomeControlModel model)
            :base(model) 
        {
            // These handlers stay attached for the presenter's lifetime; nothing in this class
            // detaches them.
            _model.AddHistHomeGroupModelEvent += new HistoricHomeControlModel.AddHistHomeGroupModelDelegate(_model_AddHistHomeGroup);
            _model.AdjustHistHomeControlHeightModelEvent += new HistoricHomeControlModel.AdjustHistHomeControlHeightModelDelegate(_model_AdjustHistHomeControlHeight);
            _model.HistHomeControlChangedModelEvent += new HistoricHomeControlModel.HistHomeControlChangedModelDelegate(_model_HistHomeControlChanged);
        }

        public override void Initialized()
        {
            TestEventList(AddHistHomeGroupPresenterEvent, AdjustHistHomeControlHeightPresenterEvent, HistHomeControlChangedPresenterEvent);
        }

        /// <summary>
        /// Unlike Initialized, this asks the model to add its groups. Each group the model raises
        /// arrives through _model_AddHistHomeGroup.
        /// </summary>
        public void Initialize()
        {
            _model.AddGroups();
        }

        public void AdjustHeight()
        {
            _model.AdjustHeight();
        }

        public void HandleControlChanged()
        {
            _model.HandleControlChanged();
        }

        #region Pass up to View

        /// <summary>
        /// If the view has not subscribed, the group is dropped silently. The same holds for the
        /// two relays below.
        /// </summary>
        void _model_AddHistHomeGroup(int id, string groupHeader, List<CheckboxSectionData.ItemInfo> groupInfo, int left)
        {
            if (AddHistHomeGroupPresenterEvent != null)
                AddHistHomeGroupPresenterEvent(id, groupHeader, groupInfo, left);
        }

        void _model_AdjustHistHomeControlHeight()
        {
            if (AdjustHistHomeControlHeightPresenterEvent != null)
                AdjustHistHomeControlHeightPresenterEvent();
        }

        void _model_HistHomeControlChanged()
        {
            if (HistHomeControlChangedPresenterEvent != null)
                HistHomeControlChangedPresenterEvent();
        }

        #endregion
    }
}

#region

using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Ixrerio.Data.XV;
using Ixrerio.MP.Proj.Model.SoldeFen;
using ItemInfo = Ixrerio.Data.XV.CheckboxSectionData.ItemInfo;

#endregion

namespace Ixrerio.MP.Proj.Presenter.SoldeFen
{
    /// <summary>
    ///     Defines a presenter for HistoricHomeSection
    /// </summary>
    public class HistoricHomeSectionPresenter : Presenter<HistoricHomeSectionModel>
    {
        #region Constructors

        /// <summary>
        ///     Instantiates a presenter for HistoricHomeSectionModel
        /// </summary>
        /// <param name="model"></param>
        public HistoricHomeSectionPresenter(HistoricHomeSectionModel model)
            : base(model)
        {
            // Five model events are wired here, and each is forwarded below under a presenter
            // event of matching purpose.
            _model.AdjustHistHomeSectionHeightModelEvent +=
                _model_AdjustHistHomeSectionHeight;

            _model.HistHomeSectionEnabledModelEvent +=
                _model_HistHomeSectionEnabled;

            _model.HistHomeSectionSetApplyCostsModelEvent +=
                _model_HistHomeSectionSetApplyCosts;

            _model.InitHistHomeControlModelEvent +=
                _model_InitHistHomeControl;

            _model.ClearHistHomeControlModelEvent +=
                _model_ClearHistHomeControl;
        }

        #endregion

        #region Presenter Events

        /// <summary>
        ///     Presenter for Adjust HistoricHome Section Height
        /// </summary>
        public delegate void AdjustHistHomeSectionHeightPresenterDelegate(bool applyCost);


        /// <summary>
        ///     Event for Adjust HistoricHomeSection Height
        /// </summary>
        public event AdjustHistHomeSectionHeightPresenterDelegate
            AdjustHistHomeSectionPresenterEvent;


        /// <summary>
        ///     Presenter for HistHomeSectionEnabled
        /// </summary>
        public delegate void HistHomeSectionEnabledPresenterDelegate(bool enabled);


        /// <summary>
        ///     Event for HistHomeSectionEnabled
        /// </summary>
        public event HistHomeSectionEnabledPresenterDelegate
            HistHomeSectionEnabledPresenterEvent;


        /// <summary>
        ///     Presenter for HistHomeSectionSetApplyCosts
        /// </summary>
        public delegate void HistHomeSectionSetApplyCostsPresenterDelegate(bool isChecked);


        /// <summary>
        ///     Event for HistHomeSectionSetApplyCosts
        /// </summary>
        public event HistHomeSectionSetApplyCostsPresenterDelegate
            HistHomeSectionSetApplyCostsPresenterEvent;


        /// <summary>
        ///     Presenter for InitHistHomeControl
        /// </summary>
        public delegate void InitHistHomeControlPresenterDelegate(List<KeyValuePair<string, List<ItemInfo>>> groupInfos);


        /// <summary>
        ///     Event for InitHistHomeControl
        /// </summary>
        public event InitHistHomeControlPresenterDelegate
            InitHistHomeControlPresenterEvent;


        /// <summary>
        ///     Presenter for ClearHistHomeControl
        /// </summary>
        public delegate void ClearHistHomeControlPresenterDelegate();


        /// <summary>
        ///     Event for ClearHistHomeControl
        /// </summary>
        public event ClearHistHomeControlPresenterDelegate
            ClearHistHomeControlPresenterEvent;
        #endregion

        #region Overridden Methods

        /// <summary>
        ///     Tests initialized status
        /// </summary>
        public override void Initialized()
        {
            // The list names all five presenter events, so a view that leaves any of them
            // unhandled is caught by this check.
            TestEventList(AdjustHistHomeSectionPresenterEvent, 
                          HistHomeSectionEnabledPresenterEvent,
                          HistHomeSectionSetApplyCostsPresenterEvent,
                          InitHistHomeControlPresenterEvent,
                          ClearHistHomeControlPresenterEvent);
        }

        #endregion

        #region "Public Methods

        /// <summary>
        ///     Populates the data in this section
        /// </summary>
        public void LoadData()
        {
            // Loading data leads the model to raise InitHistHomeControlModelEvent with the groups,
            // so the view must subscribe before this call.
            _model.LoadData();
        }


        /// <summary>
        ///     Forces resizing of section height on model
        /// </summary>
        public void AdjustHeight()
        {
            _model.AdjustHeight();
        }


        /// <summary>
        ///     Disables or Enables expander based on parameter
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            _model.SetEnabled(enabled);
        }


        /// <summary>
        ///     Sets ApplyCosts? and remembers value
        /// </summary>
        public void SetApplyCosts(bool isChecked)
        {
            // The model keeps the value and echoes it back through
            // HistHomeSectionSetApplyCostsModelEvent.
            _model.SetApplyCosts(isChecked);
        }

        /// <summary>
        ///     Saves the data
        /// </summary>
        public void SaveData(bool clearData)
        {
            // The flag is passed straight to the model, which decides whether to clear after
            // saving.
            _model.SaveData(clearData);
        }

        /// <summary>
        ///     Clears the data
        /// </summary>
        public void ClearData()
        {
            _model.ClearData();
        }

        /// <summary>
        ///     Puts the section edited flag at the appropriate value
        /// </summary>
        public void PutSectionEdited(bool edited)
        {
            _model.PutSectionEdited(edited);
        }


        #endregion

        #region Handle Model Events

        /// <summary>
        ///     Handles AdjustHistHomeSectionHeightModelEvent from Model
        /// </summary>
        /// <param name="applyCost"></param>
        private void _model_AdjustHistHomeSectionHeight(bool applyCost)
        {
            // The presenter event has a different name (no "Height") from its delegate type;
            // subscribers must use AdjustHistHomeSectionPresenterEvent.
            AdjustHistHomeSectionHeightPresenterDelegate eventTemp = AdjustHistHomeSectionPresenterEvent;
            if (eventTemp != null)
            {
                eventTemp(applyCost);
            }
        }


        /// <summary>
        ///     Handles HistHomeSectionEnabledModelEvent from Model
        /// </summary>
        /// <param name="enabled"> </param>
        private void _model_HistHomeSectionEnabled(bool enabled)
        {
            HistHomeSectionEnabledPresenterDelegate eventTemp = HistHomeSectionEnabledPresenterEvent;
            if (eventTemp != null)
            {
                eventTemp(enabled);
            }
        }


        /// <summary>
        ///     Handles HistHomeSectionSetApplyCostsModelEvent from Model
        /// </summary>
        /// <param name="isChecked"></param>
        private void _model_HistHomeSectionSetApplyCosts(bool isChecked)
        {
            HistHomeSectionSetApplyCostsPresenterDelegate eventTemp = HistHomeSectionSetApplyCostsPresenterEvent;
            if (eventTemp != null)
            {
                eventTemp(isChecked);
            }
        }


        /// <summary>
        ///     Handles InitHistHomeControlModelEvent from Model
        /// </summary>
        /// <param name="groupInfos"></param>
        private void _model_InitHistHomeControl(List<KeyValuePair<string, List<ItemInfo>>> groupInfos)
        {
            // The same list the model raised is handed on, so the view sees the model's groups in
            // their given order: one header string per group with its item list.
            InitHistHomeControlPresenterDelegate eventTemp = InitHistHomeControlPresenterEvent;
            if (eventTemp != null)
            {
                eventTemp(groupInfos);
            }
        }


        /// <summary>
        ///     Handles ClearHistHomeControlModelEvent from Model
        /// </summary>
        private void _model_ClearHistHomeControl()
        {
            ClearHistHomeControlPresenterDelegate eventTemp = ClearHistHomeControlPresenterEvent;
            if (eventTemp != null)
            {
                eventTemp();
            }
        }
        #endregion
    }
}

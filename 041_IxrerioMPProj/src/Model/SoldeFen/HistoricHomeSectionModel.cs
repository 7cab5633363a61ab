/*
 * Binds a historical-home question section to an XVDataRes object. LoadData first pushes the
 * stored IsHistoricalHome flag to the view, then fetches the group list from the data object,
 * keeps it, and hands that same list to the view to build its controls. SetApplyCosts writes the
 * flag straight back to the data object, while SaveData persists the kept list and can then raise
 * the clear event. AdjustHeight reads the flag afresh on each call, so it reflects any
 * SetApplyCosts made since loading. Calling SaveData before LoadData persists nothing, because no
 * list is kept yet.
 */
namespace Ixrerio.MP.Proj.Model.SoldeFen
{


    using System;
    using System.Collections.Generic;

    using Core.Sys;

    using XV;
    using static Ixrerio.Data.XV.CheckboxSectionData;


    public class HistoricHomeSectionModel : IModel
    {
        public event AdjustHistHomeSectionHeightModelDelegate AdjustHistHomeSectionHeightModelEvent;
        public delegate void AdjustHistHomeSectionHeightModelDelegate(bool applyCost);


        public event HistHomeSectionEnabledModelDelegate HistHomeSectionEnabledModelEvent;
        public delegate void HistHomeSectionEnabledModelDelegate(bool enabled);


        public event HistHomeSectionSetApplyCostsModelDelegate HistHomeSectionSetApplyCostsModelEvent;
        public delegate void HistHomeSectionSetApplyCostsModelDelegate(bool isChecked);


        public event InitHistHomeControlModelDelegate InitHistHomeControlModelEvent;
        public delegate void InitHistHomeControlModelDelegate(List<KeyValuePair<String, List<ItemInfo>>> groupInfos);


        public event ClearHistHomeControlModelDelegate ClearHistHomeControlModelEvent;
        public delegate void ClearHistHomeControlModelDelegate();


        private readonly XVDataRes _xvData;
        /// <summary>
        /// This stays null until LoadData runs. The same reference goes to the view and later to
        /// SaveHistoricHomeQuestionSection, so any changes made to these items through that
        /// reference are what gets saved.
        /// </summary>
        private List<KeyValuePair<String, List<ItemInfo>>> _groupInfos; 


        public HistoricHomeSectionModel(XVDataRes xvData)
		{
			_xvData = xvData;
		}


        public void AdjustHeight()
        {
            OnAdjustHistHomeSectionHeight(_xvData.IsHistoricalHome);
        }


        public void SetEnabled(bool enabled)
        {
            OnHistHomeSectionEnabled(enabled);
        }
		

        /// <summary>
        /// This only stores the flag and raises no event. The view is not told of the change, and
        /// its height follows only on the next AdjustHeight call.
        /// </summary>
        public void SetApplyCosts(bool isChecked)
        {
            _xvData.IsHistoricalHome = isChecked;
        }


        /// <summary>
        /// The apply-costs state is sent before the groups, so subscribers get the flag before the
        /// controls are built. Each call fetches a fresh list and replaces the kept one.
        /// </summary>
        public void LoadData()
        {
            OnHistHomeSectionSetApplyCosts(_xvData.IsHistoricalHome);
            _groupInfos = _xvData.GetHistoricHomeGroupInfos();            
            OnInitHistHomeControl(_groupInfos);
            
        }


        public void ClearData()
        {
            OnClearHistHomeControl();
        }



        /// <summary>
        /// With clearData true, the clear event comes only after the save. ClearData, by contrast,
        /// raises the same event without saving.
        /// </summary>
        public void SaveData(bool clearData)
        {
            if (_groupInfos != null)
            {
                _xvData.SaveHistoricHomeQuestionSection(_groupInfos);
            }
            if (clearData)
            {
                OnClearHistHomeControl();
            }
        }


        /// <summary>
        /// This records the edited state in the data object under a fixed section number rather
        /// than anything held by this model.
        /// </summary>
        public void PutSectionEdited(bool edited)
        {
            _xvData.PutQuestionSectionEdited(90, edited);
        }


        private void OnAdjustHistHomeSectionHeight(bool applyCosts)
        {
            var eh = AdjustHistHomeSectionHeightModelEvent;
            if (eh != null)
            {
                eh(applyCosts);
            }
        }


        private void OnHistHomeSectionEnabled(bool enabled)
        {
            var eh = HistHomeSectionEnabledModelEvent;
            if (eh != null)
            {
                eh(enabled);
            }
        }


        private void OnHistHomeSectionSetApplyCosts(bool isChecked)
        {
            var eh = HistHomeSectionSetApplyCostsModelEvent;
            if (eh != null)
            {
                eh(isChecked);
            }
        }


        private void OnInitHistHomeControl(List<KeyValuePair<String, List<ItemInfo>>> groupInfos)
        {
            var eh = InitHistHomeControlModelEvent;
            if (eh != null)
            {
                eh(groupInfos);
            }
        }


        private void OnClearHistHomeControl()
        {
            var eh = ClearHistHomeControlModelEvent;
            if (eh != null)
            {
                eh();
            }
        }
    }
}

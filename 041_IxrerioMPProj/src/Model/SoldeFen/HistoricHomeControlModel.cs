/*
 * Relays group data and layout requests from a caller to whichever view subscribes, through three
 * events, with the list of groups as its only state. The constructor keeps the list of header and
 * item pairs. AddGroups raises one add-group event per pair, in list order. AdjustHeight and
 * HandleControlChanged each raise their matching event. Subscribers must attach before AddGroups
 * is called, because an event raised with no handler is dropped.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Data.XV;

namespace Ixrerio.MP.Proj.Model.SoldeFen
{
    public class HistoricHomeControlModel : IModel
    {
        #region Delegates
        /// <summary>
        /// Receives the group's position in GroupInfos as id and a left offset, which AddGroups
        /// always passes as 10.
        /// </summary>
        public delegate void
            AddHistHomeGroupModelDelegate(int id, string groupHeader, List<CheckboxSectionData.ItemInfo> groupInfo, int left);
        public delegate void
            AdjustHistHomeControlHeightModelDelegate();
        public delegate void
            HistHomeControlChangedModelDelegate();
        #endregion
        #region Events
        public event AddHistHomeGroupModelDelegate AddHistHomeGroupModelEvent;
        public event AdjustHistHomeControlHeightModelDelegate AdjustHistHomeControlHeightModelEvent;
        public event HistHomeControlChangedModelDelegate HistHomeControlChangedModelEvent;
        #endregion
        #region Properties
        /// <summary>
        /// Holds the caller's list itself rather than a copy, so entries the caller adds to it
        /// later are sent by the next AddGroups call.
        /// </summary>
        public List<KeyValuePair<string, List<CheckboxSectionData.ItemInfo>>> GroupInfos { get; private set; }
        #endregion
        #region Constructor
        public HistoricHomeControlModel(
            List<KeyValuePair<string, List<CheckboxSectionData.ItemInfo>>> groupInfos
            )
        {
            GroupInfos = groupInfos;
        }
        #endregion
        #region Public Methods
        public void AddGroups()
        {
            // A null GroupInfos makes this throw, and an empty list raises no event. Example: two
            // pairs give calls with id 0 and then id 1.
            int groupCount = GroupInfos.Count;
            for (int i = 0; i < groupCount; ++i)
            {
                var groupInfo = GroupInfos[i];
                OnAddHistHomeGroupModelEvent(i, groupInfo.Key, groupInfo.Value, 10);
            }
        }
        #endregion
        #region Private Methods
        private void OnAddHistHomeGroupModelEvent(int id, string groupHeader, List<CheckboxSectionData.ItemInfo> groupInfo, int left)
        {
            // Copying the handler first means an unsubscribe between the null check and the call
            // cannot cause a null invocation; the other two raisers use the same pattern.
            AddHistHomeGroupModelDelegate handler = AddHistHomeGroupModelEvent;
            if (handler != null)
            {
                handler(id, groupHeader, groupInfo, left);
            }
        }
        private void OnAdjustHistHomeControlHeight()
        {
            AdjustHistHomeControlHeightModelDelegate handler = AdjustHistHomeControlHeightModelEvent;
            if (handler != null)
            {
                handler();
            }
        }
        private void OnHistHomeControlChanged()
        {
            HistHomeControlChangedModelDelegate handler = HistHomeControlChangedModelEvent;
            if (handler != null)
            {
                handler();
            }
        }
        #endregion
        #region Event Handlers & Actions
        public void AdjustHeight()
        {
            OnAdjustHistHomeControlHeight();
        }
        public void HandleControlChanged()
        {
            OnHistHomeControlChanged();
        }
        #endregion
    }//End of class Model
}//End of namespace

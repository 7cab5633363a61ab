/*
 * Wraps a RepriceEstimate for the step that lists items to check, reports which of them still
 * block the reprice, and runs it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ixrerio.Busi;
using Ixrerio.Busi.ProjReprice;
using Core.Sys;

namespace Ixrerio.MP.EWD.Model
{

    public class RepriceCheckItemsModel : IModel
    {
        #region Constructors

        public RepriceCheckItemsModel(RepriceEstimate repriceEstimate)
        {
            _repriceEstimate = repriceEstimate;
        }

        #endregion

        #region Private Data

        private RepriceEstimate _repriceEstimate;

        #endregion

        #region Public Properties

        public RepriceEstimate Estimate { get { return _repriceEstimate; } }

        /// <summary>
        /// Every read builds a new collection over the estimate's current items, so adding to or
        /// removing from the result leaves the estimate's own list unchanged.
        /// </summary>
        public ObservableCollection<CheckData> ItemsToCheck
        {
            get
            {
                return new ObservableCollection<CheckData>(_repriceEstimate.ItemsToCheck);
            }
        }
        /// <summary>
        /// Returns positions in ItemsToCheck, not item IDs, of entries that are neither skipped nor
        /// accepted by CanAddToItemsToChange; for [skipped, unskipped and refused, unskipped and
        /// accepted] it returns [1].
        /// </summary>
        public List<int> GetListOfItemsPreventingReprice()
        {
            var itemsPreventingReprice = new List<int>();
            for (int id = 0; id < ItemsToCheck.Count; id++)
            {
                CheckData itemData = ItemsToCheck[id];
                if (!itemData.IsSkipChecked && !itemData.CanAddToItemsToChange())
                {
                    itemsPreventingReprice.Add(id);
                }
            }
            return itemsPreventingReprice;
        }
        public bool CanContinueReprice { get { return _repriceEstimate.CanContinueReprice; } }

        #endregion

        /// <summary>
        /// Commits changes and proceeds to the next step of the reprice process.
        /// </summary>
        internal bool RepriceEstimate()
        {
            return _repriceEstimate.DoReprice();
        }


    }
}

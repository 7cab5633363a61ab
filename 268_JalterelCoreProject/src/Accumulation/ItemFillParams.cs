/*
 * Bundles what a breakdown needs to fill itself from one transfer item: settings, the container,
 * its item, an item activity and an activity code, read by the FillFromTransferItem methods
 * through the public fields.
 */
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
    internal class ItemFillParams
    {
        public ITransferContainerWithItem _trContainer;
        public ITransferItemDoc _trItem;
        public ITransferItemActivityDoc _itemAct;
        public string _actCode;
        private int _iLevel;

        public ItemFillParams(Settings settings, ITransferContainerWithItem trContainer, ITransferItemActivityDoc itemAct, string actCode)
        {
            Settings = settings;
            _trContainer = trContainer;
            // The item is read from the container once here, so a later change to trContainer.Item
            // is not seen through _trItem.
            _trItem = trContainer.Item;
            _itemAct = itemAct;
            _actCode = actCode;
        }

        #region Properties
        public Settings Settings { get; private set; }

        public int Factor
        {
            set { _iLevel = value; }
        }

        #endregion
    }
}

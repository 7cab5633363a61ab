/*
 * Bundles the settings, transfer item, item activity and activity code that the
 * FillFromTransferItem methods pass down through the breakdown layers.
 */
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.PL;

namespace Ixrerio.Busi.ProjAccum
{
    internal class ItemFillParams
    {
        public ItemFillParams
        (
            [Core.Sys.NotNull] Settings settings, 
            TransferItemDoc             trItem, 
            TransferItemActivityDoc     itemAct, 
            string                      actCode
        )
        {
            this.Settings = settings;
            _trItem   = trItem;
            _itemAct  = itemAct;
            _actCode  = actCode;
        }
        [Core.Sys.NotNull]
        public Settings Settings { get; private set; }

        /// <summary>
        /// Only Settings is marked not null; the transfer item, activity and code are stored as
        /// given.
        /// </summary>
        public TransferItemDoc         _trItem;
        public TransferItemActivityDoc _itemAct;
        public string                  _actCode;
    }
}

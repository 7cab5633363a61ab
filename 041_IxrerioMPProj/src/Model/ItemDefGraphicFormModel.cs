/*
 * Holds the state of an item graphic dialog. The constructor stores the core state, EDPL object
 * and transfer item it is given. The remaining properties are plain settable values that keep
 * their defaults until the caller fills them in.
 */
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Transfer;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Data;
using Core.Interface.ITables;
using Core.Data.Enums;

namespace Ixrerio.MP.Proj.Model
{
    public class ItemDefGraphicFormModel : IModel
    {
        public ItemDefGraphicFormModel(ICoreState coreState, EDPL edPL, TransferItemDoc trItem)
        {
            CoreState = coreState;
            EdPL = edPL;
            TrItem = trItem;
        }

        /// <summary>
        /// Only code in the same assembly can set this; other code can only read it.
        /// </summary>
        public bool DialogAccepted { get; internal set; }

        public bool ShowItemInformationWindow { get; set; }
        public EDPL EdPL { get; set; }
        public TransferItemDoc TrItem { get; set; }

        public string CurrentAct { get; set; }

        public string WindowTitle { get; set; }

        public byte[] ItemImage { get; set; }

        public string ItemDescription { get; set; }

        public ICoreState CoreState { get; set; }

        public bool Printing { get; set; }

        public bool LoadingImage { get; set; }
    }
}

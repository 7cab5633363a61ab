/*
 * Carries one reviewed item: its group and item IDs, room, the transfer document it relates to, a
 * proposed new category and selection, a display description and a flag for whether the selection
 * changed. The constructor writes every value through the public setters. Every property stays
 * writable afterwards, with no validation or derived state. The transfer document is marked
 * [NotNull], but neither the constructor nor the TrItem setter checks it.
 */
using Core.Sys;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.Busi.EstimateData
{
    public class ManagementInformationReviewItem
    {
        private int _grpID;
        private int _itemID;        
        private string _room;
        [NotNull]
        private TransferItemDoc _trItem;        
        private string _newCat;
        private string _newSel;
        private bool _selChanged;
        private string _dispDesc;        
                
        /// <summary>
        /// Argument order differs from field order: room sits between itemID and trItem, and
        /// dispDesc comes before selChanged. Positional string arguments must therefore follow this
        /// signature, because a swap of newCat, newSel or dispDesc still compiles.
        /// </summary>
        public ManagementInformationReviewItem(int grpID, int itemID, 
                                                string room, [NotNull]TransferItemDoc trItem, 
                                                 string newCat, string newSel, 
                                                  string dispDesc, bool selChanged)
        {
            this.GrpID = grpID;         
            this.ItemID = itemID;
            this.Room = room;                        
            this.TrItem = trItem;            
            this.NewCat = newCat;
            this.NewSel = newSel;
            this.DispDesc = dispDesc;            
            this.SelChanged = selChanged;
        }

        public string Room
        {
            get
            {
                return _room;
            }
            set
            {
                _room = value;
            }
        }

        [NotNull]
        public TransferItemDoc TrItem
        {
            get
            {
                return _trItem;
            }
            set
            {
                _trItem = value;
            }
        }

        public int GrpID
        {
            get
            {
                return _grpID;
            }
            set { _grpID = value; }
        }

        public string NewCat
        {
            get
            {
                return _newCat;
            }
            set
            {
                _newCat = value;
            }
        }

        public string NewSel
        {
            get
            {
                return _newSel;
            }
            set
            {
                _newSel = value;
            }
        }

        public int ItemID
        {
            get
            {
                return _itemID;
            }
            set { _itemID = value; }
        }

        /// <summary>
        /// Stored exactly as the caller passed it. Nothing here compares NewSel against anything to
        /// compute it.
        /// </summary>
        public bool SelChanged
        {
            get
            {
                return _selChanged;
            }
            set
            {
                _selChanged = value;
            }
        }

        public string DispDesc
        {
            get
            {
                return _dispDesc;
            }
            set
            {
                _dispDesc = value;
            }
        }

    }
}

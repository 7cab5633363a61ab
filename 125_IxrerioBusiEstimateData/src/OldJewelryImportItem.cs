/*
 * Holds the group ID, item document ID, room, category and display description for one item. The
 * constructor assigns every value through the public setters. Every property can be changed
 * afterwards without validation.
 */
namespace Ixrerio.Busi.EstimateData
{
    public class OldJewelryImportItem
    {
        private int _grpID;        
        private int _itemDocID;
        private string _room;        
        private string _cat;
        private string _dispDesc;


        /// <summary>
        /// Room, cat and dispDesc are all strings in that order, so a positional call that swaps
        /// them compiles without error and silently stores the values in the wrong properties.
        /// </summary>
        public OldJewelryImportItem(int grpID, int itemDocID, 
                            string room, string cat, string dispDesc)
        {
            this.GrpID = grpID;
            this.ItemDocID = itemDocID;
            this.Room = room;
            this.Cat = cat;
            this.DispDesc = dispDesc;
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

        public int GrpID
        {
            get
            {
                return _grpID;
            }
            set { _grpID = value; }
        }

        public string Cat
        {
            get
            {
                return _cat;
            }
            set
            {
                _cat = value;
            }
        }

        public int ItemDocID
        {
            get
            {
                return _itemDocID;
            }
            set
            {
                _itemDocID = value;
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

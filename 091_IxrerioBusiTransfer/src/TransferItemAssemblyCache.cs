/*
 * Holds an in-memory copy of the five attributes of an item-assembly element: component ID,
 * supporting-event ID, direct yield, and the not-used and inherited flags. Each setter calls
 * SetChanged only when the value really differs, so assigning the current value leaves the cache
 * unmarked. Load reads all five attributes from the element, Save writes all five back, and Clone
 * and Compare cover the same five fields. A new field therefore has to be added to all four.
 */
using System.Xml.Serialization;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Busi.Transfer
{
    #region Cache
    internal class TransferItemAssemblyCache : ElementCache
    {
        private int _cmpID;
        private int _sptID;
        private double _directYield;
        private bool _notUsed;
        private bool _inherited;
        /// <summary>
        /// Attribute names on the element; Load and Save must use the same tags.
        /// </summary>
        private static readonly XMLTag ATTR_CMP_ID = XMLTagStrings.GetTag("cmpID");
        private static readonly XMLTag ATTR_SPT_ID = XMLTagStrings.GetTag("sptID");
        private static readonly XMLTag ATTR_DIRECT_YIELD = XMLTagStrings.GetTag("directYield");
        private static readonly XMLTag ATTR_NOT_USED = XMLTagStrings.GetTag("notUsed");
        private static readonly XMLTag ATTR_INHERITED = XMLTagStrings.GetTag("inherited");

        /// <summary>
        /// Binds the cache to the element of the doc it serves.
        /// </summary>
        public TransferItemAssemblyCache(TransferItemAssemblyDoc doc) : base(doc.Element)
        {
        }

        /// <summary>
        /// Used only by Clone, which fills the fields itself.
        /// </summary>
        private TransferItemAssemblyCache() : base()
        {
        }

        public int CmpID
        {
            get { return _cmpID; }
            set
            {
                if (_cmpID != value)
                {
                    _cmpID = value;
                    SetChanged();
                }
            }
        }
        public int SptID
        {
            get { return _sptID; }
            set
            {
                if (_sptID != value)
                {
                    _sptID = value;
                    SetChanged();
                }
            }
        }
        public double DirectYield
        {
            get { return _directYield; }
            set
            {
                if (_directYield != value)
                {
                    _directYield = value;
                    SetChanged();
                }
            }
        }
        public bool NotUsed
        {
            get { return _notUsed; }
            set
            {
                if (_notUsed != value)
                {
                    _notUsed = value;
                    SetChanged();
                }
            }
        }
        public bool Inherited
        {
            get { return _inherited; }
            set
            {
                if (_inherited != value)
                {
                    _inherited = value;
                    SetChanged();
                }
            }
        }

        protected override void Load()
        {
            var el = base.Element;
            // An element with no attributes keeps the defaults: IDs of 0, a yield of 0 and both
            // flags false.
            if (!el.HasAttributes())
                return;

            _cmpID = (int)el.GetIntAttribute(ATTR_CMP_ID);
            _sptID = (int)el.GetIntAttribute(ATTR_SPT_ID);
            _directYield = (double)el.GetDoubleAttribute(ATTR_DIRECT_YIELD);
            _notUsed = (bool)el.GetBoolAttribute(ATTR_NOT_USED);
            _inherited = (bool)el.GetBoolAttribute(ATTR_INHERITED);
        }

        protected override void Save()
        {
            ScaledXML.Element el = Element;
            el.WriteAttribute(ATTR_CMP_ID, _cmpID);
            el.WriteAttribute(ATTR_SPT_ID, _sptID);
            el.WriteAttribute(ATTR_DIRECT_YIELD, _directYield);
            el.WriteAttribute(ATTR_NOT_USED, _notUsed);
            el.WriteAttribute(ATTR_INHERITED, _inherited);
        }

        protected override ElementCache Clone()
        {
            TransferItemAssemblyCache clone = new TransferItemAssemblyCache();
            clone._cmpID = this._cmpID;
            clone._sptID = this._sptID;
            clone._directYield = this._directYield;
            clone._notUsed = this._notUsed;
            clone._inherited = this._inherited;
            return clone;
        }

        protected override bool Compare(ElementCache peer)
        {
            // The cast assumes the peer is the same cache type. Direct yield is compared exactly
            // here, with no tolerance.
            TransferItemAssemblyCache p = (TransferItemAssemblyCache)peer;
            return ((this._cmpID == p._cmpID)
                && (this._sptID == p._sptID)
                && (this._directYield == p._directYield)
                && (this._notUsed == p._notUsed)
                && (this._inherited == p._inherited)
                );
        }
    }
    #endregion Cache
}

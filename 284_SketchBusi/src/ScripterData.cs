/*
 * Holds the data records a script produces. ScripterData is an ordered list of ScripterDataObject
 * records plus a master record created on demand, and each record carries a type string, two
 * ordering numbers and a list of name/value ScripterDataElement pairs. Records are appended one at
 * a time or merged from another ScripterData, sorted by display order and then code order, and
 * compared position by position. Equality therefore depends on list order as well as content.
 */
using System;
using System.Collections.Generic;
using Sketch.Interface;

namespace Sketch.Busi
{
    public class ScripterData
    {
        private readonly List<ScripterDataObject> _dataList = new List<ScripterDataObject>();
        public void Add(ScripterDataObject dataObject)
        {
            _dataList.Add(dataObject);
        }
        public void Add(ScripterData data)
        {
            // Appends the other list's record references, not copies, so both containers then
            // share the same ScripterDataObject instances.
            _dataList.AddRange(data._dataList);
        }
        private ScripterDataObject _masterData;

        public ICollection<ScripterDataObject> DataList
        {
            get { return _dataList; }
        }

        internal ScripterDataObject MasterData
        {
            get { return _masterData; }
        }


        /// <summary>
        /// Creates the master record with an empty type on the first call and returns that same
        /// instance afterwards; MasterData stays null until this runs.
        /// </summary>
        internal ScripterDataObject GetOrCreateMasterData()
        {
            if (_masterData == null)
            {
                _masterData = new ScripterDataObject(String.Empty);
            }
            return _masterData;
        }

        /// <summary>
        /// Equal only when both lists have the same length and the records at each index match, so
        /// the same records in another order compare unequal.
        /// </summary>
        public bool IsEqual(ScripterData peer)
        {
            if (_dataList.Count != peer._dataList.Count) return false;
            int numData = _dataList.Count;
            for (int ii =0; ii < numData; ii++)
            {
                var myDat = _dataList[ii];
                var peerDat = peer._dataList[ii];
                if (!myDat.IsEqual(peerDat)) return false;
            }
            return true;
        }

        internal void SortByOrder()
        {
            _dataList.Sort(OrderCompareFunc);
        }

        //  First priority - the DisplayOrder.  In some cases, we want a specific display order for the
        //      returned data.  We use that when it's set.   But if we don't care (all 0) then we
        //      use the CodeOrder.
        private int OrderCompareFunc(ScripterDataObject x, ScripterDataObject y)
        {
            // If either record has a nonzero DisplayOrder, display order decides: x=0 and y=2 puts
            // x first. CodeOrder decides only when both are 0.
            if ((x.DisplayOrder != 0) || (y.DisplayOrder != 0))
            {
                return x.DisplayOrder.CompareTo(y.DisplayOrder);
            }
            return x.CodeOrder.CompareTo(y.CodeOrder);
        }
    }

    public class ScripterDataObject : IScripterDataObject
    {
        private readonly List<ScripterDataElement> _dataElements = new List<ScripterDataElement>();

        public string DataType { get; set; }

        public int CodeOrder { get; set; }
        public int DisplayOrder { get; set; }

        public ScripterDataObject(string dataType)
        {
            DataType = dataType;
        }

        /// <summary>
        /// The argument must be a ScripterDataObject or the cast throws; each element is copied
        /// into a new ScripterDataElement, so edits to the copy leave the peer untouched.
        /// </summary>
        public ScripterDataObject(IScripterDataObject iPeer)
        {
            var peer = (ScripterDataObject)iPeer;
            DataType = peer.DataType;
            CodeOrder = peer.CodeOrder;
            DisplayOrder = peer.DisplayOrder;
            foreach (ScripterDataElement ele in peer._dataElements)
            {
                _dataElements.Add(new ScripterDataElement(ele.Name, ele.Value));
            }

        }

        /// <summary>
        /// Replaces the value of the first element whose name matches exactly, otherwise appends,
        /// so names stay unique when elements are added only through here.
        /// </summary>
        public void AddOrChange(string name, string val)
        {
            foreach (ScripterDataElement ele in _dataElements)
            {
                if (ele.Name == name)
                {
                    ele.Value = val;
                    return;
                }
            }

            _dataElements.Add(new ScripterDataElement(name, val));
        }

        public bool TryGetValue(string name, out string val)
        {
            // The lookup name is upper-cased before the exact comparison, while stored names are
            // compared as they were added.
            name = name.ToUpper();
            foreach (ScripterDataElement ele in _dataElements)
            {
                if (ele.Name == name)
                {
                    val = ele.Value;
                    return true;
                }
            }
            val = null;
            return false;
        }

        internal bool IsEqual(ScripterDataObject peer)
        {
            if (_dataElements.Count != peer._dataElements.Count) return false;
            int numData = _dataElements.Count;
            for (int ii = 0; ii < numData; ii++)
            {
                var myDat = _dataElements[ii];
                var peerDat = peer._dataElements[ii];
                if (!myDat.IsEqual(peerDat)) return false;
            }
            return true;
        }

        internal ICollection<ScripterDataElement> DataElements
        {
            get { return _dataElements; }
        }
    }

    public class ScripterDataElement
    {
        public string Name { get; }
        public string Value { get; internal set; }

        public ScripterDataElement(string name, string value)
        {
            Name = name;
            Value = value;
        }

        internal bool IsEqual(ScripterDataElement peer)
        {
            // Both parts use ordinal string equality, so differently cased names or values do not
            // match.
            return ((Name == peer.Name) && (Value == peer.Value));
        }
    }
}

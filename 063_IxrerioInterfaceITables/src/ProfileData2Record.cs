using System;
using Core.Sys.XactDocs;
using Core.Interface.IDatabase;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Full size profile data
    /// </summary>
    public class ProfileData2Record : ProfileData2SelectionItem
    {
        #region instance data
        /// <summary>
        /// Contains the data from the file
        /// </summary>
        private XactDoc _doc;
        #endregion
        #region constructors

        /// <summary>
        /// Construct a Record
        /// </summary>
        public ProfileData2Record() : base()
        {
        }

        /// <summary>
        /// Copy constructor (don't shallow copy nested classes)
        /// Create a Record that is a copy of the source
        /// </summary>
        public ProfileData2Record(ProfileData2Record peer)
            : base(peer)
        {            
            // The document is deep-copied so that editing the copy's Doc never changes the peer's.
            if(peer != null && peer._doc != null)
                _doc = new XactDoc(peer._doc);
        }

        /// <summary>
        /// constructor using a key and Doc
        /// </summary>
        public ProfileData2Record(ProfileData2SelectionItem item, XactDoc doc)
            : base(item)
        {            
            // Unlike the copy constructor, the document here is kept by reference, not copied.
            _doc = doc;
        }
        #endregion

        /// <summary>
        /// Contains the data from the file
        /// </summary>
        public XactDoc Doc
        {
            // Created lazily, so Doc is never null; Compare reads _doc directly and can see null.
            get{ return _doc != null ? _doc : _doc = new XactDoc(); } 
            set { _doc = value; }
        }

        /// <summary>
        /// Compare this record to another to allow sorting
        /// </summary>
        public override int Compare(ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal)
        {
            if(fields == FieldsToCompareEnum.All)
            {
                var otherKey = other as ProfileData2Record;
                if (otherKey == null)
                    return 1;
                var result = InstanceKey.CompareXactDocs(_doc, otherKey._doc);
                if (result != 0)
                    return result;
            }
            return base.Compare(other, fields, comparisonType);
        }

        /// <summary>
        /// Convert self to Data, assumes O2 processing
        /// </summary>
        public bool ToData(out ProfileDataData data, out string reason)
        {
            byte[] bytes;
            // On a save failure, data is null and reason holds the resource message, so callers
            // must check the return value.
            if (Doc.Save(out bytes, true) == false)
            {
                data = null;
                reason = Core.Data.Res.RS.COULD_NOT_SAVE_XML;
                return false;
            }
            // Key and description come from this record; the bytes are the saved document.
            data = new ProfileDataData(this, bytes);
            reason = null;
            return true;
        }

        /// <summary>
        /// Convert Data to self. Assumes O2 processing
        /// </summary>
        public bool FromData(ProfileDataData data, out string reason)
        {
            // Data is loaded into Doc before the key fields, so a failed load leaves the key
            // fields untouched but Doc may already be partly loaded.
            if (Doc.Load(data.DocBytes, true) == false)
            {
                reason = Doc.LastErrorMsg;
                return false;
            }
            LoadFrom(data);
            reason = null;
            return true;
        }
    }
}

/*
 * Holds a user data key and description with its document parsed as an XactDoc. It converts to and
 * from UserDataData, which carries the same document as bytes.
 */
using System;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys.XactDocs;

namespace Core.Interface.ITables
{
    public class UserDataRecord : UserData2SelectionItem
    {
        #region Private Locals

        private XactDoc _doc;

        #endregion

        #region Constructors

        public UserDataRecord(){ }

        public UserDataRecord(UserData2SelectionItem item, XactDoc doc)
            : base(item)
        {
            _doc = doc;
        }

        #endregion

        #region Public Properties

        public XactDoc Doc
        {
            // Creates an empty document on first read, so ToData and FromData always have one to
            // work on.
            get { return _doc ?? (_doc = new XactDoc()); }
        }

        #endregion

        #region Methods

        public override int Compare(ITableKey other, FieldsToCompareEnum fields,
            StringComparison comparisonType = StringComparison.Ordinal)
        {
            if (fields == FieldsToCompareEnum.DataFields)
            {
                // UserDataRecord
                var right = other as UserDataRecord;
                if (right == null)
                    return 1;

                // Uses the raw field, so a record whose document was never read or set compares
                // with a null document.
                var result = InstanceKey.CompareXactDocs(_doc, right._doc);
                if (result != 0)
                    return result;
            }

            // UserData2SelectionItem
            return base.Compare(other, fields, comparisonType);
        }

        public bool ToData(out UserDataData data, out string reason)
        {
	        byte[] bytes;
	        // If the save fails, no data is built and the reason is a fixed resource message.
	        if (!Doc.Save(out bytes, true))
	        {
		        data = null;
		        reason = RS.COULD_NOT_SAVE_XML;
		        return false;
	        }

	        data = new UserDataData(this, bytes);
	        reason = null;
	        return true;
        }

		public bool FromData(UserDataData data, out string reason)
        {
	        // Data must not be null. The document loads before the key fields, so a failed load
	        // leaves key and Desc unchanged and reports the document's own error text.
	        if (!Doc.Load(data.DocBytes, true))
	        {
		        reason = Doc.LastErrorMsg;
		        return false;
	        }

	        LoadFrom(data);
	        reason = null;
	        return true;
        }

        #endregion
    }
}

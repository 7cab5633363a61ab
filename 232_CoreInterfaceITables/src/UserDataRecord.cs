/*
 * Holds a user data entry with its document parsed into an XactDoc and converts to and from the
 * byte form in UserDataData. ToData saves Doc to bytes and wraps them with this key and Desc.
 * FromData loads the bytes into Doc and only then copies the key and Desc.
 */
using Core.Interface.IDatabase;
using Core.Sys.NoRes;
using Core.Data.Res;
using Core.Sys.XactDocs;

namespace Core.Interface.ITables
{
    public class UserDataRecord : UserData2SelectionItem
    {
        private XactDoc _doc;

        #region Constructors

        public UserDataRecord() { }

        public UserDataRecord(UserDataRecord peer) : base(peer)
        {
            if (peer != null && peer._doc != null)
            {
                _doc = new XactDoc(peer._doc);
            }
        }

        public UserDataRecord(UserData2SelectionItem item, XactDoc doc)
            : base(item)
        {
            _doc = doc;
        }

        #endregion

        #region Members

        public XactDoc Doc
        {
            get
            {
                // Reading Doc creates an empty document when none is set, so ToData on a fresh
                // record saves an empty one.
                return _doc ?? (_doc = new XactDoc());
            }
            set
            {
                _doc = value;
            }
        }

        #endregion

        #region ITableData members

        public override int Compare(ITableKey other, FieldsToCompareEnum fields, System.StringComparison comparisonType = System.StringComparison.Ordinal)
        {
            if (fields == FieldsToCompareEnum.All)
            {
                UserDataRecord otherRec = other as UserDataRecord;
                if (otherRec == null)
                {
                    return 1;
                }
                // Uses _doc rather than Doc so comparing never creates documents; either side may
                // be null here.
                int compare = InstanceKey.CompareXactDocs(_doc, otherRec._doc);
                if (compare != 0)
                {
                    return compare;
                }
            }

            return base.Compare(other, fields, comparisonType);
        }

        public bool ToData(out UserDataData data, out string reason)
        {
            byte[] bytes;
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
            // data must not be null, since DocBytes is read straight away. On a failed load the
            // key and Desc stay unchanged because LoadFrom is not reached.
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

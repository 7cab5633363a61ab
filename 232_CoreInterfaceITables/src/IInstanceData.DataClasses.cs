/*
 * Defines the instance-data table types: a key of instance, xid, data type and code; a filter over
 * those fields; a record holding a parsed XactDoc; and a data form holding the same document as
 * bytes. InstanceDataRecord.ToData saves its document to bytes and wraps them with its key fields
 * in an InstanceDataData. FromData loads the bytes back into the document before it copies the key
 * fields. Keys become exact-match filters through ToFilter, and GetUniqueFilters splits a filter
 * with several types or codes into one filter per combination.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Core.Data;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;
using Jalterel.Core.Project;

namespace Core.Interface.ITables
{
    /// <summary>
    /// Serialized form of an instance-data row: the inherited selection fields plus the document as
    /// raw bytes.
    /// </summary>
    public class InstanceDataData : InstanceData2SelectionItem, ITableData
    {
        [DataMember]
        public byte[] DocBytes;

        public InstanceDataData(){}
        /// <summary>
        /// Clones the byte array, so later edits to one object's bytes don't show in the other. A
        /// null peer returns after the base constructor with DocBytes left null.
        /// </summary>
        public InstanceDataData(InstanceDataData peer) : base(peer)
        {
            if (peer == null)
                return;

            if(peer.DocBytes != null)
                DocBytes = (byte[])peer.DocBytes.Clone();
        }

        /// <summary>
        /// Keeps a reference to the given array without cloning it; InstanceDataRecord.ToData
        /// passes freshly saved bytes here.
        /// </summary>
        public InstanceDataData(InstanceData2SelectionItem item, byte[] bytes) : base(item){DocBytes = bytes;}

        /// <summary>
        /// With FieldsToCompareEnum.All, document bytes are compared before the base fields, and an
        /// other that is not an InstanceDataData makes this compare greater (1). For any other
        /// field set, only the base comparison runs.
        /// </summary>
        public override int Compare(ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal)
        {
            if (fields == FieldsToCompareEnum.All)
            {
                var d = other as InstanceDataData;
                if (d == null)
                    return 1;
                int r = InstanceKey.CompareByteArrays(DocBytes, d.DocBytes);
                if (r != 0)
                    return r;
            }
            return base.Compare(other, fields, comparisonType);
        }

        /// <summary>
        /// Bytes are cloned only from an InstanceDataData with non-null DocBytes. A source with
        /// null bytes or of another ITableData type leaves the current DocBytes as they were rather
        /// than clearing them.
        /// </summary>
        public virtual void LoadFrom(ITableData data)
        {
            base.LoadFrom(data);
            var d = data as InstanceDataData;
            if (d == null)
                return;
            if(d.DocBytes != null)
                DocBytes = (byte[])d.DocBytes.Clone();
        }
    }

    /// <summary>
    /// Key of the inherited instance and xid followed by a data type and a string code. The
    /// KnownType attributes let data contract serialization carry the data and selection types
    /// where this key is expected.
    /// </summary>
    [Serializable, DataContract]
    [KnownType(typeof(InstanceDataData))]
    [KnownType(typeof(InstanceDataSelectionItem))]
    public class InstanceDataKey : InstanceXidKey
    {
        [DataMember]
        public virtual InstanceDataType Type { get; set; }
        [DataMember]
        public virtual string Code { get; set; }

        public InstanceDataKey() { }
        /// <summary>
        /// Copies through LoadFrom, so type and code are taken only when the peer is an
        /// InstanceDataKey.
        /// </summary>
        public InstanceDataKey(InstanceDataKey peer)
        {
            LoadFrom(peer);
        }
        public InstanceDataKey(int instance, long xid, InstanceDataType type, string code) : base(instance, xid)
        {
            Type = type;
            Code = code;
        }
        /// <summary>
        /// The key's leaf is the code; assigning a value that is not a string sets Code to null.
        /// </summary>
        public override object LeafValue
        {
            set => Code = value as string;
            get => Code;
        }

        public override string ToString()
        {
            return $"{base.ToString()}|{InstanceDataTypes.EnumToString(Type)}|{Code}";
        }

        /// <summary>
        /// Orders by the base fields, then by the Type enum value, then by Code under the given
        /// string comparison. An other that ties on the base fields but is not an InstanceDataKey
        /// compares greater (1).
        /// </summary>
        public override int Compare(ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal)
        {
            int r = base.Compare(other, fields, comparisonType);
            if (r != 0)
                return r;
            var o = other as InstanceDataKey;
            if (o == null)
                return 1;
            r = Type.CompareTo(o.Type);
            if (r != 0)
                return r;
            return string.Compare(Code, o.Code, comparisonType);
        }

        public override void LoadFrom(ITableKey key)
        {
            base.LoadFrom(key);
            var k = key as InstanceDataKey;
            if (k == null)
                return;
            Type = k.Type;
            Code = k.Code;
        }

        /// <summary>
        /// Through the filter constructors, an Unknown type leaves Types null and a null code
        /// leaves Codes null.
        /// </summary>
        public override ITableFilter ToFilter()
        {
            return new InstanceDataFilter(Instance, Xid, false, Type, Code);
        }
    }

    /// <summary>
    /// Working form of an instance-data row, with the document parsed into an XactDoc.
    /// </summary>
    public class InstanceDataRecord : InstanceData2SelectionItem
    {
        XactDoc _doc;

        public InstanceDataRecord() { }

        /// <summary>
        /// Builds a new XactDoc from the peer's document so the two records don't share one; a null
        /// peer or document leaves _doc null.
        /// </summary>
        public InstanceDataRecord(InstanceDataRecord peer) : base(peer)
        {
            if (peer?._doc != null)
                _doc = new XactDoc(peer._doc);
        }

        public InstanceDataRecord(InstanceData2SelectionItem item, XactDoc doc) : base(item) { _doc = doc; }

        /// <summary>
        /// Reading Doc never yields null, because an empty XactDoc is created on first read.
        /// Compare reads _doc directly so comparing creates no document.
        /// </summary>
        public XactDoc Doc
        {
            get => _doc ?? (_doc = new XactDoc());
            set => _doc = value;
        }


        public override int Compare(ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal)
        {
            if (fields == FieldsToCompareEnum.All)
            {
                var d = other as InstanceDataRecord;
                if (d == null)
                    return 1;
                int r = InstanceKey.CompareXactDocs(_doc, d._doc);
                if (r != 0)
                    return r;
            }
            return base.Compare(other, fields, comparisonType);
        }

        /// <summary>
        /// On failure, data is null and reason holds the resource text for a document that could
        /// not be saved.
        /// </summary>
        public bool ToData(out InstanceDataData data, out string reason)
        {
            byte[] bytes;
            if (!Doc.Save(out bytes, true))
            {
                data = null;
                reason = RS.COULD_NOT_SAVE_XML;
                return false;
            }

            data = new InstanceDataData(this, bytes);
            reason = null;
            return true;
        }

        /// <summary>
        /// Loads the document before copying the key fields, so a failed load leaves the key fields
        /// untouched and reason carries the document's last error message.
        /// </summary>
        public bool FromData(InstanceDataData data, out string reason)
        {
            if (!Doc.Load(data.DocBytes, true))
            {
                reason = Doc.LastErrorMsg;
                return false;
            }

            LoadFrom(data);
            reason = null;
            return true;
        }

        /// <summary>
        /// Text the checksum covers, e.g. "1|42|&lt;type&gt;|CODE|Description" for instance 1 and
        /// xid 42. A CRC stored before one of these five fields changed will normally fail
        /// CheckCRC.
        /// </summary>
        string CRCText => $"{Instance}|{Xid}|{Type}|{Code}|{Desc}";

        string CRC => Sys.CRCClass.GetCRC(CRCText, 0).ToString();

        /// <summary>
        /// Replaces the whole document with a TextDoc holding the CRC, discarding its previous
        /// content.
        /// </summary>
        public void SetCRC()
        {
            Doc = new TextDoc { Text = CRC };
        }

        /// <summary>
        /// Returns false when the document can't be referenced as a TextDoc; otherwise compares its
        /// text with the CRC of the current fields.
        /// </summary>
        public bool CheckCRC()
        {
            var crc = new TextDoc();
            if (!crc.CloneReferenceFrom(Doc))
                return false;
            return crc.Text == CRC;
        }
    }

    [Serializable]
    [DataContract]
    public class InstanceDataFilter : InstanceOrXidFilter
    {
        [DataMember]
        public List<InstanceDataType> Types;

        [DataMember]
        public List<string> Codes;

        public InstanceDataFilter() { }
        /// <summary>
        /// Copies the lists into new List instances, so editing the copy's lists leaves the
        /// source's alone.
        /// </summary>
        public InstanceDataFilter(InstanceDataFilter peer) : base(peer?.Instance, peer?.Xid, peer?.InstanceOrXid ?? false)
        {
            if (peer == null)
                return;

            if (peer.Types != null)
                Types = new List<InstanceDataType>(peer.Types);
            if (peer.Codes != null)
                Codes = new List<string>(peer.Codes);
        }

        /// <summary>
        /// A null code becomes a null Codes list, not a list holding null.
        /// </summary>
        public InstanceDataFilter(int? instance, long? xid, bool instanceOrXid, InstanceDataType type, string code)
            : this(instance, xid, instanceOrXid, type, code == null ? null : new List<string> {code})
        {}
        /// <summary>
        /// InstanceDataType.Unknown becomes a null Types list.
        /// </summary>
        public InstanceDataFilter(int? instance, long? xid, bool instanceOrXid, InstanceDataType type, List<string> codes = null)
            : this(instance, xid, instanceOrXid, type == InstanceDataType.Unknown ? null : new List<InstanceDataType> { type }, codes)
        { }
        public InstanceDataFilter(int? instance, long? xid, bool instanceOrXid = false, List<InstanceDataType> types = null, List<string> codes = null)
            : base(instance, xid, instanceOrXid)
        {
            Types = types;
            Codes = codes;
        }

        public override ITableFilter ConstructICopy()
        {
            return new InstanceDataFilter(this);
        }

        public override object LeafValue
        {
            set => InstanceFilter.SetLeafValue(ref Codes, value as string);
            get => InstanceFilter.GetLeafValue(Codes);
        }

        /// <summary>
        /// Splits into one filter per type and code pair, keeping instance, xid and InstanceOrXid.
        /// Example: Types [A, B] and Codes [x, y] give (A,x), (A,y), (B,x) and (B,y), while Types
        /// [A] with null Codes gives one filter for A. A non-null but empty list yields no filters,
        /// and both lists null yield a single copy.
        /// </summary>
        public override List<ITableFilter> GetUniqueFilters()
        {
            var uniqueFilters = new List<ITableFilter>();
            if (Types != null)
            {
                foreach (var type in Types)
                {
                    if (Codes != null)
                    {
                        foreach (string id in Codes)
                        {
                            uniqueFilters.Add(new InstanceDataFilter(Instance, Xid, InstanceOrXid, type, id));
                        }
                    }
                    else
                    {
                        // The cast picks the list overload, so Codes stays null instead of
                        // resolving to the single-code constructor.
                        uniqueFilters.Add(new InstanceDataFilter(Instance, Xid, InstanceOrXid, type, (List<string>)null));
                    }
                }
            }
            else if (Codes != null)
            {
                foreach (string id in Codes)
                {
                    // Unknown maps to a null Types list in the constructor, so these filters
                    // restrict by code only.
                    uniqueFilters.Add(new InstanceDataFilter(Instance, Xid, InstanceOrXid, InstanceDataType.Unknown, id));
                }
            }
            else
            {
                uniqueFilters.Add(new InstanceDataFilter(Instance, Xid, InstanceOrXid, null, null));
            }

            return uniqueFilters;
        }
    }
}

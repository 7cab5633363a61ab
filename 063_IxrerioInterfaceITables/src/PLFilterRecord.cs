/*
 * Describes how price list filter records are selected and how such a record moves between memory
 * and transfer data. PLFilterFilter matches records by instance or xid plus optional code and type
 * lists. GetUniqueFilters splits one filter into filters that each hold at most one code and one
 * type. PLFilterRecord keeps its base Name, IsSystem and Type in step with a PLFilterDoc: each
 * setter writes both, and LoadFromDoc copies the doc's values into the base before adopting the
 * doc. ToData saves the doc to bytes and pairs them with a key built from the base values;
 * FromData loads bytes back into a new doc.
 */
namespace Ixrerio.Interface.ITables
{
    using System.Collections.Generic;
using System.Linq;
using System;
    using System.Runtime.Serialization;
    using Core.Data;
    using Core.Data.Res;
    using Core.Interface.IDatabase;
    using Core.Sys;
    using Core.Sys.XactDocs;

    #region PLFilterFilter
    [Serializable]
    [DataContract]
    public partial class PLFilterFilter : InstanceOrXidFilter
    {
        /// <summary>
        /// A null list puts no limit on codes; LeafValue reads and writes this list.
        /// </summary>
        [DataMember]
        public List<string> Codes;

        [DataMember]
        public List<PLFilterTypeEnum> Types;

        public PLFilterFilter()
        { }

        /// <summary>
        /// New lists are built from the peer's lists, so adding to or removing from one filter's
        /// lists leaves the other's unchanged; a null peer leaves both lists null.
        /// </summary>
        public PLFilterFilter(PLFilterFilter peer)
            : base(peer)
        {
            if (peer == null)
                return;

            if (peer.Codes != null)
                Codes = new List<string>(peer.Codes);

            if (peer.Types != null)
                Types = new List<PLFilterTypeEnum>(peer.Types);
        }

        /// <summary>
        /// A single type becomes a one-element list, and a null type leaves Types null, which means
        /// no type limit.
        /// </summary>
        public PLFilterFilter(int? instance, long? xid, bool instanceOrXid, List<string> codes, PLFilterTypeEnum? type)
            : this(instance, xid, instanceOrXid, codes, (type == null ? null : new List<PLFilterTypeEnum> { type.Value }))
        { }

        /// <summary>
        /// The lists are stored as given, not copied, so a caller who changes them later changes
        /// this filter too.
        /// </summary>
        public PLFilterFilter(int? instance, long? xid, bool instanceOrXid, List<string> codes, List<PLFilterTypeEnum> types)
            : base(instance, xid, instanceOrXid)
        {
            Codes = codes;
            Types = types;
        }

        public override ITableFilter ConstructICopy()
        {
            return new PLFilterFilter(this);
        }

        public override object LeafValue
        {
            get { return GetLeafValue(Codes); }
            // Any value that is not a string reaches SetLeafValue as null.
            set { SetLeafValue(ref Codes, value as string); }
        }

        /// <summary>
        /// Builds every code and type pair, counting a null list as one unlimited entry. For
        /// example, Types {A, B} and Codes {"x", "y", "z"} give 6 filters, while both lists null
        /// give one filter with neither. An empty but non-null list gives no filters for its side:
        /// Types {} returns an empty list.
        /// </summary>
        public override List<ITableFilter> GetUniqueFilters()
        {
            var list = new List<ITableFilter>();

            if (Types != null)
            {
                foreach (var type in Types)
                {
                    if (Codes != null)
                    {
                        foreach (var code in Codes)
                        {
                            list.Add(new PLFilterFilter(Instance, Xid, InstanceOrXid, code, type));
                        }
                    }
                    else
                    {
                        // The string cast makes the compiler pick the overload that takes one code
                        // rather than a list.
                        list.Add(new PLFilterFilter(Instance, Xid, InstanceOrXid, (string)null, type));
                    }
                }
            }
            else if (Codes != null)
            {
                foreach (var code in Codes)
                {
                    list.Add(new PLFilterFilter(Instance, Xid, InstanceOrXid, code, null));
                }
            }
            else
            {
                list.Add(new PLFilterFilter(Instance, Xid, InstanceOrXid, (string)null, null));
            }

            return list;
        }
    } 
    #endregion

    public class PLFilterRecord : PriceListFilterSelectionItem
    {
        #region constructor
        public PLFilterRecord()
        { }

        public PLFilterRecord(PLFilterRecord peer)
            : base(peer)
        {
            if (peer != null)
            {
                if (peer._doc != null)
                    _doc = new PLFilterDoc(peer._doc);
            }
        }

        /// <summary>
        /// The base gets false and the default type; when doc is not null, LoadFromDoc then
        /// overwrites Name, IsSystem and Type from it.
        /// </summary>
        public PLFilterRecord(PriceListFilterKeyItem key, PLFilterDoc doc)
            : base(key, false, default(PLFilterTypeEnum))
        {
            LoadFromDoc(doc);
        }

        private PLFilterDoc _doc;
        #endregion constructor

        #region properties
        public override string Name
        {
            get { return base.Name; }
            set
            {
                // Writes both the base and Doc, because ToData builds the key from the base and
                // the bytes from Doc. Reading Doc creates an empty doc when none is held yet.
                base.Name = value;
                Doc.Name = value;
            }
        }

        public override bool IsSystem
        {
            get { return base.IsSystem; }
            set
            {
                base.IsSystem = value;
                Doc.IsSystem = value;
            }
        }

        public override PLFilterTypeEnum Type
        {
            get { return base.Type; }
            set
            {
                base.Type = value;
                Doc.Type = value;
            }
        }

        /// <summary>
        /// The getter creates an empty doc on first use. Setting null does nothing, because
        /// LoadFromDoc returns early.
        /// </summary>
        public PLFilterDoc Doc
        {
            get
            {
                if (_doc == null)
                    _doc = new PLFilterDoc();
                return _doc;
            }
            set
            {
                LoadFromDoc(value);
            }
        }
        #endregion properties

        #region transferHelper
        /// <summary>
        /// Fills the transfer data object from this object.in this case, this is a conversion more than 
        /// a copy/clone.
        /// </summary>
        /// <param name="data"></param>
        public bool ToData(out PLFilterDocData data, out string reason)
        {
            byte[] array;
            // Asks Save to increment the version, so each successful ToData call passes
            // incrementVersion again.
            if (!Doc.Save(out array, incrementVersion: true))
            {
                data = null;
                reason = RS.COULD_NOT_SAVE_XML;
                return false;
            }

            // The key and selection item come from the base values, which the property setters
            // keep equal to the doc's.
            var key = new PriceListFilterKeyItem(Instance, Xid, Name);
            var key2 = new PriceListFilterSelectionItem(key, IsSystem, Type);
            data = new PLFilterDocData(key2, array);
            reason = null;
            return true;
        }

        public bool FromData(PLFilterDocData data, out string reason)
        {
            Instance = data.Instance;
            Xid = data.Xid;
            // These base values are set before the doc loads, so they stay changed even when Load
            // fails, while _doc keeps its old value.
            base.Name = data.Name;
            base.IsSystem = data.IsSystem;
            base.Type = data.Type;

            var doc = new PLFilterDoc();
            if (!doc.Load(data.DocBytes, true))
            {
                reason = doc.LastErrorMsg;
                return false;
            }

            // LoadFromDoc writes Name, IsSystem and Type again from the loaded doc, so the doc's
            // values replace those taken from data.
            LoadFromDoc(doc);
            reason = null;
            return true;
        }

        /// <summary>
        /// Fill this object from passed in transfer data.
        /// </summary>
        void LoadFromDoc(PLFilterDoc doc)
        {
            if (doc == null)
                return;

            base.Name = doc.Name;
            base.IsSystem = doc.IsSystem;
            base.Type = doc.Type;
            _doc = doc;
        }

        #endregion transferHelper
    }
}

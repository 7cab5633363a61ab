/*
 * Two container/child pairs stored as XML elements: BalustersDoc holds BalusterDoc entries and
 * FittingsDoc holds FittingDoc entries. Each child keeps its values as attributes, and every
 * property forwards to the base Read and Write helpers, so nothing is cached in the object. Every
 * class also passes a SerializationInfo and StreamingContext constructor through to its base; that
 * is the constructor shape .NET serialization uses for types that implement ISerializable.
 */
using System;
using System.Runtime.Serialization;
using Collections=System.Collections.Specialized;
using Core.Sys;

namespace Core.Data
{
    [Serializable]
    public class BalustersDoc : XactDocContainer<BalusterDoc>
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BALUSTERS");

        // methods
        public BalustersDoc()
            : base(TAG_NAME)
        {
        }

        public BalustersDoc(BalustersDoc peer)
            : base(peer)
        {
        }

        public BalustersDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        public BalustersDoc(SerializationInfo info, StreamingContext c)
            : base(info, c)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
    }


    [Serializable]
    public class BalusterDoc : XactDocContained
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BALUSTER");
        internal static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("balusterType");
        internal static readonly XMLTag ATTR_NUM_BALUSTERS = XMLTagStrings.GetTag("numBalusters");
        internal static readonly XMLTag ATTR_NUM_BALUSTERS_OPTION = XMLTagStrings.GetTag("numBalustersOption");
        internal static readonly XMLTag ATTR_BALUSTER_SPACING = XMLTagStrings.GetTag("balusterSpacing");

        // methods
        public BalusterDoc()
            : base(TAG_NAME)
        {
        }

        public BalusterDoc(BalusterDoc peer)
            : base(peer)
        {
        }

        public BalusterDoc(SerializationInfo info, StreamingContext c)
            : base(info, c)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public string BalusterType
        {
            get { return ReadString(ATTR_TYPE); }
            set { Write(ATTR_TYPE, value); }
        }

        /// <summary>
        /// An integer count only; nothing here ties it to BalusterSpacing or to the option value.
        /// </summary>
        public int NumBalusters
        {
            get { return ReadInt(ATTR_NUM_BALUSTERS); }
            set { Write(ATTR_NUM_BALUSTERS, value); }
        }

        /// <summary>
        /// The stored int is cast straight to BalusterOptions with no check, so a value outside the
        /// enum's members comes back as an undefined enum value rather than an error.
        /// </summary>
        public BalusterOptions NumBalustersOptions
        {
            get { return (BalusterOptions)ReadInt(ATTR_NUM_BALUSTERS_OPTION); }
            // Written as the enum's underlying int, which is the form the getter reads back.
            set { Write(ATTR_NUM_BALUSTERS_OPTION, (int)value); }
        }

        /// <summary>
        /// Stored as a long through ReadLong, unlike the int counts, so larger spacing values fit.
        /// </summary>
        public long BalusterSpacing
        {
            get { return ReadLong(ATTR_BALUSTER_SPACING); }
            set { Write(ATTR_BALUSTER_SPACING, value); }
        }
    }


    [Serializable]
    public class FittingsDoc : XactDocContainer<FittingDoc>
    {
        /// <summary>
        /// FittingsDoc mirrors BalustersDoc, with FITTINGS as its element name and FittingDoc as
        /// its children.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FITTINGS");

        // methods
        public FittingsDoc()
            : base(TAG_NAME)
        {
        }

        public FittingsDoc(FittingsDoc peer)
            : base(peer)
        {
        }

        public FittingsDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        public FittingsDoc(SerializationInfo info, StreamingContext c)
            : base(info, c)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
    }


    [Serializable]
    public class FittingDoc : XactDocContained
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FITTING");
        internal static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("fittingType");
        internal static readonly XMLTag ATTR_NUM_FITTINGS = XMLTagStrings.GetTag("numFittings");

        // methods
        public FittingDoc()
            : base(TAG_NAME)
        {
        }

        public FittingDoc(FittingDoc peer)
            : base(peer)
        {
        }

        public FittingDoc(SerializationInfo info, StreamingContext c)
            : base(info, c)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Free text; this class does not check it against any list of fitting types.
        /// </summary>
        public string FittingType
        {
            get { return ReadString(ATTR_TYPE); }
            set { Write(ATTR_TYPE, value); }
        }

        /// <summary>
        /// A plain int count; nothing here rejects a negative value.
        /// </summary>
        public int NumFittings
        {
            get { return ReadInt(ATTR_NUM_FITTINGS); }
            set { Write(ATTR_NUM_FITTINGS, value); }
        }
    }
}

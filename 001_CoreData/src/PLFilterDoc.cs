using System.Collections;
using System.Runtime.Serialization;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    /// <summary>
    /// Wraps a custom price-list filter, whose children are phase docs, and which in turn hold item
    /// docs.
    /// </summary>
    [System.Reflection.DefaultMemberAttribute("Item")]
    public class PLFilterDoc : XactDoc, ISerializable, IEnumerable, VelroFenDocGetFirst<PLFilterPhaseDoc>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag(CxML.CUSTOM_PLFILTER);
        private static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag(CxML.version);
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag(CxML.name);
        private static readonly XMLTag ATTR_SYSTEM = XMLTagStrings.GetTag(CxML.isSys);
        private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag(CxML.type);
        private static readonly XMLTag ATTR_LAST_MODIFIED = XMLTagStrings.GetTag(CxML.lastModified);

        public PLFilterDoc() : base(TAG_ID)
        { }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        /// <summary>
        /// Copy Constructor - Copies from the peer
        /// </summary>
        public PLFilterDoc(PLFilterDoc peer) : base(peer) { }

        /// <summary>
        /// Reimplementation of XactDoc.EleTag
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return PLFilterDoc.TAG_ID; }
        }

        /// <summary>
        /// Gets the Version Attribute
        /// </summary>
        public int Version
        {
            // Version 0 or below makes CombineFilterDocs leave both docs untouched.
            get { return ReadInt(ATTR_VERSION); }
        }

        /// <summary>
        /// This function gets the first child of this doc type under the current doc.
        /// </summary>
        /// <param name="doc">The first child doc filled in if it exists</param>
        /// <returns>True if the first child doc of the appropriate type exists</returns>
        public bool GetFirst(out PLFilterPhaseDoc doc)
        {
            PLFilterPhaseDoc result = new PLFilterPhaseDoc();

            if (this.GetFirstChild(result))
            {
                doc = result;
                return true;
            }

            doc = null;
            return false;
        }

        /// <summary>
        /// This function gets the next child of the given child for this doc 
        /// under the parental doc.
        /// </summary>
        /// <param name="doc">The initial doc used to discover the next doc doc</param>
        /// <param name="nextDoc">The derived doc off of doc</param>
        /// <returns>True if the next doc of the same type exists</returns>
        public bool GetNext(PLFilterPhaseDoc doc, out PLFilterPhaseDoc nextDoc)
        {
            PLFilterPhaseDoc result = new PLFilterPhaseDoc();

            if (GetNextChild(doc, result))
            {
                nextDoc = result;
                return true;
            }

            nextDoc = null;
            return false;
        }

        /// <summary>
        /// This function reuses the derived doc to allow for faster enumeration of child docs
        /// This function will overwrite the given reused doc to create the next doc of child doc type.
        /// If the reused doc is the last then the function will return false and the reused doc will
        /// be invalid. If False is not returned then the reused doc will contain the next child doc.
        /// </summary>
        /// <param name="doc">The reused doc.</param>
        /// <returns>True if the next derived doc has a value; if false the reused doc is invalid/empty and the enumeration is completed</returns>
        public bool GetNext(ref PLFilterPhaseDoc doc)
        {
            return GetNext(doc, out doc);
        }

        /// <summary>
        /// This function produces an IEnumerator of the PLFilterPhaseDoc for the query 
        /// standard
        /// </summary>
        /// <returns>IEnumerator of the PLFilterPhaseDoc</returns>
        public IEnumerator GetEnumerator()
        {
            return new XactDocGetFirstNextEnumerator<PLFilterPhaseDoc>(this);
        }

        /// <summary>
        /// This function gets/sets the Name Attribute
        /// </summary>
        public string Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        /// <summary>
        /// This function sets/gets the system status on this custom PLFilter
        /// </summary>
		public bool IsSystem
		{
			get
			{
				// Only the exact lowercase text "true" counts as true; any other value or a
				// missing attribute reads as false.
				bool result = this.IsSys == "true";
				return result;
			}
			set
			{
				this.IsSys = value ? "true" : "false";
			}
		}

		/// <summary>
		/// This function writes the IsSys attribute
		/// </summary>
		private string IsSys
		{
			get { return ReadString(ATTR_SYSTEM); }
			set { Write(ATTR_SYSTEM, value); }
		}

        /// <summary>
        /// This function gets/sets the type of the custom filter
        /// </summary>
        public PLFilterTypeEnum Type
        {
            // The stored integer is cast without a range check, so an unknown number gives an enum
            // value that has no name.
            get { return (PLFilterTypeEnum)ReadInt(ATTR_TYPE); }
            set { Write(ATTR_TYPE, (int)value); }
        }

        /// <summary>
        /// This function is for merging together plm items from source to target
        /// </summary>
        /// <param name="plDoc1">The target doc: to recieve the combining of both target and source</param>
        /// <param name="plDoc2">The source doc used for merging</param>
        public static void CombineFilterDocs([NotNull]ref PLFilterDoc plDoc1, [NotNull]PLFilterDoc plDoc2)
        {
            // Nothing is merged unless both docs have a positive version.
            if (plDoc1.Version <= 0 || plDoc2.Version <= 0)
            { return; }

            PLFilterPhaseDoc phase1;
            PLFilterPhaseDoc phase2;
            PLFilterItemDoc pItem2;

            // Only the first phase of each doc is merged. If either doc has no phase, or the
            // source phase has no items, nothing happens.
            if (plDoc1.GetFirst(out phase1) && plDoc2.GetFirst(out phase2) && phase2.GetFirst(out pItem2))
            {
                do
                {
                    PLFilterItemDoc pItem1;
                    // Items are matched by ID. A source item whose ID already exists in the target
                    // is skipped, so duplicates are never added and the target's version of the
                    // item is kept.
                    if (!phase1.Get(pItem2.ID, out pItem1))
                    {
                        // Adds a copy of the source item, so the source doc is not changed.
                        pItem1 = new PLFilterItemDoc(pItem2);
                        phase1.Add(pItem1);
                    }
                }
                while (phase2.GetNext(ref pItem2));
            }
        }
    }
}

/*
 * Keeps a list of sublimit entries. Each entry has a feature name, single and aggregate amounts,
 * an integer id, and an absorb flag stored inverted as doNotAbsorb. SubLimitsDoc assigns ids by
 * scanning its children for the largest id and adding one. It finds entries by walking them with
 * GetFirst and GetNext. Every public navigation method builds a fresh SubLimitDoc wrapper for the
 * child it lands on, so the doc returned by one step is not reused by the next.
 */
using System;
using System.Collections;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class SubLimitDoc : XactDoc
	{
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ADD_SUBLIMIT");
        private static readonly XMLTag ATTR_FEATURE = XMLTagStrings.GetTag("feature");
        private static readonly XMLTag ATTR_SINGLE_AMOUNT = XMLTagStrings.GetTag("single");
        private static readonly XMLTag ATTR_AGGREGATE_AMOUNT = XMLTagStrings.GetTag("aggregate");
        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("sublimitid");
        private static readonly XMLTag ATTR_DO_NOT_ABSORB = XMLTagStrings.GetTag("doNotAbsorb");

        public SubLimitDoc()
            : base(TAG_NAME)
        {
        }

        public SubLimitDoc(SubLimitDoc peer)
            : base(peer)
        {
        }

        public SubLimitDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }


        public void Assign(SubLimitDoc peer)
		{
			base.Assign(peer);
		}

        [NotNull]
        public String Feature
        {
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadString(ATTR_FEATURE); }
            set { Write(ATTR_FEATURE, value); }
        }


        public Double SingleAmount
        {
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_double,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadDouble(ATTR_SINGLE_AMOUNT); }
            set { Write(ATTR_SINGLE_AMOUNT, value); }
        }


        public Double AggregateAmount
        {
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_double,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadDouble(ATTR_AGGREGATE_AMOUNT); }
            set { Write(ATTR_AGGREGATE_AMOUNT, value); }
        }

        public int ID
        {
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_integer,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadInt(ATTR_ID); }
            set { Write(ATTR_ID, value); }
        }

        /// <summary>
        /// The stored attribute is the negation of this value: setting true writes false to
        /// doNotAbsorb, and reading doNotAbsorb=true yields false.
        /// </summary>
        public bool AbsorbDeductible
        {
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_xbool,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return !ReadBool(ATTR_DO_NOT_ABSORB); }
            set { Write(ATTR_DO_NOT_ABSORB, !value); }
        }
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class SubLimitsDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<SubLimitDoc>
	{
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ADD_SUBLIMITS");

        public SubLimitsDoc()
            : base(TAG_NAME)
        {
        }

        public SubLimitsDoc(SubLimitsDoc peer)
            : base(peer)
        {
        }

        public SubLimitsDoc(XactDoc parent) :
            base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

	

        public void Assign(SubLimitsDoc peer)
        {
            base.Assign(peer);
        }
		/// <summary>
		/// Overwrites any ID the caller set with NextAvailID before appending, and returns that ID;
		/// Append does exactly the same.
		/// </summary>
		public int Add(SubLimitDoc subLimitDoc)
		{
			subLimitDoc.ID = NextAvailID;
            AppendChild(subLimitDoc);
			return subLimitDoc.ID;
		}

        /// <summary>
        /// Keeps the caller's ID as it is; nothing checks it against existing IDs, so with
        /// duplicates GetByID returns the first match.
        /// </summary>
        public void AddWithExistingID(SubLimitDoc subLimitDoc)
        {
            AppendChild(subLimitDoc);
        }

		public int Append(SubLimitDoc subLimitDoc)
		{
			subLimitDoc.ID = NextAvailID;
            AppendChild(subLimitDoc);
			return subLimitDoc.ID;
		}

		/// <summary>
		/// Removes only the first entry whose feature matches exactly; a feature that is not found
		/// changes nothing.
		/// </summary>
		public void Remove(string feature)
		{
			SubLimitDoc subLimitDoc;

			if(Get(feature, out subLimitDoc))
				Remove(subLimitDoc);
		}

		public void RemoveAll()
		{
            RemoveAllChildren();
		}
	
		public void Remove(SubLimitDoc doc)
		{
            RemoveChild(doc, null);
		}

		/// <summary>
		/// Checks nth against Count first, so an index at or above Count returns false with doc
		/// null instead of reaching the indexer.
		/// </summary>
		public bool GetNth(int nth, out SubLimitDoc doc)
		{
			if (nth < Count)
			{
				doc = this[nth];
				return doc != null;
			}

			doc = null;
			return false;
		}

		/// <summary>
		/// Compares ordinally, so matching is case-sensitive: "Jewelry" does not match "jewelry".
		/// On a miss, GetNext leaves doc null, so callers get false and a null doc; an empty list
		/// gives the same result through GetFirst.
		/// </summary>
		public bool Get(string feature, out SubLimitDoc doc)
		{
			if (GetFirst(out doc))
			{
				do
				{
					string s = doc.Feature;
					var i = string.Compare(s, feature, StringComparison.Ordinal);

					if(i == 0)
						return true;
				} while(GetNext(ref doc));
			}

			return false;
		}

        /// <summary>
        /// Linear scan that returns the first entry with the given id; as with Get, doc is null
        /// when nothing matches.
        /// </summary>
        public bool GetByID(int id, out SubLimitDoc doc)
        {
            if (GetFirst(out doc))
            {
                do
                {
                    if(id == doc.ID) 
                        return true;
                } while (GetNext(ref doc));
            }

            return false;
        }

		public int Count
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return GetChildCount(); }
        }

        /// <summary>
        /// Starts at 0, keeps the largest child ID, then adds one. For example, IDs 3, 7 and 5 give
        /// 8, an empty list gives 1, and negative IDs never push the result below 1. The same
        /// wrapper is passed as both current and next child to step through the children. checked
        /// makes an existing ID of int.MaxValue throw OverflowException instead of wrapping.
        /// </summary>
        private int NextAvailID
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                var nextId = 0;
                var subLimitDoc = new SubLimitDoc();
                if (GetFirstChild(subLimitDoc))
                {
                    do
                    {
                        var i = subLimitDoc.ID;
                        if (i > nextId)
                            nextId = i;
                    } while (GetNextChild(subLimitDoc, subLimitDoc));
                }
                return checked(nextId + 1);
            }
        }


		#region IEnumerable Members

		/// <summary>
		/// Enumeration is handed to XactDocGetFirstNextEnumerator over this doc; because
		/// IEnumerator is non-generic, foreach items arrive typed as object.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return new XactDocGetFirstNextEnumerator<SubLimitDoc>(this);
		}

		#endregion

        #region VelroFenDocGetFirst<SubLimitDoc> Members

        public bool GetFirst(out SubLimitDoc doc)
        {
            var child = new SubLimitDoc();
            if (GetFirstChild(child))
            {
                doc = child;
                return true;
            }

            doc = null;
            return false;
        }

        /// <summary>
        /// Returns null rather than throwing when GetNthChild finds no child at n.
        /// </summary>
        public SubLimitDoc this[int n]
        {
            [SchemaMethod(ExcludeFromSchema=true)]
            get
            {
                var doc = new SubLimitDoc();

                if (GetNthChild(n, doc))
                    return doc;

                return null;
            }
        }

        public bool GetNext(SubLimitDoc doc, out SubLimitDoc nextDoc)
        {
            var child = new SubLimitDoc();
            if (GetNextChild(doc, child))
            {
                nextDoc = child;
                return true;
            }

            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Replaces doc with a new wrapper for the next child; at the end it returns false and sets
        /// doc to null, which is how the loops in Get and GetByID stop.
        /// </summary>
        public bool GetNext(ref SubLimitDoc doc)
        {
            return GetNext(doc, out doc);
        }

        public bool GetLast(out SubLimitDoc doc)
        {
            var child = new SubLimitDoc();
            if (GetLastChild(child))
            {
                doc = child;
                return true;
            }

            doc = null;
            return false;
        }

        public bool GetPrev(SubLimitDoc doc, out SubLimitDoc prevDoc)
        {
            var child = new SubLimitDoc();
            if (GetPrevChild(doc, child))
            {
                prevDoc = child;
                return true;
            }

            prevDoc = null;
            return false;
        }

        /// <summary>
        /// Backward counterpart of GetNext(ref): doc becomes a wrapper for the previous child, or
        /// null when there is none before it.
        /// </summary>
        public bool GetPrev(ref SubLimitDoc doc)
        {
            return GetPrev(doc, out doc);
        }

        #endregion
    }
}

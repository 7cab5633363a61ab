namespace Core.Sys.AB
{
    using Core.Sys.ScaledXML;
    using Core.Sys.XactDocs;
    using Core.Sys.NoRes;
    using Jalterel.Core.Project.ABSymbolTree3Doc;

    /// <summary>
    /// The root XPERT_VARS element. It holds the top-level plain and iterated variables of the
    /// questionnaire answers.
    /// </summary>
    [SchemaElement]
    public class ABSymbolTree3Doc : XactDoc, IABSymbolTree3Doc
    {
        /// <summary>
        /// This is the default root tag. The tagID and tagName constructors can override it.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XPERT_VARS");

        /// <summary>
        /// Returns a new list wrapper on each access, so two reads of the property are distinct
        /// objects over the same children. The list only sees children whose tag is XPERT_VAR.
        /// </summary>
        public System.Collections.Generic.IList<Jalterel.Core.Project.ABSymbolTree3Doc.IXpertVarDoc> XpertVarItems => new XactDocListWithCheckTag<IXpertVarDoc, XpertVarDoc>(this);
        /// <summary>
        /// Returns a detached XPERT_VAR. It is not added to this tree until the caller inserts it.
        /// </summary>
        public Jalterel.Core.Project.ABSymbolTree3Doc.IXpertVarDoc CreateXpertVarItem()
        {
            return new XpertVarDoc();
        }

        /// <summary>
        /// Like XpertVarItems, this builds a fresh wrapper on every read, and it only sees children
        /// tagged ITERATED_XPERT_VAR.
        /// </summary>
        public System.Collections.Generic.IList<Jalterel.Core.Project.ABSymbolTree3Doc.IIteratedXpertVarDoc> IteratedXpertVarItems => new XactDocListWithCheckTag<IIteratedXpertVarDoc, IteratedXpertVarDoc>(this);

        /// <summary>
        /// This is a plain flag with no logic behind it. Nothing shown in this class reads or sets
        /// it.
        /// </summary>
        public bool DeleteIndexedAnswerCalled { get; set; }

        public Jalterel.Core.Project.ABSymbolTree3Doc.IIteratedXpertVarDoc CreateIteratedXpertVarItem()
        {
            return new IteratedXpertVarDoc();
        }


        public ABSymbolTree3Doc() : base(ABSymbolTree3Doc.TAG_NAME)
        {
        }

        public ABSymbolTree3Doc(XMLTag tagID) : base(tagID)
        {
        }

        public ABSymbolTree3Doc([NotNull] ABSymbolTree3Doc peer) : base(peer)
        {
        }

        public ABSymbolTree3Doc([NotNull] XactDoc parent, [NotNull]string tagName) : this(parent, XMLTagStrings.GetTag(tagName))
        {
        }

        public ABSymbolTree3Doc([NotNull] XactDoc parent, XMLTag tagID) : base(parent, tagID)
        {
        }

        /// <summary>
        /// Returns the tag the instance was built with rather than a fixed tag, so a tree made
        /// through the tagID or tagName constructors keeps its own element name.
        /// </summary>
        protected override XMLTag EleTag => base.DocTag;

        public void Assign([NotNull] ABSymbolTree3Doc peer)
        {
            // AssignKeepOrigTag copies the peer's content while this document keeps its current
            // tag. That matters because EleTag depends on DocTag.
            base.AssignKeepOrigTag(peer);
        }
    }



    /// <summary>
    /// An ITERATED_XPERT_VAR element with a name and an enum flag. Its IXV_VALUE children each hold
    /// one value of the variable.
    /// </summary>
    internal sealed class IteratedXpertVarDoc : XactDoc, IIteratedXpertVarDoc
    {
#pragma warning disable RCS1159 // Use EventHandler<T>.
#pragma warning disable RCS1213 // Remove unused member declaration.
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITERATED_XPERT_VAR");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_ENUM_NAME = XMLTagStrings.GetTag("enumName");
#pragma warning restore RCS1213 // Remove unused member declaration.
#pragma warning restore RCS1159 // Use EventHandler<T>.

        public IteratedXpertVarDoc() : base(TAG_NAME)
        {
        }
        /// <summary>
        /// The int overload passes straight to the base constructor. The same pattern appears on
        /// every document type here.
        /// </summary>
        public IteratedXpertVarDoc(int empty) : base(empty)
        {
        }
        public IteratedXpertVarDoc([NotNull] IteratedXpertVarDoc peer) : base(peer)
        {
        }

        protected override XMLTag EleTag => IteratedXpertVarDoc.TAG_NAME;

        public string Name
        {
            get { return base.ReadString(ATTR_NAME); }
            set { base.Write(ATTR_NAME, value); }
        }

        public bool IsEnum
        {
            // The enumName attribute is read as a bool here, so the flag shares its attribute name
            // with a tag that sounds like a name.
            get { return ReadBool(ATTR_ENUM_NAME); }
            set { Write(ATTR_ENUM_NAME, value); }
        }

        /// <summary>
        /// Appends at the end, so the new value becomes the last one visited by GetFirst/GetNext
        /// and takes the highest index in Get.
        /// </summary>
        public void Add([NotNull] IXV_ValueDoc doc)

        {
            AppendChild(doc);
        }

        /// <summary>
        /// Gets the nth child that matches the tag name.
        /// </summary>
        /// <param name="n">Zero based index</param>
        /// <param name="doc">Destination of the result if not-null</param>
        /// <returns>True if a child was found, false otherwise</returns>
        public bool Get(int n, [NotNull] IXV_ValueDoc doc)
        {
            // The index counts only children tagged IXV_VALUE, so other children do not shift it.
            return GetNthChildCheckTag(n, doc);
        }

        /// <summary>
        /// Determines whether [has first] [the specified document].
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <returns>True if there is a child</returns>
        public bool GetFirst([NotNull] IXV_ValueDoc doc)
        {
            return GetFirstChildCheckTag(doc);
        }

        /// <summary>
        /// Determines whether [has next] [the specified document].
        /// </summary>
        /// <param name="doc">Input document</param>
        /// <param name="nextDoc">The next document.</param>
        /// <returns>True if there is the next child</returns>
        public bool GetNext([NotNull] IXV_ValueDoc doc, [NotNull] IXV_ValueDoc nextDoc)
        {
            return GetNextChildCheckTag(doc, nextDoc);
        }

        /// <summary>
        /// Returns a detached IXV_VALUE that the caller must add itself.
        /// </summary>
        public IIXV_ValueDoc CreateItem()
        {
            return new IXV_ValueDoc();
        }

        /// <summary>
        /// The wrapper is built once and cached, unlike the per-access lists on the other
        /// documents. It is dropped in DestroySubElements so that it never outlives the elements it
        /// wraps.
        /// </summary>
        public System.Collections.Generic.IList<IIXV_ValueDoc> Items
        {
            get
            {
                if (_iteratedXpertVarDoc == null)
                {
                    _iteratedXpertVarDoc = new XactDocList<IIXV_ValueDoc, IXV_ValueDoc>(this);
                }
                return _iteratedXpertVarDoc;
            }
        }

        protected override void DestroySubElements()
        {
            // Clearing the cache means the next read of Items builds a new list over the current
            // elements.
            _iteratedXpertVarDoc = null;
        }

        private XactDoc.XactDocList<IIXV_ValueDoc, IXV_ValueDoc> _iteratedXpertVarDoc;
    }

    /// <summary>
    /// IXV_VALUE
    /// </summary>
    internal sealed class IXV_ValueDoc : XactDoc, IIXV_ValueDoc
    {
#pragma warning disable RCS1159 // Use EventHandler<T>.
#pragma warning disable RCS1213 // Remove unused member declaration.
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("IXV_VALUE");
        private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
        private static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");

        public System.Collections.Generic.IList<IXpertVarDoc> XpertVarItems => new XactDocListWithCheckTag<IXpertVarDoc, XpertVarDoc>(this);

        public IXpertVarDoc CreateXpertVarItem()
        {
            return new XpertVarDoc();
        }

        public System.Collections.Generic.IList<IIteratedXpertVarDoc> IteratedXpertVarItems => new XactDocListWithCheckTag<IIteratedXpertVarDoc, IteratedXpertVarDoc>(this);

        public IIteratedXpertVarDoc CreateIteratedXpertVarItem()
        {
            return new IteratedXpertVarDoc();
        }
#pragma warning restore RCS1213 // Remove unused member declaration.
#pragma warning restore RCS1159 // Use EventHandler<T>.

        public IXV_ValueDoc() : base(TAG_ID)
        {
        }
        public IXV_ValueDoc(int empty) : base(empty)
        {
        }
        public IXV_ValueDoc([NotNull] IXV_ValueDoc peer) : base(peer)
        {
        }

        protected override XMLTag EleTag => IXV_ValueDoc.TAG_ID;

        /// <summary>
        /// The value is stored as a pair of attributes: "type" records the runtime type and "value"
        /// holds the data, so ReadObject can rebuild the original type.
        /// </summary>
        public object Value
         {
            get { return base.ReadObject(ATTR_TYPE, ATTR_VALUE); }
            set { base.Write(ATTR_TYPE, ATTR_VALUE, value); }
        }

            /// <summary>
            /// Works through a scratch IteratedXpertVarDoc that receives the parent. If this value
            /// has no parent, the call returns false and the GetNext call never runs.
            /// </summary>
            public bool GetNextSibling([NotNull] IXV_ValueDoc doc)
        {
            IteratedXpertVarDoc parent = new IteratedXpertVarDoc();
            // The && short-circuits, so GetNext only runs once the parent has been loaded into the
            // scratch document.
            return base.GetParent(parent) && parent.GetNext(this, doc);
        }

        public bool GetParent([NotNull] IteratedXpertVarDoc parent)
        {
            return base.GetParent(parent);
        }

        public void Add([NotNull] XpertVarDoc doc)
        {
            AppendChild(doc);
        }

        public void Remove(XpertVarDoc doc)
        {
            RemoveChild(doc);
        }

        /// <summary>
        /// Determines whether [has first] [the specified document].
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <returns>True if there is a child</returns>
        public bool GetFirst([NotNull] XpertVarDoc doc)
        {
            return GetFirstChildCheckTag(doc);
        }

        /// <summary>
        /// Determines whether [has next] [the specified document].
        /// </summary>
        /// <param name="doc">Input document</param>
        /// <param name="nextDoc">The next document.</param>
        /// <returns>True if there is the next child</returns>
        public bool GetNext([NotNull] XpertVarDoc doc, [NotNull] XpertVarDoc nextDoc)
        {
            return GetNextChildCheckTag(doc, nextDoc);
        }

        public void Add([NotNull] IteratedXpertVarDoc doc)
        {
            AppendChild(doc);
        }

        /// <summary>
        /// Determines whether [has first] [the specified document].
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <returns>True if there is a child</returns>
        public bool GetFirst([NotNull] IteratedXpertVarDoc doc)
        {
            return GetFirstChildCheckTag(doc);
        }

        /// <summary>
        /// Determines whether [has next] [the specified document].
        /// </summary>
        /// <param name="doc">Input document</param>
        /// <param name="nextDoc">The next document.</param>
        /// <returns>True if there is the next child</returns>
        public bool GetNext([NotNull] IteratedXpertVarDoc doc, [NotNull] IteratedXpertVarDoc nextDoc)
        {
            return GetNextChildCheckTag(doc, nextDoc);
        }

        public bool GetPrev([NotNull] IteratedXpertVarDoc doc, [NotNull] IteratedXpertVarDoc prevDoc)
        {
            return GetPrevChildCheckTag(doc, prevDoc);
        }

        public void RemoveSelf()
        {
            // Passes false to the base RemoveSelf overload.
            RemoveSelf(false);
        }
    }

    /// <summary>
    /// XPERT_VAR element.
    /// </summary>
    internal sealed class XpertVarDoc : XactDoc, IXpertVarDoc
    {
#pragma warning disable RCS1159 // Use EventHandler<T>.
#pragma warning disable RCS1213 // Remove unused member declaration.
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XPERT_VAR");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_ENUM_NAME = XMLTagStrings.GetTag("enumName");
        private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
        private static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");
#pragma warning restore RCS1213 // Remove unused member declaration.
#pragma warning restore RCS1159 // Use EventHandler<T>.
        public XpertVarDoc() : base(TAG_ID)
        {
        }
        public XpertVarDoc(int empty) : base(empty)
        {

        }
        public XpertVarDoc([NotNull] XpertVarDoc peer) : base(peer)
        {
        }

        /// <summary>
        /// Creates the element under the given parent with the XPERT_VAR tag.
        /// </summary>
        public XpertVarDoc([NotNull] XactDoc parent) : base(parent,TAG_ID)
        {
        }

        public System.Collections.Generic.IList<IXpertVarDoc> XpertVarItems => new XactDocListWithCheckTag<IXpertVarDoc, XpertVarDoc>(this);

        public System.Collections.Generic.IList<IIteratedXpertVarDoc> IteratedXpertVarItems => new XactDocListWithCheckTag<IIteratedXpertVarDoc, IteratedXpertVarDoc>(this);

        public IXpertVarDoc CreateXpertVarItem()
        {
            return new XpertVarDoc();
        }

        public IIteratedXpertVarDoc CreateIteratedXpertVarItem()
        {
            return new IteratedXpertVarDoc();
        }

        public string Name
        {
            get { return base.ReadString(ATTR_NAME); }
            set { base.Write(ATTR_NAME, value); }
        }

        public bool IsEnum
        {
            // The enumName attribute is read and written as a bool, the same as on
            // IteratedXpertVarDoc.
            get { return base.ReadBool(ATTR_ENUM_NAME); }
            set { base.Write(ATTR_ENUM_NAME, value); }
        }

        public object Value
        {
            // This uses the same type/value attribute pair as IXV_ValueDoc.Value.
            get { return base.ReadObject(ATTR_TYPE, ATTR_VALUE); }
            set { base.Write(ATTR_TYPE, ATTR_VALUE, value); }
        }

        protected override XMLTag EleTag => XpertVarDoc.TAG_ID;

        public void RemoveSelf()
        {
            // Passes false to the base RemoveSelf overload, the same as IXV_ValueDoc.RemoveSelf.
            RemoveSelf(false);
        }

        /// <summary>
        /// Accepts any XactDoc, since an XPERT_VAR can sit under the root, under an IXV_VALUE, or
        /// under another XPERT_VAR.
        /// </summary>
        public bool GetParent([NotNull] XactDoc parent)
        {
            return base.GetParent(parent);
        }
        public void Add([NotNull] XpertVarDoc doc)
        {
            AppendChild(doc);
        }

        public void Remove(XpertVarDoc doc)
        {
            RemoveChild(doc);
        }

        /// <summary>
        /// Gets the nth child that matches the tag name.
        /// </summary>
        /// <param name="n">Zero based index</param>
        /// <param name="doc">Destination of the result if not-null</param>
        /// <returns>True if a child was found, false otherwise</returns>
        public bool Get(int n, [NotNull] XpertVarDoc doc)
        {
            // The index counts only XPERT_VAR children and skips any ITERATED_XPERT_VAR siblings.
            return GetNthChildCheckTag(n, doc);
        }

        /// <summary>
        /// Determines whether [has first] [the specified document].
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <returns>True if there is a child</returns>
        public bool GetFirst([NotNull] XpertVarDoc doc)
        {
            return GetFirstChildCheckTag(doc);
        }

        /// <summary>
        /// Determines whether [has next] [the specified document].
        /// </summary>
        /// <param name="doc">Input document</param>
        /// <param name="nextDoc">The next document.</param>
        /// <returns>True if there is the next child</returns>
        public bool GetNext([NotNull] XpertVarDoc doc, [NotNull] XpertVarDoc nextDoc)
        {
            return GetNextChildCheckTag(doc, nextDoc);
        }

        public bool GetPrev([NotNull] XpertVarDoc doc, [NotNull] XpertVarDoc prevDoc)
        {
            return GetPrevChildCheckTag(doc, prevDoc);
        }

        public void Add([NotNull] IteratedXpertVarDoc doc)
        {
            AppendChild(doc);
        }

        public void Remove(IteratedXpertVarDoc doc)
        {
            RemoveChild(doc);
        }

        /// <summary>
        /// Gets the nth child that matches the tag name.
        /// </summary>
        /// <param name="n">Zero based index</param>
        /// <param name="doc">Destination of the result if not-null</param>
        /// <returns>True if a child was found, false otherwise</returns>
        public bool Get(int n, [NotNull] IteratedXpertVarDoc doc)
        {
            // The index counts only ITERATED_XPERT_VAR children. For example, with children
            // XPERT_VAR, ITERATED_XPERT_VAR, ITERATED_XPERT_VAR, index 1 returns the third child.
            return GetNthChildCheckTag(n, doc);
        }

        /// <summary>
        /// Determines whether [has first] [the specified document].
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <returns>True if there is a child</returns>
        public bool GetFirst([NotNull] IteratedXpertVarDoc doc)
        {
            return GetFirstChildCheckTag(doc);
        }

        /// <summary>
        /// Determines whether [has next] [the specified document].
        /// </summary>
        /// <param name="doc">Input document</param>
        /// <param name="nextDoc">The next document.</param>
        /// <returns>True if there is the next child</returns>
        public bool GetNext([NotNull] IteratedXpertVarDoc doc, [NotNull] IteratedXpertVarDoc nextDoc)
        {
            return GetNextChildCheckTag(doc, nextDoc);
        }

        public bool GetPrev([NotNull] IteratedXpertVarDoc doc, [NotNull] IteratedXpertVarDoc prevDoc)
        {
            return GetPrevChildCheckTag(doc, prevDoc);
        }
    }
}

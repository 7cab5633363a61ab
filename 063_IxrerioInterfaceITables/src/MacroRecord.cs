namespace Ixrerio.Interface.ITables {
    using Core.Interface.IDatabase;
    using Core.Sys.XactDocs;
    using System;
    using System.Runtime.Serialization;
    using Jalterel.Core.Pricelist;
    using Ixrerio.Data.ProjDoc;

    /// <summary>Descriptive information for the macro selection item.</summary>
    public class MacroRecord : MacroSelectionItem
    {
        #region Fields

        /// <summary>The document.</summary>
        private MacroDoc _doc;

        #endregion

        #region Constructor

        /// <summary>Initializes a new instance of the MacroRecord class.</summary>
        public MacroRecord()
        {
        }

        /// <summary>
        /// Initializes a new instance of the MacroRecord class.
        /// </summary>
        /// <param name="peer">Peer used for copying.</param>
        public MacroRecord(MacroRecord peer) : base(peer)
        {
            // The document is deep-copied so the two records never share one MacroDoc.
            if (peer != null && peer._doc != null)
                _doc = new MacroDoc(peer._doc);
        }

        /// <summary>
        /// Initializes a new instance of the MacroRecord class.
        /// </summary>
        /// <param name="key">Key of the macro.</param>
        /// <param name="doc">The XActDocs document.</param>
        public MacroRecord(MacroKey key, MacroDoc doc) : base(key, null, null, null)
        {
            // A null document is ignored, leaving the name from the key and the other fields null.
            LoadFromDoc(doc);
        }

        /// <summary>Gets or sets the document.</summary>
        public MacroDoc Doc
        {
            // With no document, one is built on first read from the current field values and then
            // kept.
            get => _doc ?? (_doc = GetDocFromProperties());
            set => LoadFromDoc(value);
        }

        /// <summary>Gets the macro name.</summary>
        [DataMember]
        public override string Name
        {
            get
            {
                // Once a document is attached it holds the true value, and the base field may be
                // stale.
                if (_doc != null)
                    return _doc.Code;
                return base.Name;
            }
            set
            {
                base.Name = value;
                // Setting any of these properties goes through Doc, which builds a document if
                // none exists, so fields and document stay in step.
                Doc.Code = value;
            }
        }

        /// <summary>Gets a message describing the desc.</summary>
        [DataMember]
        public override string Desc
        {
            get
            {
                if (_doc != null)
                    return _doc.Desc;
                return base.Desc;
            }
            set
            {
                base.Desc = value;
                Doc.Desc = value;
            }
        }

        /// <summary>Gets the macro category.</summary>
        [DataMember]
        public override string Category
        {
            get
            {
                if (_doc != null)
                    return _doc.Category;
                return base.Category;
            }
            set
            {
                base.Category = value;
                Doc.Category = value;
            }
        }

        /// <summary>Gets the macro type.</summary>
        [DataMember]
        public override string Type
        {
            get
            {
                if (_doc != null)
                    return _doc.Type;
                return base.Type;
            }
            set
            {
                // An unchanged type returns early, so it never forces a document to be built.
                if (value == Type)
                    return;
                base.Type = value;
                Doc.Type = value;
            }
        }

        #endregion

        #region Overrides

        /// <inheritdoc />
        public override int Compare(ITableKey other, FieldsToCompareEnum fields,
            StringComparison comparisonType = StringComparison.Ordinal)
        {
            if (fields == FieldsToCompareEnum.Data)
            {
                var data = other as MacroRecord;
                if (data == null)
                    return 1; //not a macro record at all

                //compare the docs
                int check = InstanceKey.CompareXactDocs(_doc, data._doc);
                if (check != 0)
                    return check;
            }

            return base.Compare(other, fields, comparisonType);
        }

        #endregion

        #region Public Methods

        /// <summary>Serialize this object to the database.</summary>
        /// <param name="data">[out] The serialized byte array.</param>
        /// <param name="reason">[opt,out] The reason string if we are unable to serialize.</param>
        /// <returns>True if able to serialize, data is the object.</returns>
        public bool ToData(out MacroDocData data, out string reason)
        {
            byte[] bytes;
            // Saving goes through Doc, so a record with no document saves one built from its
            // fields.
            if (!Doc.Save(out bytes, true))
            {
                data = null;
                reason = Core.Data.Res.RS.COULD_NOT_SAVE_XML;
                return false;
            }

            data = new MacroDocData(this, bytes);
            reason = null;
            return true;
        }

        /// <summary>Loads this object from the database.</summary>
        /// <param name="data">[in] The serialized byte array sfrom the database.</param>
        /// <param name="reason">[opt,out] The reason string if we are unable to serialize.</param>
        /// <returns>True if able to serialize, data is the object.</returns>
        public bool FromData(MacroDocData data, out string reason)
        {
            // The type is set before the bytes load, which may build a document from the fields
            // first.
            Type = data.Type;
            if (!Doc.Load(data.DocBytes, true))
            {
                reason = Doc.LastErrorMsg;
                return false;
            }

            // Key fields are copied last, after the document load succeeded; on failure they stay
            // unchanged.
            LoadFrom(data);
            reason = null;
            return true;
        }

        #endregion

        #region Private Methods

        /// <summary>Loads the from document.</summary>
        /// <param name="doc">The document.</param>
        public void LoadFromDoc(MacroDoc doc)
        {
            // A null document leaves the current fields and document unchanged.
            if (doc == null)
                return;
            // Writes the backing fields and base name directly, since the property setters would
            // write back into the old document.
            base.Name = doc.Code;
            _desc = doc.Desc;
            _category = doc.Category;
            _type = doc.Type;

            _doc = doc;
        }

        /// <summary>The document from properties.</summary>
        private MacroDoc GetDocFromProperties()
        {
            var d = new MacroDoc();
            LoadDocFromProperties(d);
            return d;
        }

        /// <summary>Load document from properties.</summary>
        /// <param name="doc">The document.</param>
        private void LoadDocFromProperties(MacroDoc doc)
        {
            doc.Code = Name;
            doc.Desc = Desc;
            doc.Category = Category;
            doc.Type = Type;
        }

        #endregion

        #region static methods to support Model Elements

        /// <summary>Determine if the categories are in the filter.</summary>
        /// <param name="categories">  The categories.</param>
        /// <param name="filter">The filter.</param>
        /// <returns>True if it succeeds, false if it fails.</returns>
        public static bool IsInFilter(LabelFilters categories, LabelFilters filter)
        {
            // WhereAmI also matches any macro that carries no sketch category.
            if (filter == LabelFilters.WhereAmI &&
                (LabelFilters.AllSketch & categories) == LabelFilters.Undefined)
                return true;

            // Otherwise the macro matches when it shares at least one flag with the filter.
            return (categories & filter) != LabelFilters.Undefined;
        }

        /// <summary>Determine if the macro is in the filter.</summary>
        /// <param name="filter">The filter.</param>
        /// <returns>True if it succeeds, false if it fails.</returns>
        public bool IsInFilter(LabelFilters filter)
        {
            // Without a loaded document the macro has no categories, so only the WhereAmI rule can
            // match.
            var categories = _doc == null ? LabelFilters.Undefined : _doc.Categories;
            return IsInFilter(categories, filter);
        }

        #endregion
    }
}

// Stand-in for Lucene.Net 3.x Documents.Document and Documents.Field, for this project (see Compat.cs).
extern alias L48;
using System;
using System.Collections.Generic;
using LD = L48::Lucene.Net.Documents;
using LI = L48::Lucene.Net.Index;

#if MOBILE_LUCENE
namespace Mobile.Lucene.Net.Documents
#else
namespace Lucene.Net.Documents
#endif
{
    /// <summary>
    /// Fields to index, or the stored fields of a hit. The document boost (gone in 4.8) is folded into
    /// the norms of each indexed field when the document is added.
    /// </summary>
    public sealed class Document
    {
        internal readonly LD.Document Inner;
        private readonly List<Field> _fields = new List<Field>();
        private float _boost = 1.0f;

        public Document()
        {
            Inner = new LD.Document();
        }

        internal Document(LD.Document inner)
        {
            Inner = inner;
        }

        public float Boost
        {
            get { return _boost; }
            set { _boost = value; }
        }

        public void SetBoost(float boost)
        {
            _boost = boost;
        }

        public void Add(Field field)
        {
            _fields.Add(field);
            Inner.Add(field.Inner);
        }

        /// <summary>First stored value of the field, or null.</summary>
        public string Get(string name)
        {
            return Inner.Get(name);
        }

        /// <summary>Sets each indexed field with norms to the document boost, as 3.x multiplied it into the norm.</summary>
        internal LD.Document ForIndexing()
        {
            foreach (Field field in _fields)
            {
                LI.IIndexableFieldType type = field.Inner.IndexableFieldType;
                if (type.IsIndexed && !type.OmitNorms)
                    field.Inner.Boost = _boost;
            }
            return Inner;
        }

        public override string ToString()
        {
            return Inner.ToString();
        }
    }

    /// <summary>A named string value, stored and/or indexed (as one term or analyzed into tokens).</summary>
    public sealed class Field
    {
        public enum Store
        {
            YES,
            NO,
        }

        public enum Index
        {
            NO,
            ANALYZED,
            NOT_ANALYZED,
        }

        internal readonly LD.Field Inner;

        /// <summary>
        /// Throws ArgumentNullException for a null name or value, and ArgumentException for a field that is
        /// neither stored nor indexed.
        /// </summary>
        public Field(string name, string value, Store store, Index index)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            if (value == null)
                throw new ArgumentNullException("value");
            if (store == Store.NO && index == Index.NO)
                throw new ArgumentException("it doesn't make sense to have a field that is neither indexed nor stored");
            var type = new LD.FieldType
            {
                IsStored = store == Store.YES,
                IsIndexed = index != Index.NO,
                IsTokenized = index == Index.ANALYZED,
                OmitNorms = false,
            };
            type.Freeze();
            Inner = new LD.Field(name, value, type);
        }
    }
}

/*
 * Provides a base for instance tables that hold typed entries with a code, a description and a
 * binary payload. Subclasses supply the key conditions and the raw byte lookup. This layer adds a
 * read that loads those bytes into an XactDoc. It also adds writes that store the instance number
 * in column 0 alongside type, code, description and payload, compressing a document first when one
 * is given.
 */
using System;
using Core.Db.Database;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Core.Sys.Zip;

namespace Core.Db.Tables
{
    [Serializable]
    public abstract class BaseInstanceData<EnumType> : InstanceTable
    {
        protected EnumType[] _types;

        protected BaseInstanceData([NotNull] InstanceTable t) : base(t)
        {
        }

        protected BaseInstanceData([NotNull] TableLayout layout,
                                   [CanBeNull] Core.Db.Database.Database database,
                                   [CanBeNull] string owner,
                                   int instance)
            : base(layout, database, owner, instance)
        {
        }

        protected abstract WhereConditions GetWhereConditions(EnumType type, [CanBeNull] string code);
        public abstract bool Get(EnumType type, [CanBeNull] string code, out string desc, out byte[] bytes);

        /// <summary>
        /// Returns false with a null doc when the raw lookup fails; otherwise the result is whether
        /// the bytes loaded, and doc is non-null even when loading fails.
        /// </summary>
        public bool Get(EnumType type, [CanBeNull] string code, out string desc, out XactDoc doc)
        {
            byte[] bytes;
            if (!Get(type, code, out desc, out bytes))
            {
                doc = null;
                return false;
            }

            doc = new XactDoc();
            return doc.Load(bytes, true);
        }

        public bool Add(string type, string code, string desc, byte[] bytes)
        {
            ColumnValue[] values = {
                                       new ColumnValue(0, Instance),
                                       new ColumnValue(1, type), new ColumnValue(2, code),
                                       new ColumnValue(3, desc), new ColumnValue(4, bytes)
                                   };
            return Insert(values);
        }

        public bool Add(string type, string code, string desc, [NotNull] XactDoc doc)
        {
            byte[] bytes;
            // Column 4 is the same payload column the byte overload fills; if compression fails
            // nothing is inserted.
            if (!CompressDoc(doc, 4, out bytes))
            {
                return false;
            }

            return Add(type, code, desc, bytes);
        }

        public override int InstanceColumn => 0;
    }
}

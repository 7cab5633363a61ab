/*
 * Holds a fixed description of a named index: its column array and unique and primary flags, set
 * once in the constructor, with the name formatted on request through Server.GetName.
 */
using System;

using Core.Sys;

namespace Core.Db.Database {
    [Serializable]
    public class Index {
        private readonly Column[] _columns;
        private readonly bool _isUnique;
        private readonly bool _isPrimary;
        [NotNull]
        private readonly string _indexName;

        public Index([NotNull] string indexName, Column[] columns, bool isUnique, bool isPrimary) {
            _indexName = indexName;
            _columns = columns;
            _isPrimary = isPrimary;
            // A primary index always counts as unique, so isUnique false with isPrimary true still
            // gives Unique true.
            _isUnique = isUnique ? true : isPrimary;
        }

        public bool Unique {
            get { return _isUnique; }
        }

        public bool Primary {
            get { return _isPrimary; }
        }

        public Column[] Columns {
            get { return _columns; }
        }

        [NotNull]
        public string GetName(Core.Interface.IDatabase.NameStyleEnum style) {
            return Server.GetName(_indexName, style);
        }

    }
}

using System;
using Core.Interface.IDatabase;

using Core.Sys.NoRes;

using Core.Data.Res;

namespace Core.Db.Database
{
	/// <summary>
	/// This class is used to define an index of a table.  An index has a name, a list of columns, and should specify whether the index is
	/// a unique index or not (though a unique index is specified automatically by specifying that an index is the Primary index).
	/// </summary>
	[Serializable]
	public class Index
	{
        private readonly Column[] _columns;
        private readonly bool _isUnique;
        private readonly bool _isPrimary;
        [NotNull]
        private readonly string _indexName;

		#region Constructor
		/// <summary>
		/// Normal constructor
		/// </summary>
		/// <param name="indexName">name of the index</param>
		/// <param name="columns">columns referenced by the index</param>
		/// <param name="isUnique">true if this is a unique index</param>
		/// <param name="isPrimary">true if this is the primary index</param>
		public Index([NotNull] string indexName, Column[] columns, bool isUnique, bool isPrimary)
		{
			_indexName = indexName;
			_columns = columns;
			_isPrimary = isPrimary;
			// A primary index is always unique. For example, isUnique false with isPrimary true
			// gives Unique true.
			_isUnique = isUnique || isPrimary;
		}
		#endregion Constructor

		#region Public properties

		/// <summary>See if the index is unique.  This value is specified in the constructor to the class, but will return true if Primary returns true.</summary>
		public bool Unique
		{
			get { return _isUnique; }
		}
		/// <summary>See if the index is a primary index.  This value is specified in the constructor to the class.</summary>
		public bool Primary
		{
			get { return _isPrimary; }
		}
		/// <summary>The columns referenced by the index.  This value is specified in the constructor to the class.</summary>
		public Column[] Columns
		{
			get { return _columns; }
		}
        #endregion Public properties

        #region Public functions
		/// <summary>
		/// Returns the name of the index, depending on the specified name style.
		/// </summary>
		/// <param name="style">the name style to get the name for</param>
		/// <returns>the name of the index in the specified syntax</returns>
		[NotNull]
		public string GetName(NameStyleEnum style)
		{
			// Index names follow the same style rules as server names, so the Security and Login
			// styles return lower case.
			return Server.GetName(_indexName, style);
		}
		#endregion Public functions
	}
}

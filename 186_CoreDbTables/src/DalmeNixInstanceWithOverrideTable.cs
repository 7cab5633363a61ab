using System;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Db.Tables
{
	/// <summary>
	/// Extends BaseInstanceWithOverrideTable to add support for (core-specific) profiles. Includes related
	/// tables and functions.
	/// </summary>
	[Serializable]
	public abstract class DalmeNixInstanceWithOverrideTable : BaseInstanceWithOverrideTable, IDalmeNixInstanceWithOverrideTable
	{
		/// <summary> Saves CoreTables. </summary>
		protected CoreTables _coreTables;

                #region construction and assignment
		/// <summary> takes a layout since no corresponding dna table. </summary>
		protected DalmeNixInstanceWithOverrideTable([NotNull] TableLayout layout, [CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
			: base(layout, database, tableOwner, coreTables, coreTables?.BaseInstance ?? 0, coreTables?.Instance ?? 0)
		{
			// The base call reads coreTables.BaseInstance and coreTables.Instance before this line
			// runs; a null coreTables passes 0 for both, as the CanBeNull
			// mark allows.
			this._coreTables = coreTables;
		}

		/// <summary> Copy constructor. </summary>
		protected DalmeNixInstanceWithOverrideTable([NotNull] DalmeNixInstanceWithOverrideTable table)
			: base(table)
		{
			// Both tables share the same CoreTables object afterwards; the copy holds a reference
			// to it, not a new one.
			_coreTables = table._coreTables;
		}
        #endregion construction and assignment

		[CanBeNull]
		public CoreTables CoreTables
		{
			get { return _coreTables; }
			// Setting CoreTables also sets Manager to the same object, so the two cannot drift
			// apart when assigned through this property.
			internal set
			{
				_coreTables = value;
				Manager = value;
			}
		}
	}
}

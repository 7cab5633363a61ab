/*
 * Defines the layout of the xpert_aliases table and a table class built on it. GetLayout builds
 * the layout on its first call and caches it in a static field. The main constructor passes that
 * layout to the base class, and ConstructCopy goes through the copy constructor.
 */
using System;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;

namespace Core.Db.Tables
{
	[Serializable]
    public class XpertAlias : DalmeNixInstanceTable , IXpertAlias
    {
        
		/// <summary>
		/// Shared by all instances; it stays null until GetLayout first runs.
		/// </summary>
		private static TableLayout _layout;
        
		[NotNull]
		public static TableLayout GetLayout()
		{
			if (_layout != null)
			{
				return _layout;
			}
			
			Column[] columns = new Column[]
			{				new Column("name", Column.DataTypeEnum.String,false, 60, 0) { CaseSensitive = true ,StringCase = StringCaseEnum.Upper},
				new Column("description", Column.DataTypeEnum.String,true, 128, 0) { CaseSensitive = true },
				new Column("base_instance", Column.DataTypeEnum.Long,false, 0, 0) { Default = "0" },
				Column.LastUpdatedColumn("last_updated")
			};

			// Index i0 keys on base_instance (columns[2]) first, then name (columns[0]).
			Index[] indexes = new Index[]
			{
				new Index("i0", new Column[] { columns[2], columns[0] }, true, true)
			};
			
			_layout = new TableLayout("xpert_aliases", columns, indexes);
			
			return _layout;
		}
		
		
		public XpertAlias([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables) : base(GetLayout(), database, tableOwner, coreTables)
		{
		}
		
		public XpertAlias([NotNull] XpertAlias table) : base(table)
		{
		}
		
		/// <summary>
		/// The value 2 is base_instance's position in the columns array in GetLayout, so reordering
		/// those columns means changing this value too.
		/// </summary>
		public override int BaseInstanceColumn { get { return 2; } }
		
		public override ITable ConstructCopy()
		{
			return new XpertAlias(this);
		}
	}
}

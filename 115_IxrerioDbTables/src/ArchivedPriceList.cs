using System;
using System.Collections.Generic;

using Core.Sys;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.ITables;
using Core.Interface.IDatabase;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Db.Tables
{
    //**********************************************************************
    /// <summary>
    /// The table class.
    /// </summary>
    //**********************************************************************
	[Serializable]
    public class ArchivedPriceList: Xm8InstanceTable, IArchivedPriceList
    {
        #region Constants
        //=============================================================
        // Constants
        //=============================================================
        /// <summary> Column position of "instance" column. </summary>
        internal const int colInstance      = 0;
        /// <summary> Column position of "profile" code column. </summary>
        internal const int colProfile     = 1;
        /// <summary> Column position of "pl_name" column. </summary>
		internal const int colName      = 2;
        /// <summary>Column position of "doc" column. </summary>
        internal const int colDoc          = 3;

        /// <summary>Maximum length of "name" column. </summary>
        internal const int dbLengthName= 20;
        #endregion
        #region Table definition
        /// <summary> The static, single table layout object </summary>
		static TableLayout _layout= null;
		/// <summary> Provides (and creates) the static, single table layout object. </summary>
        [NotNull]
		internal static TableLayout GetLayout()
		{
			if (_layout == null)
			{
				Column[] cols = new Column[]
				{
					new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
					new Column("profile", Column.DataTypeEnum.String, false, CoreTables.dbLengthProfile, 0, true, true, null, StringCaseEnum.Fixed),
					new Column("pl_name", Column.DataTypeEnum.String, false, dbLengthName, 0),
					Column.XactDocColumn("doc", true, 8388608)
				};

				// Index i0 is unique on instance and name only, so a price-list name is unique
				// within an instance across all profiles. Name-only lookups depend on this.
				Column[] cols0= new Column [] { cols[colInstance], cols[colName] };
				// Index i1 also covers profile, to support profile-filtered listing; its
				// uniqueness already follows from i0.
				Column[] cols1= new Column [] { cols[colInstance], cols[colProfile], cols[colName] };
				Index [] inds = new Index  [] { new Index("i0", cols0, true, true),
												new Index("i1", cols1, true, false), };

				_layout = new TableLayout("archived_pricelists", cols, inds);
			}
			return _layout;
		}
        #endregion

        #region Construction
        //=============================================================
		// Constructors/Destructor
        //=============================================================
        //-------------------------------------------------------------
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="database">Database to connect</param>
        /// <param name="tableOwner">Name of database owner</param>
        /// <param name="xm8Tables">Associated tables manager</param>
        //-------------------------------------------------------------
        public ArchivedPriceList(Database database, string tableOwner, Xm8Tables xm8Tables):
            base(GetLayout(), database, tableOwner, xm8Tables) {}

        //-------------------------------------------------------------
        /// <summary>
        /// Copy constructor.
        /// </summary>
        //-------------------------------------------------------------
        public ArchivedPriceList(ArchivedPriceList table):
            base(table) {}
        #endregion
        #region IInstanceTable Members
        //=============================================================
        // ITable Members
        //=============================================================
        //-------------------------------------------------------------
        /// <summary>
        /// Construct a copy of this table.
        /// </summary>
        /// <returns></returns>
        //-------------------------------------------------------------
        public override ITable ConstructCopy()
        {
            return new ArchivedPriceList(this);
        }

        //-------------------------------------------------------------
        /// <summary>
        /// Returns position of "instance" column or -1 when absent.
        /// </summary>
        //-------------------------------------------------------------
        public override int InstanceColumn
        {
            get {  return colInstance;  }
        }
        #endregion
        #region IArchivedPriceList Members
        //=============================================================
        // IArchivedPriceList Members
        //=============================================================
		//-------------------------------------------------------------
		/// <summary>
		/// Provided where conditions for public methods.
		/// </summary>
		//-------------------------------------------------------------
		private WhereConditions GetWhereConditions(List<string> profiles, string name)
		{
			// This base filter takes no profile, unlike the estimate table; profile filtering is
			// added only when a list is given.
			WhereConditions where= GetFilterConditions();

			// A null list means all profiles. An empty list is still passed to EqualsAnyOf.
			if (profiles != null)
				where.And(new WhereCondition(colProfile, WhereCondition.CompareTypeEnum.InList, profiles.ToArray()));
			if (name != null)
				where.And(new WhereCondition(colName, name));

			return where;
		}
		private WhereConditions GetWhereConditions(string name)
		{
			return GetWhereConditions(null, name);
		}

        public bool Lock(string name, LockTypeEnum lockType, string owner, out string[] lockedBy)
        {
			// The lock key is built from the name alone, matching the name-only uniqueness of
			// index i0. This throws if Xm8Tables is null.
			return Xm8Tables.Core.Locks.Lock("AP", PriceListSelectionItem.ComposeUniqueID(name), lockType, owner, out lockedBy);
        }
		public bool IsLocked(string name, LockTypeEnum minLockType)
        {
			return Xm8Tables.Core.Locks.IsLocked("AP", PriceListSelectionItem.ComposeUniqueID(name), minLockType);
        }
        public bool Unlock(string name)
        {
			return Xm8Tables.Core.Locks.Unlock("AP", PriceListSelectionItem.ComposeUniqueID(name));
        }

		//-------------------------------------------------------------
		/// <summary>
		/// Checks if exists record with given criteria.. Returns false on any problem.
		/// </summary>
		//-------------------------------------------------------------
		public bool Exists(string name)
        {
			try
			{
				// Any database error counts as "does not exist".
				return Count(GetWhereConditions(name), 1) > 0;
			}
			catch
			{	// no problem: return false
				return false;
			}
        }

		#region Adding/Updating/Deleting
        //-------------------------------------------------------------
        /// <summary>
		/// Add given document ("compressed") to table.
        /// </summary>
		//-------------------------------------------------------------
		public bool Add(PLDoc doc)
        {
			byte[] compressedDoc;
			if (! CompressDoc(doc, colDoc, out compressedDoc))
				return false;

			ColumnValue[] colVals= new ColumnValue[]
			{
				new ColumnValue(colInstance, Instance),
				new ColumnValue(colProfile, doc.PLInfo.ProfileCode),
                new ColumnValue(colName, doc.PLInfo.Name),
				new ColumnValue(colDoc, compressedDoc)
			};

			// Inserting a name that already exists in this instance, even under a different
			// profile, conflicts with index i0.
			return Insert(colVals);
		}

        /// <summary>
        /// Delete record with given criteria.
        /// </summary>
        /// <returns></returns>
        public bool Delete(string name)
        {
            // delete
            try
            {
                // A deletion of zero rows still counts as success. Exceptions are swallowed and
                // return false.
                return Delete(GetWhereConditions(name)) >= 0;
            }
            catch
            {
                // no error (maybe it didn't exist)
                return false;
            }
        }
        #endregion
        #region Selecting
        //-------------------------------------------------------------
		/// <summary>
		/// Select document (uncompressed) for given name. Profile is skipped.
        /// </summary>
		//-------------------------------------------------------------
		public bool SelectDoc(string name, out PLDoc doc, out string reason)
		{
			// The out parameter is always assigned first, so doc is non-null even when an error is
			// returned.
			doc= new PLDoc();

			// get decompressed document
			bool bNull;
			bool ok= GetDecompressedDoc(colDoc, GetWhereConditions(name), doc, out bNull);

			if (doc.LastErrorType != XactDocErrorType.None)
			{
				// TooOld errors get their own message; all other errors pass the document's
				// message through.
				reason= doc.LastErrorType == XactDocErrorType.UnsupportedVersion ? RS.IXRERIO_TBL_PL_EXT_MOD(name) : doc.LastErrorMsg;
				return false;
			}
			// A stored null document gives doc null, even though the call may still succeed.
			if (bNull)
				doc= null;

			if (! ok)
			{
				reason= RS.IXRERIO_TBL_PL_NOT_FOUND(name);
				return false;
			}

			// On success reason is set to an empty string, not null, unlike the estimate table.
			reason= "";
			return true;
		}
		#endregion
		#region Updating
		//-------------------------------------------------------------
		/// <summary>
		/// Updates given "doc", compressed.
		/// </summary>
		/// <param name="doc"></param>
		/// <returns></returns>
        //-------------------------------------------------------------
		public bool UpdateDoc(string name, PLDoc doc)
		{
			// this is a regular document, compress and store it
			byte[] compressedDoc;
			if (! CompressDoc(doc, colDoc, out compressedDoc))
				return false;

			ColumnValue[] colVals= new ColumnValue[]
			{
				new ColumnValue(colInstance, Instance),
				new ColumnValue(colProfile, doc.PLInfo.ProfileCode),
				new ColumnValue(colName, doc.PLInfo.Name),
				new ColumnValue(colDoc, compressedDoc)
			};

			// update
			return Update(colVals, GetWhereConditions(name)) == 1;
		}
		#endregion
        #region Selecting
        //-------------------------------------------------------------
        /// <summary>
        /// Selection item created from current data row.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
		//-------------------------------------------------------------
		private ArchivedPriceListSelectionItem RowToItem (System.Data.DataRow row)
        {
			return new ArchivedPriceListSelectionItem(){
				Name		= GetColumnAsString(colName, row),
				ProfileCode	= GetColumnAsString(colProfile, row)
			};
		}

        //-------------------------------------------------------------
        /// <summary>
        /// Runs specific query.
        /// </summary>
        /// <param name="profiles">if null, all profiles are selected, otherwise profile plus Common profile</param>
        /// <param name="name">if not null, the given exact name is added to the conditions</param>
		/// <returns></returns>
		//-------------------------------------------------------------
        public List<ArchivedPriceListSelectionItem> GetSelectionItems(List<string> profiles, string name)
        {
            int[] columns= new int[]
            {
                colProfile,
                colName
            };
            OrderBy[] orderBy= new OrderBy[]
            {
                new OrderBy(colProfile, false),
                new OrderBy(colName , false)
            };

            System.Data.DataRowCollection rows;
			// A query failure returns null, not an empty list. Results are ordered by profile,
			// then by name.
			if (! GetDataRows(columns, GetWhereConditions(profiles, name), orderBy, out rows))
                return null;

            List<ArchivedPriceListSelectionItem> itemList= new List<ArchivedPriceListSelectionItem>();
            foreach (System.Data.DataRow r in rows)
                itemList.Add(RowToItem(r));
            return itemList;
        }
        #endregion
		#endregion
	}
}

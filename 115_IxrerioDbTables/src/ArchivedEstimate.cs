using System;
using System.Collections.Generic;

using Core.Sys;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.ITables;
using Core.Interface.IDatabase;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Db.Tables
{
	/// <summary> Filter parameter class for "ArchivedEstimate" table class. </summary>
	[Serializable]
	class ArchivedEstimateFilterParams
	{
		/// <summary>
		/// Null means no name filter; an empty string means an exact match on an empty name;
		/// anything else is used as a prefix.
		/// </summary>
		public string PartialName;

		public void Clear()
		{
			PartialName = null;
		}
	}

    //**********************************************************************
    /// <summary>
    /// The table class.
    /// </summary>
    //**********************************************************************
	[Serializable]
    public class ArchivedEstimate: Xm8ProfileTable, IArchivedEstimate
    {
        #region Constants
        //=============================================================
        // Constants
        //=============================================================
		/// <summary>> Column position of "instance" column. </summary>
		internal const int colInstance=0;
		/// <summary>> Column position of "profile" code column. </summary>
		internal const int colProfile=1;
		/// <summary>> Column position of "name" column. </summary>
		internal const int colName=2;
		/// <summary>> Column position of "modified" datetime column. </summary>
		const int colModified=3;
		/// <summary>> Column position of "doc" column. </summary>
		internal const int colDoc=4;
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
			// The layout is built lazily on first use and then shared by every instance of the
			// table.
			if (_layout == null)
			{
				// Column order must match the col* constants, because those positions are used as
				// indexes into this array.
				Column[] cols = new Column[]
				{
					new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
					new Column("profile", Column.DataTypeEnum.String, false, CoreTables.dbLengthProfile, 0, true, true, null, StringCaseEnum.Fixed),
					new Column("name", Column.DataTypeEnum.String, false, dbLengthName, 0, false, true, null, StringCaseEnum.Fixed),
					new Column("modified", Column.DataTypeEnum.XDateTime, true, 0, 0),
					Column.XactDocColumn("doc", true, 16777216)
				};

				// The unique key is instance, profile and name, so the same estimate name may
				// occur once per profile in each instance.
				Column[] cols0 = new Column [] {cols[colInstance], cols[colProfile], cols[colName]};
				Index[] inds = new Index []
				{
					new Index("i0", cols0, true, true)
				};

				_layout= new TableLayout("archived_estimates", cols, inds);
			}
			return _layout;
		}
		#endregion


        /// <summary>
        /// Filter state is per table object, so PartialName set on one copy does not affect another
        /// table object.
        /// </summary>
        private readonly ArchivedEstimateFilterParams _filterParams= new ArchivedEstimateFilterParams();

        #region Construction
        //=============================================================
        // Constructors/destructor
        //=============================================================
        //-------------------------------------------------------------
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="database">Database to connect</param>
        /// <param name="tableOwner">Name of database owner</param>
        /// <param name="xm8Tables">Associated tables manager. Maybe Null</param>
        //-------------------------------------------------------------
        public ArchivedEstimate(Database database, string tableOwner, Xm8Tables xm8Tables):
            base(GetLayout(), database, tableOwner, xm8Tables) {}

        //-------------------------------------------------------------
        /// <summary>
        /// Copy constructor.
        /// </summary>
        //-------------------------------------------------------------
        public ArchivedEstimate(ArchivedEstimate table):
            base(table)
        {}
        #endregion
        #region ITable Members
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
            return new ArchivedEstimate(this);
        }
        #endregion
        #region IInstanceTable Members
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
        #region IProfileTable Members
        //=============================================================
        // IProfileTable Members
        //=============================================================
        //-------------------------------------------------------------
        /// <summary>
        /// Returns position of "profile" column or -1 when absent.
        /// </summary>
        //-------------------------------------------------------------
        public override int ProfileColumn
        {
            get {  return colProfile;  }
        }
        #endregion
        #region IArchivedEstimate Members
        //=============================================================
        // IArchivedEstimate Members
        //=============================================================
		//-------------------------------------------------------------
		/// <summary>
		/// Partial archived estimate name (used within GetSelectionItems() as filter).
		/// </summary>
		//-------------------------------------------------------------
		public string PartialName
		{
			get { return _filterParams.PartialName;  }
			set { _filterParams.PartialName= value;  }
		}

        //-------------------------------------------------------------
        /// <summary>
        /// Constructs a where conditions.
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="name">if not null, the given exact name is added to the conditions</param>
        //-------------------------------------------------------------
        private WhereConditions GetWhereConditions(string profile, string name)
        {
			// The base filter restricts rows to the given profile; the name condition is then
			// ANDed onto it.
			WhereConditions where= GetFilterConditions(profile);

			// add name condition
			if (name != null)
                where.And(new WhereCondition(colName, name));
            else
				if (_filterParams.PartialName != null)
					if (_filterParams.PartialName.Length==0)
						where.And(new WhereCondition(colName, _filterParams.PartialName));
					else
					{	// note: replace matches first!
						// The partial name is passed through SQLLikePhrase before the trailing "%"
						// is added, so the "%" wildcard itself is not affected. For example, "ab"
						// becomes a pattern that matches "ab", "abc" and any other name starting
						// with "ab".
						string s1= SQLLikePhrase(_filterParams.PartialName) + "%";
						where.And(new WhereConditions(new WhereCondition(colName, WhereCondition.CompareTypeEnum.Like, s1)));
				}

            return where;
        }

        public bool Lock(string profile, string name, LockTypeEnum lockType, string owner, out string[] lockedBy)
        {
			// Locks use the "AE" category together with the ID built from profile and name, so the
			// key follows the same pair as the table's unique index. This throws if Xm8Tables is
			// null.
			return Xm8Tables.Core.Locks.Lock("AE", EstimateSelectionItem.ComposeUniqueID(profile, name), lockType, owner, out lockedBy);
        }

		public bool IsLocked(string profile, string name, LockTypeEnum minLockType)
        {
			return Xm8Tables.Core.Locks.IsLocked("AE", EstimateSelectionItem.ComposeUniqueID(profile, name), minLockType);
        }
		public bool Unlock(string profile, string name)
        {
			return Xm8Tables.Core.Locks.Unlock("AE", EstimateSelectionItem.ComposeUniqueID(profile, name));
        }

        //-------------------------------------------------------------
        /// <summary>
        /// Checks existance of given 
        /// </summary>
        //-------------------------------------------------------------
        public bool Exists(string profile, string name)
        {
            // The count is capped at 1 because only existence matters. This also passes through
            // the name filters, so a null name with PartialName set checks for any matching
            // prefix.
            return Count(GetWhereConditions(profile, name), 1) > 0;
        }

		#region Adding/Updating/Deleting
		//-------------------------------------------------------------
		/// <summary>
		/// Inserts given "doc", compressed.
		/// </summary>
		/// <param name="doc"></param>
		/// <returns></returns>
		//-------------------------------------------------------------
		public bool Add([NotNull]ProjectDoc doc)
		{
			byte[] compressedDoc;
			// Nothing is inserted when compression fails.
			if (! CompressDoc(doc, colDoc, out compressedDoc))
				return false;

			// Profile and name are taken from the document itself, not passed in separately, so
			// they must already be set on doc.Info.
			ColumnValue[] colVals= new ColumnValue[]
			{
				new ColumnValue(colInstance, Instance),
				new ColumnValue(colProfile, doc.Info.ProfileCode),
				new ColumnValue(colName, doc.Info.ProjCode),
				new ColumnValue(colModified, XWDateTime.ToDb(doc.Info.DateTimeLastModified)),
				new ColumnValue(colDoc, compressedDoc)
			};
			// A second row with the same instance, profile and name conflicts with the unique
			// index i0.
			return Insert(colVals);
		}

		//-------------------------------------------------------------
		/// <summary>
		/// Selects estimate document into "doc". 
		/// </summary>
		/// <param name="profile"></param>
		/// <param name="name"></param>
		/// <param name="doc"></param>
		/// <param name="failIfNull">fails when document was not found. The "reason" is "not found" then.</param>
		/// <param name="reason"></param>
		/// <returns></returns>
		//-------------------------------------------------------------
		public bool SelectDoc(string profile, string name, ProjectDoc doc, bool failIfNull, out string reason)
		{
			reason= null;

			// get decompressed document
			bool bNull;
			// A null name here falls back to the PartialName filter, so more than one row may
			// match.
			bool ok= GetDecompressedDoc(colDoc, GetWhereConditions(profile, name), doc, out bNull);

			// A document error is reported before "not found", so the document's own message takes
			// priority.
			if (doc.LastErrorType != XactDocErrorType.None)
			{
				reason= doc.LastErrorMsg;
				return false;
			}

			// && binds tighter than ||, so this fails when the lookup itself failed, or when
			// failIfNull is set and the stored document was null.
			if (failIfNull && bNull || !ok)
			{
				reason= RS.IXRERIO_TBL_EST_NOT_FOUND(name);
				return false;
			}
			return true;
		}

		//-------------------------------------------------------------
		/// <summary>
		/// Updates given "doc". Please make sure the whole document is loaded before
		/// storing, no EDX document will be stored here.
		/// </summary>
		/// <param name="doc"></param>
		/// <returns></returns>
		//-------------------------------------------------------------
		public bool UpdateDoc(string profile, string name, ProjectDoc doc)
		{
			// this is a regular document, compress and store it
			byte[] compressedDoc;
			if (! CompressDoc(doc, colDoc, out compressedDoc))
				return false;

			// The key comes from the document, while the row is found by the profile and name
			// arguments, so a document whose codes differ from those arguments effectively renames
			// the row.
			ColumnValue[] colVals= new ColumnValue[]
			{
				new ColumnValue(colInstance, Instance),
				new ColumnValue(colProfile, doc.Info.ProfileCode),
				new ColumnValue(colName, doc.Info.ProjCode),
				new ColumnValue(colModified, XWDateTime.ToDb(doc.Info.DateTimeLastModified)),
				new ColumnValue(colDoc, compressedDoc)
			};

			// update
			return Update(colVals, GetWhereConditions(profile, name)) == 1;
		}

        /// <summary>
        /// Delete record with given criteria.
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool Delete(string profile, string name)
        {
            try
            {
                // Any non-negative count is success, including zero rows deleted. Exceptions are
                // swallowed and return false.
                return Delete(GetWhereConditions(profile, name)) >= 0;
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
		/// Selection item created from current data row.
		/// </summary>
		/// <returns></returns>
		/// <param name="row"></param>
		//-------------------------------------------------------------
		private ArchivedEstimateSelectionItem ItemFromRow(System.Data.DataRow row)
		{
			ArchivedEstimateSelectionItem item= new ArchivedEstimateSelectionItem();
			item.ProfileCode= GetColumnAsString(colProfile, row);
			item.Name= GetColumnAsString(colName, row);
			item.Modified= GetColumnAsXDateTime(colModified, row);

			return item;
		}
		
		//-------------------------------------------------------------
		/// <summary>
		/// Archived estimate selection job.
		/// </summary>
		/// <param name="profile"></param>
		/// <param name="name">if not null, the given exact name is added to the conditions</param>
		/// <returns></returns>
		//-------------------------------------------------------------
        public List<ArchivedEstimateSelectionItem> GetSelectionItems(string profile, string name)
        {
            // The list is ordered by profile, then by name.
            return GetSelectionItemsWhere(GetWhereConditions(profile, name));
        }

		//-------------------------------------------------------------
		/// <summary>
		/// Runs specific query.
		/// </summary>
		/// <param name="profile"></param>
		/// <param name="modifiedBefore">if not null, only records modified before are selected</param>
		/// <returns></returns>
        public List<ArchivedEstimateSelectionItem> GetSelectionItems(string profile, XWDateTime modifiedBefore)
        {
			WhereConditions whereConds= GetFilterConditions(profile);
			// A null modifiedBefore lists every row of the profile. The comparison is strict, so
			// rows modified exactly at that time are excluded.
			if (modifiedBefore != null)
			{
				string modBefore= XWDateTime.ToDb(modifiedBefore);
				whereConds.And(new WhereCondition(colModified, WhereCondition.CompareTypeEnum.LessThan, modBefore));
			}

			return GetSelectionItemsWhere(whereConds);
		}

		//-------------------------------------------------------------
		/// <summary>
		/// Runs modified internals query.
		/// </summary>
		/// <param name="where"></param>
		/// <returns></returns>
		//-------------------------------------------------------------
		[CanBeNull] 
		private List<ArchivedEstimateSelectionItem> GetSelectionItemsWhere([CanBeNull]WhereConditions where)
        {
            int[] columns= new int[]
            {
                colProfile,
                colName,
                colModified
            };
            OrderBy[] orderBy= new OrderBy[]
            {
                new OrderBy(colProfile, false),
                new OrderBy(colName , false)
            };

            System.Data.DataRowCollection rows;
			// A query failure returns null, not an empty list, so callers must check for null.
			if (! GetDataRows(columns, where, orderBy, out rows))
                return null;

            List<ArchivedEstimateSelectionItem> itemList= new List<ArchivedEstimateSelectionItem>();

            foreach (System.Data.DataRow r in rows)
                itemList.Add(ItemFromRow(r));
            return itemList;
        }
		#endregion
		#endregion
	}
}

using System;
using System.Data;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Db.Tables
{
	/// <summary>
	/// A table with filters that include profile and (hence) instance. Includes related functions.
	/// </summary>
	[Serializable]
	public abstract class ProfileTable : CoreInstanceTable, IProfileTable
	{
        #region private data
         /// <summary> whether empty profile is allowed </summary>
        protected bool _allowEmptyProfile;
        /// <summary> The profile code </summary>
        [CanBeNull] protected string _profile;
        #endregion private data

        #region properties
        /// <summary>
        /// The profile column number.
        /// </summary>
        public abstract int ProfileColumn { get; }
        #endregion properties

        #region construction and assignment
        /// <summary>
		/// Constructs a new table instance, given a <paramref name="layout"/> together with a
		/// <paramref name="database"/> and a <paramref name="tableOwner"/>.
		/// </summary>
		/// <param name="layout"> The layout. </param>
		/// <param name="database"> The database, may be null. </param>
		/// <param name="tableOwner"> The table owner can be null. </param>
		/// <param name="coreTables"></param>
		protected ProfileTable([NotNull] TableLayout layout, [CanBeNull] Database.Database database,
		                       [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
			: base(layout, database, tableOwner, coreTables)
		{
			// As in BaseInstanceProfileTable, the profile is copied once from coreTables; a null
			// coreTables leaves it null.
			_profile = coreTables == null ? null : coreTables.ProfileCode;
		}
        
		/// <summary> Copy constructor. </summary>
		/// <param name="peer"> </param>
		protected ProfileTable([NotNull] ProfileTable peer)
			: base(peer)
		{
			// The copy takes the peer's profile value; later changes to either table's Profile do
			// not affect the other.
			_profile = peer._profile;
		}
        #endregion construction and assignment

        #region properties
        /// <summary>
        /// Gets or sets the profile code. This may be <c>null</c> if the table uses <see cref="IBaseProfileTable.AllowEmptyProfile"/>.
        /// </summary>
        /// <value> The profile. </value>
        [CanBeNull] public string Profile { get { return _profile; } set { _profile = value; } }
        /// <summary> AllowEmptyProfile. </summary>
        public bool AllowEmptyProfile
        {
            get
            {
                return _allowEmptyProfile;
            }
            set
            {
                _allowEmptyProfile = value;
            }
        }
        #endregion properties

        #region public and protected functions
        /// <summary>
		/// This function checks whether the profile is set, unless an empty profile is allowed.
		/// An <see cref="Assertion"/> is thrown in case the profile is not set.
		/// </summary>
		protected bool IsFilterSet()
		{
            // When an empty profile is allowed the check is skipped; the return value is always
            // true, so failure shows only through CheckProfile.
            if (!_allowEmptyProfile)
                CoreStateBase.CheckProfile(_profile, "IsFilterSet");

			return true;
		}

		/// <summary>
		/// Gets the filter conditions without joins for Selecting, Counting and (updating/deleting with WhereCondition). The
		/// conditions are based on the presence of the <see cref="Table.Filter"/> mask and the setting of instance and profile. If the filter is
		/// <see cref="FilterLevelEnum.None"/> all conditions are ignored.
		/// </summary>
		/// <param name="filterLevel"></param>
		/// <returns> The filter conditions. </returns>
		public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
		{
			// Narrows by the current profile when one is set; with a null profile only the
			// instance conditions from the base apply.
			return GetFilterConditions(filterLevel, _profile);
		}

        /// <summary>
		/// Returns the prewrite function that should be used for updating data to the table.
		/// </summary>
		/// <returns></returns>
		public override PreWriteDataRow GetPreWriteFunctionForUpdate()
		{
			return PreWriteChangeProfile;
		}

        /// <summary>
        /// prewrite function that should be used for updating profile column
        /// </summary>
        /// <returns></returns>
        protected PreWriteResultEnum PreWriteChangeProfile([NotNull] DataRow row, [CanBeNull] out string reason)
        {
            // Unlike BaseInstanceProfileTable, this stamps the instance through
            // PreWriteChangeFilterColumns; a non-NoProblem result stops before the profile is touched.
            PreWriteResultEnum result = PreWriteChangeFilterColumns(row, out reason);

            if ((result != PreWriteResultEnum.Continue))
                return result;

            // Set profile:
            if ((FilterIncludesProfile(FilterLevel)) && (_profile != null))
                SetColumnValue(row, ProfileColumn, _profile);

            return PreWriteResultEnum.Continue;
        }
		/// <summary>
		/// Extends base's function for DataSet column value to check for this table's <see cref="ProfileColumn"/>.
		/// </summary>
		/// <param name="column"> The column number. if filter is set then use instance and profile otherwise use DBNull. Only
		/// relevant for <c>InsertUpdateDelete</c> for which no Maps are defined.</param>
		/// <returns></returns>
		protected override object GetValueForColumnNotInDataSet(int column)
		{
			// Only the profile column is answered here: the current profile when the filter
			// includes it and it is set, otherwise DBNull; other columns go to the base.
			if (column == ProfileColumn)
			{
				if ((FilterIncludesProfile(FilterLevel)) && (_profile != null))
					return _profile;

				return DBNull.Value;
			}

			return base.GetValueForColumnNotInDataSet(column);
		}

		/// <summary>
		/// A function that creates a filter using the <c>AND</c> operator of the instance and <paramref name="profile"/> columns.
		/// </summary>
		/// <param name="profile"> </param>
		/// <returns> The filter conditions. </returns>
		[NotNull]
		protected WhereConditions GetFilterConditions([CanBeNull] string profile)
		{
			// Forces FilterLevelEnum.All, ignoring the table's FilterLevel, so a non-null profile
			// always becomes a condition.
			return GetFilterConditions(FilterLevelEnum.All, profile);
		}

		/// <summary>
		/// A utility function that creates a filter using the <c>AND</c> operator of the instance and <paramref name="profile"/> columns.
		/// The filter is constructed based on the <paramref name="filterLevel"/> mask and only filter columns are considered. If no columns exist for a given
		/// instance or profile filter then the filter is not added. If the <paramref name="filterLevel"/> is <see cref="FilterLevelEnum.None"/>
		/// then no filter columns are considered. The filter's values are based on the <paramref name="profile"/> properties.
		/// </summary>
		/// <param name="filterLevel"> The filter mask and filter columns. </param>
		/// <param name="profile"> </param>
		/// <returns> The filter conditions. </returns>
		[NotNull]
		protected virtual WhereConditions GetFilterConditions(FilterLevelEnum filterLevel, [CanBeNull] string profile)
		{
			WhereConditions con = base.GetFilterConditions(filterLevel);
			// A null profile adds no condition, so the result matches every profile of the
			// instance rather than rows with a null profile.
			if ((FilterIncludesProfile(filterLevel)) && (profile != null))
				con.And(new WhereCondition(ProfileColumn, profile));
			return con;
		}

        /// <summary>
        /// Utility function that copies the rows of one instance and profile to another instance and profile in this table.
        /// </summary>
        /// <param name="fromInstance"> The source instance. </param>
        /// <param name="toInstance"> The target instance. </param>
        /// <param name="fromProfile"> The source profile. </param>
        /// <param name="toProfile"> The target profile. </param>
        /// <returns> <c>true</c> on success, <c>false</c> in case of an error. </returns>
        public virtual bool CopyProfile(int fromInstance, int toInstance, [CanBeNull] string fromProfile, [CanBeNull] string toProfile)
        {
            // toColumns & toValues
            ColumnValue[] toColumns = new ColumnValue[2];
            // Target values: copied rows get toInstance and toProfile written into the instance
            // and profile columns. A null toProfile is passed through as it is.
            toColumns[0] = new ColumnValue(InstanceColumn, toInstance);
            toColumns[1] = new ColumnValue(ProfileColumn, toProfile);

            // fromColumns & fromValues
            ColumnValue[] fromColumns = new ColumnValue[2];
            // Source selection: rows whose instance and profile equal fromInstance and
            // fromProfile, in the same column order as the targets.
            fromColumns[0] = new ColumnValue(InstanceColumn, fromInstance);
            fromColumns[1] = new ColumnValue(ProfileColumn, fromProfile);

            // CopyFromSelf returns a count, with a negative value meaning failure, so zero rows
            // copied still counts as success. For example, an empty source profile returns true.
            return CopyFromSelf(toColumns, fromColumns, null) >= 0;
        }
        #endregion public and protected functions
	}
}

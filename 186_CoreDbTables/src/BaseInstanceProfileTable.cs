using System;
using System.Data;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Db.Tables
{
	/// <summary>
	/// A table with filters that include profile (but not instance). Includes related functions. This is
	/// generally used for the nested profile tables, since they have the same instance filter as their
	/// parent but a different profile. The code is quite similar to <see cref="ProfileTable"/> since
	/// they both include profile. However since ProfileTable is generally used for non-nested tables,
	/// which use a different ProfileColumn, the code here is given a separate implementation.
	/// </summary>
	[Serializable]
	public abstract class BaseInstanceProfileTable : DalmeNixInstanceTable, IBaseProfileTable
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
		protected BaseInstanceProfileTable([NotNull] TableLayout layout, [CanBeNull] Database.Database database,
		                                   [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
			: base(layout, database, tableOwner, coreTables)
		{
			// The profile is taken once at construction; later changes to coreTables.ProfileCode
			// do not reach this table unless Profile is set again.
			_profile = coreTables == null ? null : coreTables.ProfileCode;
		}
        
		/// <summary> Copy constructor. </summary>
		/// <param name="peer"> </param>
		protected BaseInstanceProfileTable([NotNull] BaseInstanceProfileTable peer)
			: base(peer)
		{
			// The copy starts with the peer's profile but the two can be changed independently
			// afterwards, since strings are immutable.
			_profile = peer._profile;
			_allowEmptyProfile = peer._allowEmptyProfile;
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
            // With an empty profile allowed, the check is skipped and a null profile passes;
            // otherwise CheckProfile decides. The method never returns false.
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
			// Uses the current profile; when it is null the profile condition is left out, so
			// reads are narrowed by instance only.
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
            // The base-instance stamp runs first, and any result other than NoProblem is returned
            // unchanged, so the profile is never written onto a row the base step rejected.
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
			// The profile column falls back to the current profile under the same rule as the
			// write stamp, and to DBNull when that rule does not hold; every other column goes to
			// the base.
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
			// Uses FilterLevelEnum.All rather than the table's own FilterLevel, so the profile
			// condition is added whenever profile is not null.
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
		protected WhereConditions GetFilterConditions(FilterLevelEnum filterLevel, [CanBeNull] string profile)
		{
			// The instance conditions come from the base; the profile condition is joined to them
			// with AND, never OR.
			WhereConditions con = base.GetFilterConditions(filterLevel);
			// A null profile adds no condition at all rather than matching rows whose profile is
			// null.
			if ((FilterIncludesProfile(filterLevel)) && (profile != null))
				con.And(new WhereCondition(ProfileColumn, profile));
			return con;
		}
		#endregion public and protected functions
	}
}

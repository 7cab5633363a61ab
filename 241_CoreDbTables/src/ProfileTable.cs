/*
 * Adds a profile filter on top of an instance table's filter, for tables whose rows belong to one
 * profile. A subclass names the profile column through ProfileColumn, and every
 * GetFilterConditions overload ends in the virtual one, which appends "profile column = profile"
 * to the base conditions.
 */
using System;
using System.Linq;

using Core.DBA;
using Core.Data;
using Core.Strings;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Db;
using Core.Db.Database;

using Jalterel.Core.ResourceStrings.Data;
using Core.Busi.IO;

using SharedTablesDS = Core.Busi.Sources.SharedTablesDataSource;
using Core.Db.Tables.SupportCategories;

namespace Core.Db.Tables {
	internal class ProfileLookupItem{

		internal int ID;
		internal string Code;
		internal string Name;

	
	}//ProfileLookupItem

	[Serializable]
	public abstract class ProfileTable : InstanceTable, Core.Interface.IDatabase .IProfileDbTable {

		/// <summary>
		/// When false, IsFilterSet hands the current profile to CoreStateBase.CheckProfile before
		/// returning.
		/// </summary>
		protected bool  _allowEmptyProfile;
		protected string _profile;

		#region ProfileTable( )
		protected ProfileTable([NotNull] TableLayout layout, [CanBeNull]  Database.Database database,
												 [CanBeNull] string tableOwner, int instance, string profileCode)
		: base( layout, database, tableOwner, instance) {
			_profile = profileCode;
		}//Constructor
		#endregion //Constructor


		protected ProfileTable([NotNull] ProfileTable peer) : base( peer) {
			_profile = peer._profile;
		}//ProfileTable

		#region IsFilterSet()
		/// <summary>
		/// Always returns true. The check on the profile runs only when an empty profile is not
		/// allowed.
		/// </summary>
		protected bool IsFilterSet() {
			if (!_allowEmptyProfile)
				Interface.ITables.CoreStateBase.CheckProfile(_profile, "IsFilterSet");
			return true;
		}//IsFilterSet
		#endregion //IsFilterSet




		/// <summary>
		/// Filters on the profile held by this table, so setting Profile changes what later queries
		/// return.
		/// </summary>
		public override WhereConditions GetFilterConditions(Core.Interface.IDatabase.FilterLevelEnum filterLevel) {
			return GetFilterConditions(filterLevel, _profile);
		}//GetFilterConditions


		[NotNull]
		protected WhereConditions GetFilterConditions([CanBeNull] string profile) {
			return GetFilterConditions(Interface.IDatabase.FilterLevelEnum.All, profile);
		}//GetFilterConditions

		/// <summary>
		/// The profile condition is added only when the table layout includes the profile at this
		/// filter level and the profile is not null. A null profile yields just the instance-level
		/// conditions.
		/// </summary>
		[NotNull]
		protected virtual WhereConditions GetFilterConditions(Interface.IDatabase.FilterLevelEnum filterLevel, [CanBeNull] string profile) {
			var c = base.GetFilterConditions(filterLevel);
			if (Table.FilterIncludesProfile(filterLevel) && profile != null) {
				c.And(new WhereCondition(ProfileColumn, profile));
			}//if
			return c;
		}//GetFilterConditions



		public abstract int ProfileColumn { get; }


		[CanBeNull]
		public string Profile {
			get { return _profile; }
			set { _profile = value; }
		}//Profile

	}//ProfileTable



}//Core.Db.Tables

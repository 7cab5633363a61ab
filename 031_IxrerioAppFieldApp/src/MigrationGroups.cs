/*
 * Lists the migration tables, arranged in named groups, and lets callers select tables or whole
 * groups by enum value. LoadTables rebuilds the fixed catalogue of nine groups, and it must run
 * before any lookup finds anything. Table lookups scan the groups in list order and ask each one
 * for the table. SetFilter, ClearFilter, ResetCounts and SetSelections apply one change to every
 * group and leave the per-table handling to MigrationGroup.
 */
using System.Collections.Generic;
using Ixrerio.Data.Res;

namespace Ixrerio.App.FieldApp
{
	public class MigrationGroups : List<MigrationGroup>
	{
		/// <summary>
		/// Returns the first table that any group's Get yields, scanning in list order, so the
		/// earliest group wins if a value appeared twice. Returns null when no group has the value,
		/// including an empty list before LoadTables.
		/// </summary>
		private MigrationTable Get( MigrateTableEnum value )
		{
			foreach ( var g in this )
			{
				var t = g.Get( value );
				if ( t != null )
				{
					return t;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns false and changes nothing when the table is not found. Otherwise it sets only
		/// that table's flag, not its group's.
		/// </summary>
		public bool SetSelected( MigrateTableEnum value, bool selected )
		{
			var t = Get( value );
			if ( t == null )
			{
				return false;
			}
			t.Selected = selected;
			return true;
		}

		/// <summary>
		/// Matches on each group's Value and returns the first match, or null when none matches.
		/// </summary>
		private MigrationGroup Get( MigrateGroupEnum value )
		{
			foreach ( var g in this )
			{
				if ( g.Value == value )
				{
					return g;
				}
			}
			return null;
		}

		/// <summary>
		/// Sets only the group's own Selected property, and returns false when no group has this
		/// value. How that setting reaches the group's tables is up to MigrationGroup.
		/// </summary>
		public bool SetSelected( MigrateGroupEnum value, bool selected )
		{
			var g = Get( value );
			if ( g == null )
			{
				return false;
			}
			g.Selected = selected;
			return true;
		}

		public void LoadTables()
		{
			// Clearing first makes repeated calls rebuild the catalogue instead of appending
			// duplicates. It also discards any selections, filters and counts held by earlier
			// group objects.
			Clear();

			// Each table takes its enum value, a boolean flag, and name and description resources.
			// The order of Add calls fixes the enumeration order and therefore which entry lookups
			// reach first.
			var g = new MigrationGroup( MigrateGroupEnum.Security, RS.MIGRATION_GROUP_SECURITY );
			g.Add( new MigrationTable( MigrateTableEnum.SecurityMaster, false, RS.MIGRATION_TABLE_SECURITY_MASTER, RS.MIGRATION_TABLE_SECURITY_MASTER_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.Roles, false, RS.MIGRATION_TABLE_ROLES, RS.MIGRATION_TABLE_ROLES_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.Users,false, RS.MIGRATION_TABLE_USERS, RS.MIGRATION_TABLE_USERS_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.UserRoles, false, RS.MIGRATION_TABLE_USER_ROLES, RS.MIGRATION_TABLE_USER_ROLES_DESC ) );
			Add( g );

			g = new MigrationGroup( MigrateGroupEnum.Lists, RS.MIGRATION_GROUP_LISTS );
			g.Add( new MigrationTable( MigrateTableEnum.Lists, false, RS.MIGRATION_TABLE_LISTS, RS.MIGRATION_TABLE_LISTS_DESC ) );
			// The flag varies within a group: here Lists passes false, and ProfileLists and
			// GroupCodes pass true.
			g.Add( new MigrationTable( MigrateTableEnum.ProfileLists, true, RS.MIGRATION_TABLE_PROFILE_LISTS, RS.MIGRATION_TABLE_PROFILE_LISTS_DESC ) );
            g.Add(new MigrationTable(MigrateTableEnum.GroupCodes, true, RS.MIGRATION_TABLE_GROUP_CODES, RS.MIGRATION_TABLE_GROUP_CODES_DESC));
            g.Add(new MigrationTable(MigrateTableEnum.InventoryItems, false, RS.MIGRATION_TABLE_INVENTORY_ITEMS, RS.MIGRATION_TABLE_INVENTORY_ITEMS_DESC));
			g.Add( new MigrationTable( MigrateTableEnum.Manufacturers, false, RS.MIGRATION_TABLE_MANUFACTURERS, RS.MIGRATION_TABLE_MANUFACTURERS_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.Regions, false, RS.MIGRATION_TABLE_REGIONS, RS.MIGRATION_TABLE_REGIONS_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.NetAddressGroups, true, RS.MIGRATION_TABLE_NET_ADDRESS_GROUPS, RS.MIGRATION_TABLE_NET_ADDRESS_GROUPS_DESC ) );
			Add( g );

			g = new MigrationGroup( MigrateGroupEnum.Other, RS.MIGRATION_GROUP_OTHER );
			g.Add( new MigrationTable( MigrateTableEnum.SystemSettings, false, RS.MIGRATION_TABLE_SYSTEM_SETTINGS, RS.MIGRATION_TABLE_SYSTEM_SETTINGS_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.InstanceData, false, RS.MIGRATION_TABLE_INSTANCE_DATA, RS.MIGRATION_TABLE_INSTANCE_DATA_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.GlobalData, false, RS.MIGRATION_TABLE_GLOBAL_DATA, RS.MIGRATION_TABLE_GLOBAL_DATA_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.ProfileData, true, RS.MIGRATION_TABLE_PROFILE_DATA, RS.MIGRATION_TABLE_PROFILE_DATA_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.UserData, true, RS.MIGRATION_TABLE_USER_DATA, RS.MIGRATION_TABLE_USER_DATA_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.UserProfileData, true, RS.MIGRATION_TABLE_USER_PROFILE_DATA, RS.MIGRATION_TABLE_USER_PROFILE_DATA_DESC ) );
			Add( g );

			g = new MigrationGroup( MigrateGroupEnum.Supporting, RS.MIGRATION_GROUP_SUPPORTING );
			g.Add( new MigrationTable( MigrateTableEnum.Companies, false, RS.MIGRATION_TABLE_COMPANIES, RS.MIGRATION_TABLE_COMPANIES_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.Contacts, false, RS.MIGRATION_TABLE_CONTACTS, RS.MIGRATION_TABLE_CONTACTS_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.CompanyHeaders, true, RS.MIGRATION_TABLE_COMPANY_HEADERS, RS.MIGRATION_TABLE_COMPANY_HEADERS_DESC ) );
			// The PCAs entry takes its name and description from the EBRCBS resources, so its
			// label does not follow the enum name.
			g.Add( new MigrationTable( MigrateTableEnum.PCAs, true, RS.MIGRATION_TABLE_EBRCBS, RS.MIGRATION_TABLE_EBRCBS_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.Macros, false, RS.MIGRATION_TABLE_MACROS, RS.MIGRATION_TABLE_MACROS_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.MOSs, true, RS.MIGRATION_TABLE_MODEL_OPENING_STATEMENTS, RS.MIGRATION_TABLE_MODEL_OPENING_STATEMENTS_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.PriceListFilters, true, RS.MIGRATION_TABLE_PRICE_LIST_FILTERS, RS.MIGRATION_TABLE_PRICE_LIST_FILTERS_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.SketchTemplates, false, RS.MIGRATION_TABLE_SKETCH_TEMPLATES, RS.MIGRATION_TABLE_SKETCH_TEMPLATES_DESC ) );
			Add( g );

			// Reports holds a single table, so selecting the group or the table addresses the same
			// entry.
			g = new MigrationGroup( MigrateGroupEnum.Reports, RS.MIGRATION_GROUP_REPORTS );
			g.Add( new MigrationTable( MigrateTableEnum.Reports, false, RS.MIGRATION_TABLE_REPORTS, RS.MIGRATION_TABLE_REPORTS_DESC ) );
			Add( g );

			g = new MigrationGroup( MigrateGroupEnum.ClaimManager, RS.MIGRATION_GROUP_CLAIM_MANAGER );
			g.Add( new MigrationTable( MigrateTableEnum.NarrativeSections, false, RS.MIGRATION_TABLE_NARRATIVE_SECTIONS, RS.MIGRATION_TABLE_NARRATIVE_SECTIONS_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.PolicyForms, true, RS.MIGRATION_TABLE_POLICY_FORMS, RS.MIGRATION_TABLE_POLICY_FORMS_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.Processes, false, RS.MIGRATION_TABLE_PROCESSES, RS.MIGRATION_TABLE_PROCESSES_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.ProcessActivities, false, RS.MIGRATION_TABLE_PROCESS_ACTIVITIES, RS.MIGRATION_TABLE_PROCESS_ACTIVITIES_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.Reminders, false, RS.MIGRATION_TABLE_REMINDERS, RS.MIGRATION_TABLE_REMINDERS_DESC ) );
			Add( g );

			g = new MigrationGroup( MigrateGroupEnum.SmartObjects, RS.MIGRATION_GROUP_SMART_OBJECTS );
			g.Add( new MigrationTable( MigrateTableEnum.SmartObjects, false, RS.MIGRATION_TABLE_SMART_OBJECTS, RS.MIGRATION_TABLE_SMART_OBJECTS_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.Messages, false, RS.MIGRATION_TABLE_MESSAGES, RS.MIGRATION_TABLE_MESSAGES_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.MessageTemplates, false, RS.MIGRATION_TABLE_MESSAGE_TEMPLATES, RS.MIGRATION_TABLE_MESSAGE_TEMPLATES_DESC ) );
			Add( g );

			g = new MigrationGroup( MigrateGroupEnum.Estimates, RS.MIGRATION_GROUP_ESTIMATES );
			// Every table in the Estimates and PriceLists groups passes true for the flag.
			g.Add( new MigrationTable( MigrateTableEnum.Estimates, true, RS.MIGRATION_TABLE_ESTIMATES, RS.MIGRATION_TABLE_ESTIMATES_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.ArchivedEstimates, true, RS.MIGRATION_TABLE_ARCHIVED_ESTIMATES, RS.MIGRATION_TABLE_ARCHIVED_ESTIMATES_DESC ) );
			Add( g );

			g = new MigrationGroup( MigrateGroupEnum.PriceLists, RS.MIGRATION_GROUP_PRICE_LISTS );
			g.Add( new MigrationTable( MigrateTableEnum.PriceLists, true, RS.MIGRATION_TABLE_PRICE_LISTS, RS.MIGRATION_TABLE_PRICE_LISTS_DESC ) );
			g.Add( new MigrationTable( MigrateTableEnum.ArchivedPriceLists, true, RS.MIGRATION_TABLE_ARCHIVED_PRICE_LISTS, RS.MIGRATION_TABLE_ARCHIVED_PRICE_LISTS_DESC ) );
			Add( g );
		}

		/// <summary>
		/// Forwards the same value to every group in order; on an empty list nothing happens.
		/// </summary>
		public void SetFilter( bool profileTableFilterValue )
		{
			foreach ( var g in this )
			{
				g.SetFilter( profileTableFilterValue );
			}
		}

		/// <summary>
		/// Undoes SetFilter group by group; what each group restores is decided by MigrationGroup.
		/// </summary>
		public void ClearFilter()
		{
			foreach ( var g in this )
			{
				g.ClearFilter();
			}
		}

		/// <summary>
		/// Resets counts in every group, for example before another run reuses the same catalogue.
		/// </summary>
		public void ResetCounts()
		{
			foreach ( var g in this )
			{
				g.ResetCounts();
			}
		}

		/// <summary>
		/// Sets group-level selection through each group's Selected setter. The MigrateEngineParams
		/// constructor calls this with true right after LoadTables.
		/// </summary>
		public void SetSelections( bool selected )
		{
			foreach ( var g in this )
			{
				g.Selected = selected;
			}
		}
	}
}

/*
 * Holds the options for one migration run. Its defaults are: skip existing rows, show a success
 * message, and use one division with slice one. The constructor builds the table catalogue and
 * selects every group, so a new instance starts with all groups chosen. Groups and
 * ProfilesToMigrate expose fixed lists that callers change in place, not replace.
 */
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.App.FieldApp
{
	public class MigrateEngineParams
	{
		public readonly DynamicProgressDelegates DynamicProgressDelegates;

		private bool _skipExisting = true;
		private bool _showSuccessMessage = true;
		private int _divisions = 1;
		private int _slice = 1;

		[NotNull]
		private readonly List<string> _profilesToMigrate = new List<string>();
		[NotNull]
		private readonly MigrationGroups _groups = new MigrationGroups();

		public MigrateEngineParams( DynamicProgressDelegates dynamicProgressDelegates )
		{
			DynamicProgressDelegates = dynamicProgressDelegates;
			// LoadTables must run before SetSelections, because SetSelections only touches groups
			// already in the list.
			_groups.LoadTables();
			_groups.SetSelections( true );
		}

		public bool SkipExisting
		{
			get { return _skipExisting; }
			set { _skipExisting = value; }
		}

		public bool Delete { get; set; }
		public bool Silent { get; set; }

		public bool ShowSuccessMessage
		{
			get { return _showSuccessMessage; }
			set { _showSuccessMessage = value; }
		}

		public bool LogDetail { get; set; }
		public bool MigrateServer { get; set; }
		public bool UseGroups { get; set; }

		public int Divisions
		{
			get { return _divisions; }
			set { _divisions = value; }
		}

		public int Slice
		{
			get { return _slice; }
			set { _slice = value; }
		}

		[NotNull]
		public string OldDataPath { get; set; }

		public MigrationGroups Groups
		{
			get { return _groups; }
		}

		public MigrateDatabaseSettings DatabaseSettings { get; set; }

		[NotNull]
		public List<string> ProfilesToMigrate
		{
			get { return _profilesToMigrate; }
		}

		public bool OnlyProcessProfileData { get; set; }
	}
}

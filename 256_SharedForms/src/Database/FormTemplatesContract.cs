namespace Shared.Forms.Database
{
	public static class FormTemplatesContract
	{

		/// <summary>
		/// Doubles each single quote so the value can sit inside a '...' literal, e.g. a'b becomes
		/// a''b. Null, empty or whitespace-only input becomes an empty string, so such values are
		/// stored and matched as ''.
		/// </summary>
		private static string ToSafeParameter(this string parameter)
		{
			if (string.IsNullOrWhiteSpace(parameter))
			{
				return string.Empty;
			}

			parameter = parameter.Replace("'", "''");
			return parameter;
		}

		public static class PragmaStatements
		{
			/// <summary>
			/// SQLite keeps user_version as an integer in the database header, which lets reading
			/// and setting it serve as the schema version check and bump.
			/// </summary>
			private static string USER_VERSION => "user_version";

			public static string SelectDatabaseVersion => $"PRAGMA {USER_VERSION}";

			public static string SetSchemaVersion(long newVersion) => $"PRAGMA {USER_VERSION} = {newVersion}";

			public static string EnableWal() => "PRAGMA journal_mode=WAL; ";
		}

		public static class FormTemplateTable
		{
			/// <summary>
			/// version_id is the primary key while template_id is not unique, so one template can
			/// have many stored versions.
			/// </summary>
			public static readonly string CREATE_TABLE = "CREATE TABLE IF NOT EXISTS [form_template] ([version_id] TEXT PRIMARY KEY, [template_id] TEXT, [template_str] TEXT NOT NULL, [compatibility_number] INT );";
			public static readonly string DROP_TABLE = "DROP TABLE IF EXISTS [form_template]";

			public static string InsertStatement(string versionId, string templateId, string templateStr, int compatibilityNumber)
			{
				return "INSERT INTO [form_template] ([version_id], [template_id], [template_str], [compatibility_number]) "
						+ $"VALUES ('{versionId.ToSafeParameter()}', '{templateId.ToSafeParameter()}', '{templateStr.ToSafeParameter()}', {compatibilityNumber})";
			}

			public static string SelectTemplateVersionIdStatement(string versionId)
			{
				return "SELECT [template_str] FROM [form_template] WHERE [version_id] = '" + versionId.ToSafeParameter() + "'";
			}

			public static string SelectAllTemplateStrsWithTemplateIdStatement(string templateId)
			{
				return "SELECT [template_str] FROM [form_template] WHERE [template_id] = '" + templateId.ToSafeParameter() + "'";
			}

			public static string SelectCompatibiltyNumberStatement(string versionId)
			{
				return "SELECT [compatibility_number] FROM [form_template] WHERE [version_id] = '" + versionId.ToSafeParameter() + "'";
			}

			/// <summary>
			/// Adds compatibility_number to a table that lacks it; SQLite needs the DEFAULT for a
			/// NOT NULL column added this way, and existing rows receive 0.
			/// </summary>
			public static string AddCompatibilityColumnStatement
			{
				get
				{
					return "ALTER TABLE form_template ADD compatibility_number INT NOT NULL DEFAULT 0";
				}
			}

			public static string SelectAllVersionIdsStatement
			{
				get
				{
					return "SELECT [version_id] FROM [form_template]";
				}
			}
		}

		public static class FormMetadataTable
		{
			public static readonly string CREATE_TABLE = "CREATE TABLE IF NOT EXISTS [form_metadata] ([template_id] TEXT PRIMARY KEY, [template_metadata_str] TEXT NOT NULL );";
			public static readonly string DROP_TABLE = "DROP TABLE IF EXISTS [form_metadata]";

			/// <summary>
			/// template_id is this table's primary key, so INSERT OR REPLACE overwrites the
			/// existing row for the same template instead of failing.
			/// </summary>
			public static string InsertOrReplaceStatement(string templateId, string templateStr)
			{
				return $"INSERT OR REPLACE INTO [form_metadata] ([template_id], [template_metadata_str]) VALUES ('{templateId.ToSafeParameter()}', '{templateStr.ToSafeParameter()}')";
			}

			public static string SelectMetadataStrQuery(string templateId)
			{
				return "SELECT [template_metadata_str] FROM [form_metadata] WHERE [template_id] = '" + templateId.ToSafeParameter() + "'";
			}
		}

		public static class ActiveFormMetadataTable
		{
            public static string CreateTableStatement()
            {
                return CreateTableStatement("active_form_metadata");
            }

            /// <summary>
            /// tableName is concatenated without escaping; within this private scope it is only
            /// called with fixed names.
            /// </summary>
            private static string CreateTableStatement(string tableName)
            {
                // This table has no primary key, so the same template id and profile code pair can
                // be inserted more than once.
                return "CREATE TABLE IF NOT EXISTS [" + tableName + "] ([template_id] TEXT, [profile_code] TEXT );";
            }

			public static readonly string DROP_TABLE = "DROP TABLE IF EXISTS [active_form_metadata]";

			public static string DeleteActiveMetadataStatement(string profileCode)
			{
				return $"DELETE FROM [active_form_metadata] WHERE [profile_code] = '{profileCode.ToSafeParameter()}'";
			}

			public static string InsertStatement(string templateId, string profileCode)
			{
				return $"INSERT INTO [active_form_metadata] ([template_id], [profile_code]) VALUES ('{templateId.ToSafeParameter()}', '{profileCode.ToSafeParameter()}')";
			}

			public static string SelectSelectionTemplatesTemplateIds(string profileCode)
			{
				return $"SELECT [template_id] FROM [active_form_metadata] WHERE [profile_code] = '{profileCode.ToSafeParameter()}'";
			}

			public static string SelectSelectionTemplatesCountQuery(string profileCode)
			{
				return $"SELECT count(*) FROM [active_form_metadata] WHERE [profile_code] = '{profileCode.ToSafeParameter()}'";
			}

			/// <summary>
			/// Matches rows whose profile_code is the empty string, which is what InsertStatement
			/// stores for a null or blank profile code.
			/// </summary>
			public static string DeleteMasterMetadataStatement()
			{
				return $"DELETE FROM [active_form_metadata] WHERE [profile_code] = '{string.Empty}'";
			}

            /// <summary>
            /// Rebuilds the table by creating active_form_metadata_copy with the schema above,
            /// copying every row, dropping the original and renaming the copy. The four statements
            /// come back as one semicolon-joined string and must run in this order as a single
            /// batch.
            /// </summary>
            public static string UpdatePrimaryKeyColumnStatement()
            {
                return CreateTableStatement("active_form_metadata_copy") +
                    "INSERT INTO [active_form_metadata_copy] ([template_id], [profile_code]) SELECT [template_id], [profile_code] FROM [active_form_metadata];" +
                    "DROP TABLE [active_form_metadata];" +
                    "ALTER TABLE active_form_metadata_copy RENAME TO active_form_metadata;";
            }

			public static string DistinctProfileCodesQuery => "SELECT DISTINCT [profile_code] FROM [active_form_metadata]";
		}
	}
}

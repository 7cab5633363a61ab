/*
 * Stores downloaded form templates in a SQLite file: each template version and each form's
 * metadata is kept as a JSON string, and a third table links active template ids to profile codes.
 * Create builds the instance and runs InitializeDatabase, which makes the file and tables if
 * needed, stamps or migrates the schema version and switches on WAL. Each data method works on an
 * open connection supplied by the caller, through base-class helpers and SQL text from
 * FormTemplatesContract. Errors caught in the try blocks are logged as handled, with the
 * connection state and context keys, and an empty list, null or nothing comes back instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Claims.Services.FormBuilder.Data;
using Core.Sys;
using Mono.Data.Sqlite;
using Newtonsoft.Json;
using Shared.Caching;
using Shared.IoC;
using Shared.Logging;
using Shared.Managers;
using Ixrerio.Data.Forms;
using AnalyticsStrings = Shared.Logging.AnalyticsStrings;

namespace Shared.Forms.Database
{
    public class FormTemplatesDatabase : BaseSqliteDatabase, IFormTemplatesDatabase
    {
        /// <summary>
        /// Used for every serialize and deserialize call here, so stored JSON carries no $type
        /// names; templates are written from PartiallyDeserializedFormTemplate and read back as
        /// FormTemplateVersionDTO.
        /// </summary>
        private readonly JsonSerializerSettings _serializerSettings;

        /// <summary>
        /// Target schema version: a newly created database is stamped with it directly, and
        /// UpdateDatabaseIfNeeded raises lower stored versions to it one step at a time.
        /// </summary>
        public override int DatabaseVersion
        {
            get { return 2; }
        }

        public override string DatabaseFileName
        {
            get { return "JsonFormTemplates.db"; }
        }

        /// <summary>
        /// Built once in the constructor; InitializeDatabase opens its own connection with it, and
        /// FormTemplatesDBConnection reads it through the interface.
        /// </summary>
        public string ConnectionString { get; }

        /// <summary>
        /// The constructor only sets fields; InitializeDatabase runs afterwards, once
        /// ConnectionString is set, so the file is ready before the instance is returned.
        /// </summary>
        public static FormTemplatesDatabase Create(string directory)
        {
            var database = new FormTemplatesDatabase(directory);
            database.InitializeDatabase(directory);
            return database;
        }

        private FormTemplatesDatabase(string directory) : base(directory)
        {
            ConnectionString = MakeConnectionString();
            _serializerSettings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.None // does not include "$type" in json
            };
        }

        /// <summary>
        /// Resolves the logger on each call and always records the connection state; extra entries
        /// are copied in with Dictionary.Add, so they must not repeat the connection-state key, or
        /// Add throws ArgumentException.
        /// </summary>
        private void LogException(ExceptionLevel exceptionLevel, Exception e, ConnectionState connectionState, Dictionary<string, string> additionalLogInformation = null)
        {
            var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
            var logInformation = new Dictionary<string, string>
            {
                { AnalyticsStrings.LoggingKey.ConnectionState, connectionState.ToString() }
            };
            additionalLogInformation?.ForEach(kvp => logInformation.Add(kvp.Key, kvp.Value));
            logger.LogException(exceptionLevel, e, logInformation);
        }

        /// <summary>
        /// Order: make the file, open a connection, create and stamp the tables if the set is
        /// incomplete, run migrations, then enable WAL. Errors from stamping and WAL are logged and
        /// initialization carries on; the connection is closed when the using block ends.
        /// </summary>
        protected override void InitializeDatabase(string directory)
        {
            if (!FileExists())
            {
                CreateFile();
            }

            using (var connection = new SqliteConnection(ConnectionString))
            {
                connection.Open();
                if (!TablesExist(connection))
                {
                    // Set whenever the tables have to be created, which includes an existing file
                    // whose table count is off, and before creation runs.
                    FactoryManager.PreferenceFactory.Create().RedownloadedFormTemplatesCount = 1;
                    CreateTables(connection);
                    // Stamping the new tables with DatabaseVersion makes the following
                    // UpdateDatabaseIfNeeded do nothing; if stamping fails, the version read next
                    // is whatever the file holds, and the migration steps run.
                    try
                    {
                        // ReSharper disable once UnusedVariable
                        var _ = Update(connection, true, FormTemplatesContract.PragmaStatements.SetSchemaVersion(DatabaseVersion));
                    }
                    catch (Exception e)
                    {
                        LogException(ExceptionLevel.Handled, e, connection.State);
                    }
                }

                // Runs for new and existing files alike; an existing file at version 1 gets only
                // the second step.
                UpdateDatabaseIfNeeded(connection);

                try
                {
                    using (var command = connection.CreateCommand())
                    {
                        // A WAL error is only logged and does not stop initialization.
                        command.CommandText = FormTemplatesContract.PragmaStatements.EnableWal();
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    LogException(ExceptionLevel.Handled, e, connection.State);
                }
            }
        }

        /// <summary>
        /// Migrates in steps. Version 0 gets the compatibility column and is set to 1, then any
        /// version below 2 gets the metadata changes and is set to 2. Example: stored 0 runs both
        /// Update calls, 1 runs only the second, 2 runs neither. An error in either call is logged
        /// with a message, and any step after it is skipped.
        /// </summary>
        private void UpdateDatabaseIfNeeded(SqliteConnection connection)
        {
            // No result gives 0 through FirstOrDefault, which sends the database through both
            // steps.
            var version = SelectScalar<long>(connection, FormTemplatesContract.PragmaStatements.SelectDatabaseVersion).FirstOrDefault();
            try
            {
                if (version < DatabaseVersion)
                {
                    if (version == 0)
                    {
                        Update(connection, true, new[] { FormTemplatesContract.FormTemplateTable.AddCompatibilityColumnStatement, FormTemplatesContract.PragmaStatements.SetSchemaVersion(1L) });
                    }

                    // Deletes the master metadata rows and changes the primary key column of the
                    // active metadata table, then stamps 2; it also runs for a version just raised
                    // from 0.
                    Update(connection, true, new[] { FormTemplatesContract.ActiveFormMetadataTable.DeleteMasterMetadataStatement(), FormTemplatesContract.ActiveFormMetadataTable.UpdatePrimaryKeyColumnStatement(), FormTemplatesContract.PragmaStatements.SetSchemaVersion(2L) });
                }
            }
            catch (Exception e)
            {
                IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Error, MessageSensitivity.NonSensitive, "Error occured while trying to upgrade the JSON Form Template database.");
                LogException(ExceptionLevel.Handled, e, connection.State);
            }
        }

        /// <summary>
        /// Creates all three tables in one Create call; an error is logged, and the method returns
        /// normally either way.
        /// </summary>
        public override void CreateTables(SqliteConnection connection)
        {
            try
            {
                Create(connection, true, new[] { FormTemplatesContract.FormTemplateTable.CREATE_TABLE, FormTemplatesContract.FormMetadataTable.CREATE_TABLE, FormTemplatesContract.ActiveFormMetadataTable.CreateTableStatement() });
            }
            catch (Exception e)
            {
                LogException(ExceptionLevel.Handled, e, connection.State);
            }
        }

        /// <summary>
        /// Drops all three tables in one Delete call; errors are logged, and the method returns
        /// normally.
        /// </summary>
        public override void DeleteTables(SqliteConnection connection)
        {
            try
            {
                // ReSharper disable once UnusedVariable
                var _ = Delete(connection, true, new[] { FormTemplatesContract.FormTemplateTable.DROP_TABLE, FormTemplatesContract.FormMetadataTable.DROP_TABLE, FormTemplatesContract.ActiveFormMetadataTable.DROP_TABLE });
            }
            catch (Exception e)
            {
                LogException(ExceptionLevel.Handled, e, connection.State);
            }
        }

        /// <summary>
        /// Counts every table in sqlite_master except android_metadata and sqlite_sequence and
        /// compares the count with the list's length; the names themselves are never checked.
        /// Example: three tables of any names give true, while two, or four after an extra table is
        /// added, give false and lead InitializeDatabase to create the tables.
        /// </summary>
        protected override bool TablesExist(SqliteConnection connection)
        {
            var tableNames = new List<string> { "form_template", "form_metadata", "active_form_metadata" };

            return SelectScalar<long>(connection, "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name != 'android_metadata' AND name != 'sqlite_sequence'").FirstOrDefault() == tableNames.Count;
        }

        /// <summary>
        /// Serializes the whole template to JSON and inserts it with its id, template id and
        /// compatibility number; on failure the template id is logged and nothing is thrown.
        /// </summary>
        public void InsertTemplate(SqliteConnection connection, PartiallyDeserializedFormTemplate template)
        {
            try
            {
                var templateAsJsonStr = JsonConvert.SerializeObject(template, settings: _serializerSettings);
                // ReSharper disable once UnusedVariable
                var _ = Insert(connection, true, FormTemplatesContract.FormTemplateTable.InsertStatement(template.Id, template.FormTemplateId, templateAsJsonStr, template.CompatibilityNumber));
            }
            catch (Exception e)
            {
                LogException(ExceptionLevel.Handled, e, connection.State, new Dictionary<string, string> { { AnalyticsStrings.LoggingKey.Template, template.FormTemplateId } });
            }
        }

        /// <summary>
        /// Reads the first result set of the distinct profile code query; returns an empty list
        /// when there is no reader, no row or an outer error.
        /// </summary>
        public IEnumerable<string> GetDistinctProfileCodes(SqliteConnection connection)
        {
            var profileCodes = new List<string>();

            try
            {
                using (var reader = SelectData(connection, FormTemplatesContract.ActiveFormMetadataTable.DistinctProfileCodesQuery).FirstOrDefault())
                {
                    if (reader != null)
                    {
                        var profileCodeIndex = reader.GetOrdinal("profile_code");

                        while (reader.Read())
                        {
                            // A row that fails to read is logged and skipped, so one bad row does
                            // not stop the rest; null codes are left out.
                            try
                            {
                                var code = reader.GetString(profileCodeIndex);
                                if (code != null)
                                {
                                    profileCodes.Add(code);
                                }
                            }
                            catch (Exception e)
                            {
                                LogException(ExceptionLevel.Handled, e, connection.State);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogException(ExceptionLevel.Handled, e, connection.State);
            }

            return profileCodes;
        }

        /// <summary>
        /// Same pattern as GetDistinctProfileCodes, for every version_id in the template table: bad
        /// rows are logged and skipped, null ids are left out, and an error gives an empty list.
        /// </summary>
        public IEnumerable<string> GetAllVersionIds(SqliteConnection connection)
        {
            List<String> versionIds = new List<string>();
            try
            {
                using (var reader = SelectData(connection, FormTemplatesContract.FormTemplateTable.SelectAllVersionIdsStatement).FirstOrDefault())
                {
                    if (reader != null)
                    {
                        var versionIdIndex = reader.GetOrdinal("version_id");

                        while (reader.Read())
                        {
                            try
                            {
                                var id = reader.GetString(versionIdIndex);
                                if (id != null)
                                {
                                    versionIds.Add(id);
                                }
                            }
                            catch (Exception e)
                            {
                                LogException(ExceptionLevel.Handled, e, connection.State);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogException(ExceptionLevel.Handled, e, connection.State);
            }

            return versionIds;
        }

        /// <summary>
        /// Serializes the metadata and inserts or replaces the row keyed by metadata.Id, so a
        /// second call with the same id overwrites the first.
        /// </summary>
        public void InsertOrReplaceMetadata(SqliteConnection connection, FormMetaData metadata)
        {
            try
            {
                var metadataAsJsonStr = JsonConvert.SerializeObject(metadata, settings: _serializerSettings);
                // ReSharper disable once UnusedVariable
                var _ = Insert(connection, true, FormTemplatesContract.FormMetadataTable.InsertOrReplaceStatement(metadata.Id, metadataAsJsonStr));
            }
            catch (Exception e)
            {
                LogException(ExceptionLevel.Handled, e, connection.State, new Dictionary<string, string> { { AnalyticsStrings.LoggingKey.Metadata, metadata.Id } });
            }
        }

        /// <summary>
        /// Replaces the profile's active set in one Update call, with the delete first so the
        /// inserts start from an empty set. Example: ids A and B for profile P give a delete for P,
        /// then inserts A/P and B/P; an empty id sequence only clears P.
        /// </summary>
        public void UpdateActiveMetadata(SqliteConnection connection, IEnumerable<string> activeFormTemplateIds, string profileCode)
        {
            try
            {
                var statements = new List<string>
                {
                    // delete any rows already for this profile code
                    FormTemplatesContract.ActiveFormMetadataTable.DeleteActiveMetadataStatement(profileCode)
                };

                // rebuild the rows
                statements.AddRange(activeFormTemplateIds.Select(id => FormTemplatesContract.ActiveFormMetadataTable.InsertStatement(id, profileCode)));

                // ReSharper disable once UnusedVariable
                var _ = Update(connection, true, statements.ToArray());
            }
            catch (Exception e)
            {
                // Joins the ids for the log, each followed by a space: A and B give "A B ".
                var listOfTemplateIds = "";
                activeFormTemplateIds.ForEach(id => listOfTemplateIds += $"{id} ");
                LogException(ExceptionLevel.Handled, e, connection.State, new Dictionary<string, string> { { AnalyticsStrings.LoggingKey.FormIDs, listOfTemplateIds }, { AnalyticsStrings.LoggingKey.ProfileCode, profileCode } });
            }
        }

        /// <summary>
        /// Null when no row matches versionId; null plus a log entry when the JSON cannot be
        /// deserialized.
        /// </summary>
        public FormTemplateVersionDTO SelectTemplate(SqliteConnection connection, string versionId)
        {
            var templateJson = SelectScalar<string>(connection, FormTemplatesContract.FormTemplateTable.SelectTemplateVersionIdStatement(versionId)).FirstOrDefault();

            try
            {
                return templateJson == null ? null : JsonConvert.DeserializeObject<FormTemplateVersionDTO>(templateJson, settings: _serializerSettings);
            }
            catch (Exception e)
            {
                LogException(ExceptionLevel.Handled, e, connection.State, new Dictionary<string, string> { { AnalyticsStrings.LoggingKey.VersionID, versionId } });
                return null;
            }
        }

        /// <summary>
        /// Looks up the metadata JSON by template id; null for no row, null plus a log entry for
        /// bad JSON.
        /// </summary>
        public FormMetaData SelectMetadata(SqliteConnection connection, string templateId)
        {
            var metadataStr = SelectScalar<string>(connection, FormTemplatesContract.FormMetadataTable.SelectMetadataStrQuery(templateId)).FirstOrDefault();
            try
            {
                return metadataStr == null ? null : JsonConvert.DeserializeObject<FormMetaData>(metadataStr, settings: _serializerSettings);
            }
            catch (Exception e)
            {
                LogException(ExceptionLevel.Handled, e, connection.State, new Dictionary<string, string> { { AnalyticsStrings.LoggingKey.TemplateID, templateId } });
                return null;
            }
        }

        /// <summary>
        /// Gives 0 when there is no metadata, no active version id, or no template row for that
        /// version, since FirstOrDefault on an int yields 0.
        /// </summary>
        public int SelectCompatibilityNumberOfActiveTemplate(SqliteConnection connection, string templateId)
        {
            var metadata = SelectMetadata(connection, templateId);
            if (string.IsNullOrEmpty(metadata?.ActiveVersionId))
            {
                return 0;
            }

            return SelectScalar<int>(connection, FormTemplatesContract.FormTemplateTable.SelectCompatibiltyNumberStatement(metadata.ActiveVersionId)).FirstOrDefault();
        }

        /// <summary>
        /// Gives 0 when no row matches versionId.
        /// </summary>
        public int SelectCompatibilityNumberOfTemplateVersion(SqliteConnection connection, string versionId)
        {
            return SelectScalar<int>(connection, FormTemplatesContract.FormTemplateTable.SelectCompatibiltyNumberStatement(versionId)).FirstOrDefault();
        }

        /// <summary>
        /// Resolves the template id to its active version through the metadata, then loads that
        /// version's JSON; null when there is no active version.
        /// </summary>
        public FormTemplateVersionDTO SelectActiveTemplate(SqliteConnection connection, string templateId)
        {
            var metadata = SelectMetadata(connection, templateId);
            if (string.IsNullOrEmpty(metadata?.ActiveVersionId))
            {
                return null;
            }

            var templateJson = SelectScalar<string>(connection, FormTemplatesContract.FormTemplateTable.SelectTemplateVersionIdStatement(metadata.ActiveVersionId)).FirstOrDefault();
            try
            {
                // If the active version has no template row, templateJson is null and JsonConvert
                // throws ArgumentNullException, which is caught below and also gives null.
                return JsonConvert.DeserializeObject<FormTemplateVersionDTO>(templateJson, settings: _serializerSettings);
            }
            catch (Exception e)
            {
                LogException(ExceptionLevel.Handled, e, connection.State, new Dictionary<string, string> { { AnalyticsStrings.LoggingKey.TemplateID, templateId } });
                return null;
            }
        }

        /// <summary>
        /// Walks the profile's active template ids and loads each one's metadata with a separate
        /// query on the same connection while the reader is still open.
        /// </summary>
        public IEnumerable<FormMetaData> SelectActiveTemplateMetadatas(SqliteConnection connection, string profileCode)
        {
            var metadatas = new List<FormMetaData>();

            try
            {
                using (var reader = SelectData(connection, FormTemplatesContract.ActiveFormMetadataTable.SelectSelectionTemplatesTemplateIds(profileCode)).FirstOrDefault())
                {
                    if (reader != null)
                    {
                        var templateIdIndex = reader.GetOrdinal("template_id");
                        while (reader.Read())
                        {
                            var templateId = reader.GetString(templateIdIndex);
                            // find the form metadata for this template and see if it has an active version, if it does add it to the metadatas list
                            var metadata = SelectMetadata(connection, templateId);
                            // Only null is tested here, so an empty ActiveVersionId is kept; an
                            // exception anywhere ends the loop, and the list gathered so far is
                            // returned.
                            if (metadata?.ActiveVersionId != null)
                            {
                                metadatas.Add(metadata);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogException(ExceptionLevel.Handled, e, connection.State, new Dictionary<string, string> { { AnalyticsStrings.LoggingKey.ProfileCode, profileCode } });
            }

            return metadatas;
        }

        /// <summary>
        /// True when the version query for versionId returns a non-null value.
        /// </summary>
        public bool IsTemplateCached(SqliteConnection connection, string versionId)
        {
            return SelectScalar<string>(connection, FormTemplatesContract.FormTemplateTable.SelectTemplateVersionIdStatement(versionId)).FirstOrDefault() != null;
        }

        /// <summary>
        /// True when at least one stored template row matches templateId, whatever its version.
        /// </summary>
        public bool IsAnyVersionOfTemplateCached(SqliteConnection connection, string templateId)
        {
            return SelectScalar<string>(connection, FormTemplatesContract.FormTemplateTable.SelectAllTemplateStrsWithTemplateIdStatement(templateId)).FirstOrDefault() != null;
        }

        public long GetActiveTemplateMetadataCount(SqliteConnection connection, string profileCode)
        {
            var result = SelectScalar<long>(connection, FormTemplatesContract.ActiveFormMetadataTable.SelectSelectionTemplatesCountQuery(profileCode));
            // The null-conditional and ?? give 0 for a null result or no row.
            return result?.FirstOrDefault() ?? 0;
        }
    }
}

/*
 * Opens one SQLite connection to the form template store and forwards each data call to the
 * IFormTemplatesDatabase resolved from the IoC container, passing that connection along so a
 * caller can run several queries without reopening. Instances come only from CreateConnection. The
 * constructor resolves the database, opens a connection from its ConnectionString and hooks the
 * Update event, which writes every row change to the console. Dispose closes the connection,
 * unhooks the handler and disposes it, so an instance belongs in a using block. Each public method
 * is a one-line delegation, so the SQL and the error handling live in the resolved database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Claims.Services.FormBuilder.Data;
using Mono.Data.Sqlite;
using Shared.IoC;
using Ixrerio.Data.Forms;

namespace Shared.Forms.Database
{
    public class FormTemplatesDBConnection : IDisposable
    {
        /// <summary>
        /// Resolved once per instance; it supplies the connection string and runs every query.
        /// </summary>
        private IFormTemplatesDatabase _database;

        /// <summary>
        /// Created and opened in Open; closed, unhooked and disposed in Dispose, so calls belong
        /// between CreateConnection and Dispose.
        /// </summary>
        private SqliteConnection _connection;

        /// <summary>
        /// _database has to be resolved before Open, because Open reads its ConnectionString; a
        /// failure to resolve or to open propagates out of CreateConnection.
        /// </summary>
        private FormTemplatesDBConnection()
        {
            _database = IoCContainer.Instance.Resolve<IFormTemplatesDatabase>();
            Open(_database.ConnectionString);
        }

        public static FormTemplatesDBConnection CreateConnection()
        {
            return new FormTemplatesDBConnection();
        }

        /// <summary>
        /// Close runs first, so the connection is closed and the Update handler removed before the
        /// connection object itself is disposed.
        /// </summary>
        public void Dispose()
        {
            Close();
            _connection.Dispose();
        }

        public void CreateTables()
        {
            _database.CreateTables(_connection);
        }

        public void DeleteTables()
        {
            _database.DeleteTables(_connection);
        }

        public void InsertTemplate(PartiallyDeserializedFormTemplate template)
        {
            _database.InsertTemplate(_connection, template);
        }

        public IEnumerable<string> GetDistinctProfileCodes()
        {
            return _database.GetDistinctProfileCodes(_connection);
        }

        public void InsertOrReplaceMetadata(FormMetaData metaData)
        {
            _database.InsertOrReplaceMetadata(_connection, metaData);
        }

        public void UpdateActiveMetadata(IEnumerable<string> activeFormTemplateIds, string profileCode)
        {
            _database.UpdateActiveMetadata(_connection, activeFormTemplateIds, profileCode);
        }

        public IEnumerable<string> GetAllVersionIds()
        {
            return _database.GetAllVersionIds(_connection);
        }

        public int SelectCompatibilityNumberOfActiveTemplate(string templateId)
        {
            return _database.SelectCompatibilityNumberOfActiveTemplate(_connection, templateId);
        }

        public int SelectCompatibilityNumberOfTemplateVersion(string versionId)
        {
            return _database.SelectCompatibilityNumberOfTemplateVersion(_connection, versionId);
        }

        public FormTemplateVersionDTO SelectActiveTemplate(string templateId)
        {
            return _database.SelectActiveTemplate(_connection, templateId);
        }

        public FormTemplateVersionDTO SelectTemplate(string versionId)
        {
            return _database.SelectTemplate(_connection, versionId);
        }

        public IEnumerable<FormMetaData> SelectActiveTemplateMetadatas(string profileCode)
        {
            return _database.SelectActiveTemplateMetadatas(_connection, profileCode);
        }

        public FormMetaData SelectMetadata(string templateId)
        {
            return _database.SelectMetadata(_connection, templateId);
        }

        public bool IsTemplateCached(string versionId)
        {
            return _database.IsTemplateCached(_connection, versionId);
        }

        public bool IsAnyVersionOfTemplateCached(string templateId)
        {
            return _database.IsAnyVersionOfTemplateCached(_connection, templateId);
        }

        public long GetActiveTemplateMetadataCount(string profileCode)
        {
            return _database.GetActiveTemplateMetadataCount(_connection, profileCode);
        }

        /// <summary>
        /// The handler is attached before opening, so no change made on this connection goes
        /// unreported; the state check opens only a connection that is still closed, which a newly
        /// built one is.
        /// </summary>
        private void Open(string connectionString)
        {
            _connection = new SqliteConnection(connectionString);
            _connection.Update += ConnectionUpdated;
            if (_connection.State == ConnectionState.Closed)
            {
                _connection.Open();
            }
        }

        /// <summary>
        /// Closes only an open connection but always removes the handler, so a connection that
        /// never opened is still unhooked.
        /// </summary>
        private void Close()
        {
            if (_connection.State == ConnectionState.Open)
            {
                _connection.Close();
            }

            _connection.Update -= ConnectionUpdated;
        }

        /// <summary>
        /// SQLite raises this once for each changed row; e gives the kind of change, the database,
        /// the table and the row id.
        /// </summary>
        private void ConnectionUpdated(object sender, UpdateEventArgs e)
        {
            Console.WriteLine($"{nameof(FormTemplatesDBConnection)} - Update/Delete/Insert - Event: {e.Event}, Database: {e.Database}, Table: {e.Table}, Row: {e.RowId}");
        }
    }
}

/*
 * Contract for the SQLite template store used by FormTemplatesDBConnection: ConnectionString lets
 * a caller open a connection, and every other member takes that open SqliteConnection as its first
 * argument, so one connection serves a series of calls and its opening and closing stay with the
 * caller. Template versions are addressed by version id, metadata and active versions by template
 * id, and active sets by profile code; the contract also extends IDisposable.
 */
using System;
using System.Collections.Generic;
using Claims.Services.FormBuilder.Data;
using Mono.Data.Sqlite;
using Ixrerio.Data.Forms;

namespace Shared.Forms.Database
{
    public interface IFormTemplatesDatabase : IDisposable
    {
        string ConnectionString { get; }
        void CreateTables(SqliteConnection connection);
        void DeleteTables(SqliteConnection connection);
        void InsertTemplate(SqliteConnection connection, PartiallyDeserializedFormTemplate template);
        IEnumerable<string> GetDistinctProfileCodes(SqliteConnection connection);
        void InsertOrReplaceMetadata(SqliteConnection connection, FormMetaData metadata);
        void UpdateActiveMetadata(SqliteConnection connection, IEnumerable<string> activeFormTemplateIds, string profileCode);
        IEnumerable<string> GetAllVersionIds(SqliteConnection connection);
        int SelectCompatibilityNumberOfActiveTemplate(SqliteConnection connection, string templateId);
        int SelectCompatibilityNumberOfTemplateVersion(SqliteConnection connection, string versionId);
        FormTemplateVersionDTO SelectActiveTemplate(SqliteConnection connection, string templateId);
        FormTemplateVersionDTO SelectTemplate(SqliteConnection connection, string versionId);
        IEnumerable<FormMetaData> SelectActiveTemplateMetadatas(SqliteConnection connection, string profileCode);
        FormMetaData SelectMetadata(SqliteConnection connection, string templateId);
        bool IsTemplateCached(SqliteConnection connection, string versionId);
        bool IsAnyVersionOfTemplateCached(SqliteConnection connection, string templateId);
        long GetActiveTemplateMetadataCount(SqliteConnection connection, string profileCode);
    }
}

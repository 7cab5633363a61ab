namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Interface for implementations that need to perform operations when adding, updating, or deleting a Model Statement 
    /// from a user or profile database. For example checking for new updates after a Model Statement has been added
    /// from a template database.
    /// </summary>
    public interface IModelStatementExtensions
    {
        void OnAfterAdd(string statementName, string profileCode);
        /// <summary>
        /// The profile code is passed with both names because statements are grouped by profile.
        /// </summary>
        void OnAfterUpdate(string newName, string oldName, string profileCode);
        void OnAfterDelete(string statementName, string profileCode);
        void AddExclusion(string statementName);
        void RemoveExclusion(string statementName);
    }
}

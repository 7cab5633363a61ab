namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Interface for implementations that need to perform operations when adding, updating, or deleting a sketch template 
    /// from a user or profile database. For example checking for new updates after a sketch template has been added
    /// from a template database.
    /// </summary>
    public interface ISketchTemplateExtensions
    {
        void OnAfterAdd(string name);
        /// <summary>
        /// Both names are passed so a renamed template can be traced.
        /// </summary>
        void OnAfterUpdate(string newName, string oldName);
        void OnAfterDelete(string name);
        void AddExclusion(string name);
        void RemoveExclusion(string name);
    }
}

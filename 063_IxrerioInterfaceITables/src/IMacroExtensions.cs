namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Interface for implementations that need to perform operations when adding, updating, or deleting a macro 
    /// from a user or profile database. For example checking for new updates after a macro has been added
    /// from a template database.
    /// </summary>
    public interface IMacroExtensions
    {
        void OnAfterAdd(string macroName);
        void OnAfterDelete(string macroName);
        /// <summary>
        /// Both names are passed so a rename can be followed from the old macro to the new one.
        /// </summary>
        void OnAfterUpdate(string newMacroName, string oldMacroName);
        /// <summary>
        /// Adds a macro name to the exclusion set used by these hooks.
        /// </summary>
        void AddExclusion(string macroName);
        void RemoveExclusion(string macroName);
    }
}

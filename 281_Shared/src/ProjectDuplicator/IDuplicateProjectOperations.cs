namespace Shared.ProjectDuplicator
{
    public interface IDuplicateProjectOperations
    {
        /// <summary>
        /// Checks that the new project code and profile are acceptable before a duplicate is made.
        /// </summary>
        bool IsValidForDuplication(ProjectDuplicatorSettings settings, string newProjectCode, string newProfileCode);

        /// <summary>
        /// This will return the projectcode if duplicated correctly or null if there was an error
        /// </summary>        
        string DuplicateProject(ProjectDuplicatorSettings settings, string newProjectCode, string newProfileCode);
    }
}

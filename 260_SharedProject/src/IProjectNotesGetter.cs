using System.Threading.Tasks;

namespace Shared.Project
{
    /// <summary>
    /// Is responsible for getting project notes that the user has taken.
    /// </summary>
    public interface IProjectNotesGetter
    {
        /// <summary>
        /// Gets the project notes as a string.
        /// </summary>
        Task<string> GetProjectNotes();
    }
}

/*
 * Single asynchronous call that yields a project's notes as a string.
 */
using System.Threading.Tasks;

namespace Shared.Project
{
    public interface IProjectNotesGetter
    {
        Task<string> GetProjectNotes();
    }
}

// Written for the build: the interface of WindowsUserAssociationsTable (Tables/WindowsUserAssociationsTable.cs)
// through which 041's DesktopLoginModel asks whether the last signed-in user may sign in offline.
namespace Ixrerio.IDb.Windows.ITables
{
    public interface IWindowsUserAssociationTable
    {
        bool FendanexIdMatchesCurrentWindowsUser(string fendanexId);
        string GetAlternateId(string windowsUser);
        bool AddOrUpdateCurrentUserRecord(string fendanexId, string alternateId);
    }
}

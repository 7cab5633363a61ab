// Written for the build: the interface of UserAuthenticationsTable (Tables/UserAuthenticationsTable.cs) through which
// 130's UserDeviceSettings reaches the users' sign-in tokens.
using Ixrerio.Db.Windows.Records;

namespace Ixrerio.IDb.Windows.ITables
{
    public interface IUserAuthenticationsTable
    {
        bool TryGetRecord(string fendanexId, out UserAuthentication record);
        bool TryGetRecordDefaultNewObject(string fendanexId, out UserAuthentication record);
        bool TryAddOrUpdateUserRecord(UserAuthentication record);
    }
}

/*
 * Copies authentication data from per-user device settings documents into the user authentications
 * table, one record per user. The constructor captures the user collection and a table. Migrate
 * then walks the users and adds a record only for a user whose ID has none yet, so a second run
 * adds nothing new.
 */
namespace Ixrerio.App.Helper
{
    using Core.Data;
    using Ixrerio.Db.Windows.Records;
    using Ixrerio.Db.Windows.Tables;
    using Ixrerio.IDb.Windows.ITables;

    public class AuthenticationDocMigration
    {
        private readonly IUserAuthenticationsTable _userAuthenticationsTable;
        private readonly UsersDeviceSettingsDoc _users;

        public AuthenticationDocMigration(UsersDeviceSettingsDoc users, IUserAuthenticationsTable table = null)
        {
            _users = users;
            // When no table is passed, a new UserAuthenticationsTable is built, so callers can
            // supply a different table implementation.
            _userAuthenticationsTable = table ?? new UserAuthenticationsTable();
        }

        public void Migrate()
        {
            if (_users == null || _users.Count == 0)
            {
                return;
            }

            UserAuthentication migratedUser;
            foreach (UserDeviceSettingsDoc user in _users)
            {
                // A user whose ID already has a record is skipped, so existing records are never
                // overwritten by document values.
                if (!_userAuthenticationsTable.TryGetRecord(user.UserXid, out migratedUser))
                {
                    // The record is keyed by UserXid and takes its cookie and ticket fields from
                    // the user's AuthenticationDoc; AuthToken starts empty.
                    var authentication = new UserAuthentication
                                         {
                                             FendanexId = user.UserXid,
                                             AuthCookieDomain = user.AuthenticationDoc.AuthCookieDomain,
                                             AuthCookieName = user.AuthenticationDoc.AuthCookieName,
                                             AuthCookieToken = user.AuthenticationDoc.AuthCookieToken,
                                             AuthCookieValue = user.AuthenticationDoc.AuthCookieValue,
                                             XidTicket = user.AuthenticationDoc.XidTicket,
                                             XidTicketTicks = user.AuthenticationDoc.XidTicketTicks,
                                             AuthToken = string.Empty
                                         };

                    _userAuthenticationsTable.TryAddOrUpdateUserRecord(authentication);
                }
            }
        }
    }
}

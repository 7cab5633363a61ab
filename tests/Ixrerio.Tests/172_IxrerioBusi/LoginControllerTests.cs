using System;
using System.Collections.Generic;
using System.IO;
using Core.Data;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.ITables;
using Ixrerio.Busi;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The program's start below its window (107's Xact.Init, which x.exe's App.DoRun calls) on a SQLite product
    /// database: 172's Security checks the licensed seats, then LoginController takes the user's ID and password.
    /// The user is made through the product's own classes. No licence key is made: the licence checks refuse.
    /// </summary>
    public class LoginControllerTests : IDisposable
    {
        private const string UserID = "ADJUSTER";
        private const string Password = "Hail-2026";

        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "LoginControllerTests-" + Guid.NewGuid().ToString("N"));
        private readonly Xm8State _state;
        private readonly List<string> _questions = new List<string>();

        public LoginControllerTests()
        {
            _state = ProductDatabase.State(_dataPath, "login");
        }

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        [Fact]
        public void TheStartIsRefusedAtTheLicensedSeats()
        {
            // Xact.Init checks the concurrent users before it shows the login: with no licence there is no seat.
            string reason;
            using (var security = new Security(_state))
                Assert.False(security.CheckConcurrentUsers(out reason));
            Assert.Equal(Core.Data.Res.RS.CONCURRENT_USERS(0, ApplicationData.GetApplicationForDisplay()), reason);
        }

        /// <summary>
        /// The password rule is the user document's (LoginController.CheckPassword applies it to the stored user); the
        /// user is not stored, so the login stops at the user's ID, with the right password as with any other.
        /// </summary>
        [Fact]
        public void TheUsersPasswordIsCheckedButTheUserIsNotStoredPastTheCompressionLicence()
        {
            // A user as the login adds a new one (LoginController.HandleNewUser): the default roles and a password.
            UserRecord user = UserStateBase.CreateUser(UserID, null, _state.CoreTables);
            user.UserDoc.ChangePassword(Password);
            Assert.True(user.UserDoc.CheckPassword(Password));
            Assert.False(user.UserDoc.CheckPassword("hail-2026"));
            // The user table keeps the user's document compressed: the compression library's licence check refuses it.
            Assert.False(_state.CoreTables.User.Add(user));

            // So the login window finds no such user (the Fendanex ID server is not here either); it is not asked
            // whether to add one (the user would answer yes), and the password is not reached.
            var controller = new LoginController(new Security(_state), (question, defaultAnswer) => { _questions.Add(question); return true; }, null, null);
            LoginController.FailedFieldEnum failed;
            string reason;
            Assert.False(controller.ValidateAll(UserID, false, Password, false, false, false, out failed, out reason));
            Assert.Equal(LoginController.FailedFieldEnum.User, failed);
            // Its ID is unknown, and the database takes no new users (its security settings as made).
            Assert.Equal(Core.Data.Res.RS.USER_UNKNOWN, reason);
            Assert.False(_state.SecurityMasterDoc.AllowNewUsers);
            Assert.Empty(_questions);
            Assert.NotEqual(UserID, _state.UserCode);
        }
    }
}

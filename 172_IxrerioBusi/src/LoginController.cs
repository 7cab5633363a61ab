/*
 * Validates one login attempt in stages and makes the resulting user current in the shared state.
 * ValidateAll stores the auto-create flag and calls ValidateUserAndPassword, which runs these
 * steps in order: ValidateUser (XID authorization unless the company is standalone, then local
 * lookup, linking or creation of a user record), ValidatePassword unless that step cleared the
 * check, the association prompt, and finally the license and active-session checks. ValidateUser
 * sets the connection and association flags that HandleNewUser, ValidatePassword, CheckPassword
 * and ShowAssociationsWindow read later, so these fields carry state between the stages. A user
 * created during the attempt is recorded in the Security object's NewUserID and deleted again if a
 * later stage fails or throws. Yes/no questions, license editing and the association UI are
 * delegated to handlers supplied by the caller.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using InstanceType = Core.Data.InstanceType;

namespace Ixrerio.Busi
{
   /// <summary>
   /// Per-attempt flags live in fields and are read across several private methods; disposing the
   /// controller also disposes the Security object passed to the constructor.
   /// </summary>
   public class LoginController : IDisposable
   {
      /// <summary>
      /// ValidateUser treats this XID error code, like UNKNOWN_ERROR_CONNECTING_TO_XID, as meaning
      /// the service was never reached, which enables the offline paths; any other error code
      /// counts as a reachable service that rejected the login.
      /// </summary>
      private const int INVALID_XID_CONNECTION_ERROR_CODE = -1;
      private const int UNKNOWN_ERROR_CONNECTING_TO_XID = 13;
      /// <summary>
      /// One total shared by all users, not a per-user allowance: CheckPassword subtracts every
      /// user's used grace logins from it.
      /// </summary>
      private const int GRACE_LOGINS_ALLOWED = 5;

      #region Members

      private readonly Security _security;
      /// <summary>
      /// Copied from ValidateAll; when true, HandleNewUser creates users without asking and
      /// UserHasLicense never offers license editing.
      /// </summary>
      private bool _autoCreateUser;
      private readonly YesNoQuestionHandler _yesNoQuestionFunction;
      private readonly ModifyUserLicensesHandler _modifyUserLicensesFunction;
      /// <summary>
      /// Shows the association UI for the current state and answers through the callback with
      /// whether association happened, the XID response and the password to store.
      /// </summary>
      private readonly Action<IXm8State, Action<bool, AuthorizeUserResponse, string>> _showAssociateUser;
      /// <summary>
      /// Written by the ShowAssociationsWindow callback and read right after that call returns, so
      /// only a result delivered before the return affects this login.
      /// </summary>
      private PasswordStatus _passwordStatus;
      /// <summary>
      /// Last XID authorization response, kept so the association branch of ValidateUser can read
      /// the authorized user's Xid.
      /// </summary>
      private AuthorizeUserResponse _xidResponse;
      /// <summary>
      /// Set once a grace login is spent, which stops ShowAssociationsWindow from prompting.
      /// </summary>
      private bool _skipAssociation;
      /// <summary>
      /// Decides whether ValidatePassword refuses a local password while XID is reachable and
      /// whether CheckPassword applies the grace-login rule.
      /// </summary>
      private bool _userIsAssociatedToXid;
      /// <summary>
      /// True when XID answered, with success or rejection, or when the company is standalone;
      /// false only when XID could not be reached, which enables the alternate-login lookup, the
      /// new-user question and grace logins.
      /// </summary>
      private bool _wasValidConnectToXidMade;

      /// <summary>
      /// Outcome of the password and association stages; only Good lets the login continue.
      /// </summary>
      private enum PasswordStatus
      {
         Good,
         Bad,
         Cancel,
      }
      #endregion

      #region Constructors

      public LoginController(Security security, YesNoQuestionHandler yesNoQuestionFunction,
         ModifyUserLicensesHandler modifyUserLicensesFunction,
         Action<IXm8State, Action<bool, AuthorizeUserResponse, string>> showAssociateUser)
      {
         _security = security;
         _yesNoQuestionFunction = yesNoQuestionFunction;
         _modifyUserLicensesFunction = modifyUserLicensesFunction;
         _showAssociateUser = showAssociateUser;
      }
      #endregion
      
      #region Properties

      [NotNull]
      private IXm8State Xm8State => _security.Xm8State;

      /// <summary>
      /// False when no security master document is loaded, in which case HandleNewUser rejects
      /// unknown users.
      /// </summary>
      private bool AllowNewUsers
      {
         get
         {
            var secMast = Xm8State.SecurityMasterDoc;
            return secMast != null && secMast.AllowNewUsers;
         }
      }
      #endregion

      #region Methods - Public

      /// <summary>
      /// Without a handler, OnYesNoQuestion returns the default answer, and every question asked
      /// here passes false.
      /// </summary>
      public delegate bool YesNoQuestionHandler(string question, bool defaultAnswer);

      /// <summary>
      /// Returns true when licenses were changed; a missing handler counts as false.
      /// </summary>
      public delegate bool ModifyUserLicensesHandler(IXm8State xm8State);

      public delegate bool CheckLatchDateHandler(
         IXm8State xm8State, out bool shuttingDown, out string reason);

      /// <summary>
      /// Returns false with failedField naming the failing stage and reason holding a message, or a
      /// null reason when the user declined or canceled a prompt.
      /// </summary>
      public bool ValidateAll([CanBeNull] string xidLogin, bool autoCreateUser, string password,
                              bool skipPasswordCheck, bool allowSwapLicense, 
                              bool skipLicenseCheck, out FailedFieldEnum failedField, out string reason)
      {
         _autoCreateUser = autoCreateUser;

         if(!ValidateUserAndPassword(xidLogin, password, skipPasswordCheck, allowSwapLicense, skipLicenseCheck, out failedField, out reason))
            return false;
       
         return true;
      }

      /// <summary>
      /// Tells the caller which input to flag: User for lookup, license or session problems,
      /// Password for a rejected password, AssociationWindow for a canceled association.
      /// </summary>
      public enum FailedFieldEnum
      {
         None,
         User,
         Password,
         AssociationWindow,
      }

      #endregion

      #region Methods - Private

      private bool ValidateUserAndPassword(
         [CanBeNull] string xidLogin,
         string password,
         bool skipPasswordCheck,
         bool allowSwapLicense,
         bool skipLicenseCheck,
         out FailedFieldEnum failedField,
         out string reason)
      {
         // Cleared only on the success path, so every early return and every exception reaches the
         // cleanup in finally.
         var returnFalse = true;
         try
         {
            // Reset first so the cleanup can only delete a user created during this attempt.
            _security.NewUserID = null;

            // ValidateUser may create a user, switch the current user, and set skipPasswordCheck
            // when XID already verified the password.
            if (!ValidateUser(xidLogin, password, out reason, ref skipPasswordCheck))
            {
               failedField = FailedFieldEnum.User;
               return false;
            }

            if (!skipPasswordCheck)
            {
               if (!ValidatePassword(password, out reason))
               {
                  failedField = FailedFieldEnum.Password;
                  return false;
               }
            }

            // Read after ValidateUser, so this is the record of the user it switched to.
            var userRecord = Xm8State.UserRecord;
            
            // Users without an XID login are offered association unless a grace login was spent;
            // canceling sets _passwordStatus to Cancel and ends the login.
            ShowAssociationsWindow(userRecord, returnedPasswordStatus => _passwordStatus = returnedPasswordStatus);
            
            if(_passwordStatus != PasswordStatus.Good)
            {
               failedField = FailedFieldEnum.AssociationWindow;
               return false;
            }

            // The license loop may open a license editor; the active-session check runs only once
            // a seat is held.
            if (!skipLicenseCheck)
            {
               if(!VerifyUserHasLicense(allowSwapLicense, out reason))
               {
                  failedField = FailedFieldEnum.User;
                  return false;
               }

               if (!VerifyUserNotAlreadyLoggedIn(out reason))
               {
                  failedField = FailedFieldEnum.User;
                  return false;
               }
            }

            reason = null;
            failedField = FailedFieldEnum.None;
            returnFalse = false;
            return true;
         }
         finally
         {
            // Undoes a user created by HandleNewUser when a later stage failed; NewUserID is kept
            // if the deletion fails.
            if (returnFalse)
            {
               if (!string.IsNullOrEmpty(_security.NewUserID))
               {
                  if (Xm8State.DeleteUser(_security.NewUserID))
                     _security.NewUserID = null;
               }
            }
         }
      }

      /// <summary>
      /// Checks the current user's seat in the configuration's license for the current application,
      /// giving a free seat or, when allowed, taking over an existing one; every change is written
      /// back through configTable.Update.
      /// </summary>
      public static bool UserHasLicense(
         [NotNull] IXm8State xm8State,
         bool allowSwapLicense,
         out bool allAssigned,
         out string reason)
      {
         allAssigned = false;

         ConfigDoc configDoc;
         var configTable = xm8State.CoreTables.Config;
         if(!configTable.Get(out configDoc))
         {
            reason = RS.COULD_NOT_GET_LICENSE_INFO_FROM_TABLE;
            return false;
         }

         LicenseDoc license;
         if(!configDoc.Licenses.Get(xm8State.Application, out license))
         {
            reason = RS._0_HAS_NO_LICENSES((ApplicationData.GetApplicationForDisplay() ?? "<null>"));
            return false;
         }

         LicenseAssignmentDoc assignment;
         var assignments = license.LicenseAssignments;
         var userID = xm8State.UserCode;
         if(!assignments.Get(userID, out assignment))
         {
            // Example: with 5 allowed seats and 4 assignments the user gets the fifth; with all 5
            // used the user is either swapped in or refused.
            if(license.Allowed.IsUnlimited || (assignments.Count < license.Allowed.Value))
            {
               assignment = new LicenseAssignmentDoc { UserID = userID };
               assignments.Add(assignment);
               if(!configTable.Update(configDoc))
               {
                  reason = RS.COULD_NOT_ASSIGN_LICENSE_TO_USER((userID ?? "<null>"));
                  return false;
               }
            }
            else
            {
               // Swapping removes whichever assignment GetFirst returns, so that user loses the
               // seat.
               if(allowSwapLicense && assignments.GetFirst(out assignment))
               {
                  assignments.Remove(assignment);
                  assignments.Add(new LicenseAssignmentDoc { UserID = userID });
                  if(!configTable.Update(configDoc))
                  {
                     reason = RS.COULD_NOT_ASSIGN_LICENSE_TO_USER((userID ?? "<null>"));
                     return false;
                  }

                  reason = null;

                  return true;
               }

               // Marks the failure as a full license rather than a read or write error; this is
               // the only case the instance overload tries to recover from.
               allAssigned = true;

               reason = RS.NO_UNASSIGNED_LICENSES;
               return false;
            }
         }

         reason = null;
         return true;
      }

      /// <summary>
      /// Adds recovery for full licenses to the static check: licensesModified true together with a
      /// false result means the caller should check again.
      /// </summary>
      public bool UserHasLicense(bool allowSwapLicense, out bool licensesModified, out string reason)
      {
         licensesModified = false;

         bool allAssigned;
         if (UserHasLicense(Xm8State, allowSwapLicense, out allAssigned, out reason))
            return true;

         if (!allAssigned)
            return false;

         var noLicenseReason = RS.NO_UNASSIGNED_LICENSES;

         // Automatic logins never prompt, so a full license fails them at once.
         if (_autoCreateUser)
         {
            reason = noLicenseReason;
            return false;
         }

         // Only users with the configuration right are offered the license editor; others get a
         // message naming the privilege needed.
         var hasRight = Xm8State.IsAvailable(AvailableEnum.Configuration);
         if(hasRight)
         {
            var question = string.Format("{0}\n\n{1}", noLicenseReason, RS.WOULD_YOU_LIKE_TO_MODIFY_USER_LICENSES);
            if (!OnYesNoQuestion(question, false))
            {
               reason = RS.USER_DOESNT_HAVE_LICENSE((Xm8State.UserCode ?? "<null>"));
               return false;
            }

            if (!OnModifyUserLicenses(Xm8State))
            {
               reason = RS.USER_DOESNT_HAVE_LICENSE((Xm8State.UserCode ?? "<null>"));
               return false;
            }

            // Still false: whether the edit freed a seat is decided by the next check, which
            // VerifyUserHasLicense runs.
            licensesModified = true;
            reason = noLicenseReason;
            return false;
         }
         
         var privs = new Privileges();
         var priv = privs.PrivilegeToDisplayName(PrivilegeEnum.ModifySystemSetup);
         reason = noLicenseReason + "\n\n" + RS.LOGIN_AS_USER_WITH_THE_0_PRIVILEGE_TO_MAKE_CHANGES((priv ?? "<null>"));
         return false;
      }

      private bool VerifyUserHasLicense(bool allowSwapLicense, out string reason)
      {
         // Repeats while each failure comes with edited licenses, so the user can keep editing
         // until a seat is found; ends on success or on a failure without edits.
         for (;;)
         {
            bool licensesModified;
            if (UserHasLicense(allowSwapLicense, out licensesModified, out reason))
            {
               reason = null;
               return true;   
            }

            if (!licensesModified)
               return false;
         }
      }

      /// <summary>
      /// CheckForActiveUser returning true means this user code already has an active session,
      /// which blocks the login.
      /// </summary>
      private bool VerifyUserNotAlreadyLoggedIn(out string reason)
      {
         List<string> programStrs;
         if(!_security.CheckForActiveUser(Xm8State.UserCode, out programStrs))
         {
            reason = null;
            return true;
         }

         reason = RS.USER_ALREADY_LOGGED_IN((Xm8State.UserCode ?? "<null>"));
         return false;
      }

      private bool OnYesNoQuestion(string question, bool defaultAnswer)
      {
         if (_yesNoQuestionFunction == null)
            return defaultAnswer;

         return _yesNoQuestionFunction(question, defaultAnswer);
      }

      private bool OnModifyUserLicenses(IXm8State xm8State)
      {
         return (_modifyUserLicensesFunction != null && _modifyUserLicensesFunction(xm8State));
      }

      /// <summary>
      /// Null or empty IDs return false without querying the user table.
      /// </summary>
      private bool GetUserRecord(string userID, out UserRecord userRec)
      {
         if (string.IsNullOrEmpty(userID))
         {
            userRec = null;
            return false;
         }
         return Xm8State.CoreTables.User.Get(userID, out userRec);
      }

      /// <summary>
      /// Resolves loginCredential to a local user record and makes it current through ChangeUser;
      /// returns false with a reason, or with a null reason when the user declines creating a new
      /// user.
      /// </summary>
      private bool ValidateUser([CanBeNull] string loginCredential, string password, out string reason, ref bool skipPasswordCheck)
      {
         if (string.IsNullOrEmpty(loginCredential))
         {
            reason = RS.USER_ID_CANNOT_BE_BLANK;
            return false;
         }

         var correspondingUserFound = false;

         var xidUser = new UserDoc();
         // Standalone companies skip XID and count as connected, so they never take the offline
         // paths.
         if (Xm8State.CompanyType != CompanyTypeEnum.Standalone)
         {
            var xidBaseURL = Urls.Combine(Urls.GetURL(UrlEnum.Xid_WebServices), "/xid/external/doExtRequest");

            var xidClient = new XidClient(xidBaseURL, Cultures.Current, false, false);
            _xidResponse = xidClient.AuthorizeUser(loginCredential, password);

            if(_xidResponse.Success)
            {
               correspondingUserFound = true;

               xidUser.SetXidResponse(_xidResponse);

               _wasValidConnectToXidMade = true;

               // The XID ticket is kept on the state for a later seamless login.
               Xm8State.SeamlessLoginTicket = _xidResponse.Ticket;
            }
            else
            {
               // Valid connection to XiD is made when there is an error and error code returned is not set to -1
               _wasValidConnectToXidMade = _xidResponse.ErrorCode != INVALID_XID_CONNECTION_ERROR_CODE
                                           && _xidResponse.ErrorCode != UNKNOWN_ERROR_CONNECTING_TO_XID;
            }
         }
         else
         {
            _wasValidConnectToXidMade = true;
         }

         var instanceType = Xm8State.InstanceType;
         var userTable = Xm8State.CoreTables.User;
         var userRecs = new List<UserRecord>();

         // XID accepted the credentials, so the local user is found by Xid, or linked, or created.
         if (correspondingUserFound)
         {
            //1. Check login credential with the users in the Ixrerio table.
            //Check if XID is added in the Ixrerio table
            //If so, user must match all login credentials as well including alternate login.
            var xid = _xidResponse.User.Xid;
            // Users linked under the System instance type are preferred over those of the current
            // instance type.
            if (!userTable.GetByXid(InstanceType.System, xid, out userRecs) || userRecs.Count == 0)
            {
               //Set a preference for a user with an xid that matches the instance type
               if(!userTable.GetByXid(instanceType, xid, out userRecs) || userRecs.Count == 0)
               {
                  //USER NOT FOUND, check inside AlternateLogin
                  string search = loginCredential;
                  var idx = search.IndexOf('@');
                  // Derives a local code the same way HandleNewUser does: the text before the
                  // first '@' (the whole credential when '@' is first or absent), upper-cased,
                  // then cut to 8 characters, so 'ab@cd' gives 'AB' and 'verylonguser' gives
                  // 'VERYLONG'.
                  var userRequested = idx > 0 ? search.Substring(0, idx) : loginCredential;
                  //We need to upper-case the login credential to make it work for login
                  var userToAdd = userRequested.ToUpper();
                  if (userToAdd.Length > 8)
                     userToAdd = userToAdd.Substring(0, 8);

                  // An existing local user is linked to this XID only if it has no Xid yet and the
                  // given password matches its local one; otherwise a new user is created and made
                  // current.
                  if(!GetUserRecord(userToAdd, out UserRecord userToXidAssociation) || userToXidAssociation.Xid != 0
                     || !userToXidAssociation.UserDoc.CheckPassword(password))
                  {
                     if(!HandleNewUser(loginCredential, xidUser.Xid, password, out reason))
                     {
                        return false;
                     }

                     if(!Xm8State.ChangeUser(_security.NewUserID, out reason))
                     {
                        return false;
                     }
                  }
                  else
                  {
                     // Copies the XID identity onto the matched record and saves it, then adds it
                     // to userRecs so the single-match step below switches to it.
                     userToXidAssociation.XidLogin = loginCredential;

                     UserDoc userDoc = userToXidAssociation.UserDoc;
                     userDoc.Xid = xidUser.Xid;
                     userDoc.UserName = xidUser.UserName;
                     userDoc.Email = xidUser.Email;
                     userDoc.Phone = xidUser.Phone;

                     Xm8State.CoreTables.User.Update(userToXidAssociation.Code, userToXidAssociation);

                     userRecs.Add(userToXidAssociation);
                  }
                
               }              
            }

            // With exactly one match, the state switches to it after its CRC check; a newly
            // created user was already switched to above.
            if (userRecs.Count == 1)
            {
               var userRec = userRecs[0];
               
               if(!userRec.CheckCRC)
               {
                  reason = RS.USER_MODIFIED_OUTSIDE_OF_PROGRAM_(loginCredential);
                  return false;
               }

               if(!Xm8State.ChangeUser(userRec.Code, out reason))
               {
                  return false;
               }

               //if we get here, user is either valid xid or non-xid
               if(userRec.UserDoc.XidLogin != xidUser.XidLogin)
               {
                  userRec.UserDoc.XidLogin = xidUser.XidLogin;
                  userTable.Update(userRec.Code, userRec);
               }

               if(!userRec.UserDoc.CheckPassword(password))
               {
                  userRec.UserDoc.ChangePassword(password);
                  userTable.Update(userRec.Code, userRec);
               }
            }

            // XID verified the password, so ValidateUserAndPassword skips ValidatePassword.
            skipPasswordCheck = true;
            _userIsAssociatedToXid = true;
         }
         else
         {
            // Check if user is in table
            UserRecord foundUserRecord;
            // Without an XID match, the credential is first tried directly as a user code.
            if (!GetUserRecord(loginCredential, out foundUserRecord))
            {
               if (Xm8State.CompanyType == CompanyTypeEnum.Standalone)
               {
                  // Handle new User
                  if (!HandleNewUser(loginCredential, xidUser.Xid, password, out reason))
                     return false;

                  if (!Xm8State.ChangeUser(_security.NewUserID, out reason))
                     return false;

                  _userIsAssociatedToXid = true;
               }
               else if (!_wasValidConnectToXidMade)
               {
                  //If valid connection to xid wasn't made check the alternate login and do login as in 7
                  //This way customers will still be able to login without internet connection.
                  //Extract login name (remove any text after @ symbol).
                  var search = loginCredential;
                  var idx = search.IndexOf('@');
                  var userRequested = idx > 0 ? search.Substring(0, idx) : loginCredential;

                  var userToAdd = userRequested.ToUpper();
                  if(userToAdd.Length > 8)
                     userToAdd = userToAdd.Substring(0, 8);

                  // Offline, the credential is looked up as a stored XID login, then as an
                  // alternate login, and last by its derived code.
                  if(userTable.GetByLogin(instanceType, UserLoginTypeEnum.Xid, loginCredential, out userRecs) && userRecs.Count > 0)
                  {
                     if(!CheckCrcAndChangeUser(userRecs[0], out reason, loginCredential))
                     {
                        return false;
                     }

                     _userIsAssociatedToXid = true;
                  }
                  else if(userTable.GetByLogin(instanceType, UserLoginTypeEnum.Alternate, loginCredential, out userRecs) && userRecs.Count > 0)
                  {
                     if(!CheckCrcAndChangeUser(userRecs[0], out reason, loginCredential))
                     {
                        return false;
                     }

                     _userIsAssociatedToXid = true;
                  }
                  else
                  {
                     //get user record
                     UserRecord userRec;
                     // No user owns the derived code, so a new user is created for this
                     // credential.
                     if(GetUserRecord(userToAdd, out userRec) == false)
                     {
                        if(!HandleNewUser(loginCredential, xidUser.Xid, password, out reason))
                        {
                           return false;
                        }

                        if(!Xm8State.ChangeUser(_security.NewUserID, out reason))
                        {
                           return false;
                        }

                        _userIsAssociatedToXid = false;
                     }
                     else
                     {
                        var number = 1;
                        var isUserAltLoginValid = false;

                        if(userRec.AlternateLogin != loginCredential) // if not already correct one
                        {
                           //create a non-existing user
                           var s1 = userToAdd;

                           // Probes suffixed codes for a user whose alternate login is this
                           // credential: each step replaces the tail with the counter, so 'JSMITH'
                           // gives 'JSMIT1', 'JSMIT2', and after 'JSMIT9' the two-digit '10'
                           // replaces two characters, giving 'JSMI10'; probing stops at a match or
                           // at the first code that does not exist.
                           do
                           {
                              var s2 = number.ToString();
                              s1 = s1.Remove(s1.Length - s2.Length);
                              s1 = s1.Insert(s1.Length, s2);
                              number++;

                              //check with the user that was found
                              if(GetUserRecord(s1, out userRec))
                              {
                                 if(userRec.AlternateLogin == loginCredential)
                                 {
                                    isUserAltLoginValid = true;
                                    break;
                                 }
                              }
                           } while(Xm8State.CoreTables.User.Exists(s1));
                        }

                        // A match becomes current; otherwise a new user with the next free code is
                        // created.
                        if(isUserAltLoginValid)
                        {
                           if(!CheckCrcAndChangeUser(userRec, out reason, loginCredential))
                           {
                              return false;
                           }
                        }
                        else
                        {
                           // Handle new User
                           if(!HandleNewUser(loginCredential, xidUser.Xid, password, out reason))
                           {
                              return false;
                           }
                           if(!Xm8State.ChangeUser(_security.NewUserID, out reason))
                           {
                              return false;
                           }
                        }

                        _userIsAssociatedToXid = false;
                     }
                  }
               }
               else
               {
                  // XID was reached but refused the credentials, so only users who already carry
                  // this credential as an XID or alternate login may continue, and
                  // ValidatePassword still checks them.
                  if (userTable.GetByLogin(instanceType, UserLoginTypeEnum.Xid, loginCredential, out userRecs) && userRecs.Count > 0)
                  {
                     if (!CheckCrcAndChangeUser(userRecs[0], out reason, loginCredential))
                     {
                        return false;
                     }
                     _userIsAssociatedToXid = true;
                  }
                  else
                  {
                     userTable.GetByLogin(instanceType, UserLoginTypeEnum.Alternate, loginCredential, out userRecs);
                     // Only the result count decides here: no alternate-login match means the
                     // login is refused.
                     if (userRecs.Count < 1)
                     {
                        reason = RS.INVALID_LOGIN;
                        return false;
                     }

                     if (!CheckCrcAndChangeUser(userRecs[0], out reason, loginCredential))
                     {
                        return false;
                     }
                     _userIsAssociatedToXid = true;
                  }

               }
            }
            else
            {
               // A user found by code counts as XID-associated when its record has an XID login,
               // so ValidatePassword refuses it while XID is reachable.
               _userIsAssociatedToXid = !string.IsNullOrEmpty(foundUserRecord.XidLogin);

               if (!CheckCrcAndChangeUser(foundUserRecord, out reason, loginCredential))
                  return false;
            }
         }

         Xm8State.ClearUserRecord(); //User changed, so we must clear the cached user record
         reason = null;
         return true;
      }

      /// <summary>
      /// Refuses records whose CRC check fails, reporting them as modified outside the program,
      /// then switches the current user.
      /// </summary>
      private bool CheckCrcAndChangeUser(UserRecord userRec, out string reason, string  login)
      {
         if(!userRec.CheckCRC)
         {
            reason = RS.USER_MODIFIED_OUTSIDE_OF_PROGRAM_(login);
            return false;
         }

         if(!Xm8State.ChangeUser(userRec.Code, out reason))
         {
            return false;
         }

         return true;
      }

      // NOTE: This methods checks if user should be added, if so then it is added
      private bool HandleNewUser([NotNull] string loginCredential, long xid, string password, out string reason)
      {
         if (!AllowNewUsers)
         {
            reason = RS.USER_UNKNOWN;
            return false;
         }

         // The confirmation question is asked only for manual logins while XID is unreachable;
         // declining returns false with a null reason.
         if(!_autoCreateUser
            && !_wasValidConnectToXidMade
            && !OnYesNoQuestion(RS.USER_NOT_FOUND_LOGIN_AS_NEW, false))
         {
            reason = null;
            return false;
         }

         var coreTables = Xm8State.CoreTables;

         //Extract login name (remove any text after @ symbol).
         var search = loginCredential;
         var idx = search.IndexOf('@');
         var userRequested = idx > 0 ? search.Substring(0, idx) : loginCredential;
         //We need to upper-case the login credential to make it work for login
         var userToAdd = userRequested.ToUpper();
         if(userToAdd.Length > 8)
            userToAdd = userToAdd.Substring(0, 8);

         //create a unique or non-existing user
         int number = 1;
         // Same suffix scheme as the offline probe: if 'JSMITH' is taken, 'JSMIT1', then 'JSMIT2',
         // and so on are tried until a free code is found.
         while(Xm8State.CoreTables.User.Exists(userToAdd))
         {
            var s2 = number.ToString();
            userToAdd = userToAdd.Remove(userToAdd.Length - s2.Length);
            userToAdd = userToAdd.Insert(userToAdd.Length, s2);
            number++;
         }
         UserRecord userToAdd_UserRec = Core.Interface.ITables.UserStateBase.CreateUser(userToAdd, null, coreTables);
       
         
         // Connected non-standalone logins store the XID login and id, while offline logins store
         // the credential as the alternate login; standalone companies, which count as connected,
         // store neither.
         if (Xm8State.CompanyType != CompanyTypeEnum.Standalone && _wasValidConnectToXidMade)
         {
            userToAdd_UserRec.XidLogin = loginCredential;
            userToAdd_UserRec.Xid = xid;
         }
         else if (!_wasValidConnectToXidMade)
         {
            userToAdd_UserRec.AlternateLogin = loginCredential;
         }

         // The given password becomes the local password that later local checks compare against.
         userToAdd_UserRec.UserDoc.ChangePassword(password);

         if(!coreTables.User.Add(userToAdd_UserRec))
         {
            reason = RS.USER_COULD_NOT_BE_ADDED_((loginCredential ?? "<null>"));
            return false;
         }

         _security.NewUserID = userToAdd_UserRec.Code;

         reason = null;
         return true;
      }

      /// <summary>
      /// Users tied to XID must pass XID itself while it is reachable, so a local password alone is
      /// refused; otherwise the local check, including the grace-login rule, decides.
      /// </summary>
      private bool ValidatePassword(string password, out string reason)
      {
         // NOTE: If user is associated to XID and a connection to XID was 
         // actually made, then we won't allow login because user must login to XID instead
         if (_userIsAssociatedToXid && _wasValidConnectToXidMade)
         {
            reason = RS.INVALID_LOGIN;
            return false;
         }

         return CheckPassword(password, out reason) == PasswordStatus.Good;
      }

      /// <summary>
      /// Checks the current user's local password; offline logins of users not tied to XID must
      /// also spend a shared grace login.
      /// </summary>
      private PasswordStatus CheckPassword(string password, out string reason)
      {
         var userRecord = Xm8State.UserRecord;
         if(!userRecord.UserDoc.CheckPassword(password))
         {
            reason = RS.INVALID_LOGIN;
            return PasswordStatus.Bad;
         }

         // if password is good and user isn't tied to xid, check grace login stuff
         if(!_userIsAssociatedToXid && _wasValidConnectToXidMade == false)
         {
            List<UserRecord> userRecs;
            Xm8State.CoreTables.User.GetRecs(out userRecs);

            // Example: if two users have used 2 and 3 grace logins, 5 - 5 leaves 0 and the login
            // is refused; with 1 used in total, 4 remain and the user is asked whether to spend
            // one.
            var graceLoginsLeft = GRACE_LOGINS_ALLOWED;
            foreach(var userRec in userRecs)
            {
               graceLoginsLeft -= userRec.UserDoc.PasswordInfo.GraceLoginsUsed;
            }

            if (graceLoginsLeft == 0)
            {
               reason = Ixrerio.Data.Res.RS.MAX_GRACE_LOGINS_REACHED;
               return PasswordStatus.Bad;
            }

            var useGraceLogin = OnYesNoQuestion(Ixrerio.Data.Res.RS.GRACE_LOGINS_WITHOUT_CONNECTING(graceLoginsLeft), false);

            if (!useGraceLogin)
            {
               reason = null;
               return PasswordStatus.Bad;
            }

            // Spending a grace login also sets _skipAssociation, so ShowAssociationsWindow does
            // not prompt.
            userRecord.UserDoc.IncrementGraceLoginsUsed();
            _skipAssociation = true;
         }
       
         reason = null;
         return PasswordStatus.Good;
      }
      
      /// <summary>
      /// Offers XID association to a user without an XID login and reports the outcome through
      /// OnGetAssociateFinished.
      /// </summary>
      private void ShowAssociationsWindow(UserRecord userRecord, Action<PasswordStatus> OnGetAssociateFinished)
      {
         // Defaults to Good so users who already have an XID login, or who spent a grace login,
         // pass without a prompt.
         _passwordStatus = PasswordStatus.Good;

         if (string.IsNullOrEmpty(userRecord.XidLogin) && !_skipAssociation)
         {
            SysAction.RunAction(_showAssociateUser, Xm8State, (wasAssociated, response, fendanexIdPassword) =>
            {
               if (!wasAssociated)
               {
                  _passwordStatus = PasswordStatus.Cancel;

                  SysAction.RunAction(OnGetAssociateFinished, _passwordStatus);

                  return;
               }
                  

               // On association, the XID response and the password from the callback are stored on
               // the user and saved; _passwordStatus stays Good.
               userRecord.UserDoc.SetXidResponse(response);
               userRecord.UserDoc.ChangePassword(fendanexIdPassword);
               Xm8State.CoreTables.User.Update(userRecord.Code, userRecord);

               SysAction.RunAction(OnGetAssociateFinished, _passwordStatus);
            });
         }
      }


      #endregion

      #region Methods - IDispose

      /// <summary>
      /// Disposes the Security object given to the constructor, so callers must not use it after
      /// disposing the controller.
      /// </summary>
      protected virtual void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (_security != null)
               _security.Dispose();
         }
      }

      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }

      #endregion
   }
}

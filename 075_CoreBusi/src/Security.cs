/*
 * Tracks who holds concurrent-use slots through a shared record file of current users and one lock
 * file per slot in the data folder. Every read-change-save of the record file runs under one
 * static lock, with a few retries on I/O errors. Login first prunes entries whose lock file is
 * gone or can be opened. It then checks the count of distinct computer keys against the licence
 * count and opens the first free slot file exclusively, recording a provisional entry. A later
 * call puts the real user ID on that entry, and the logged-in user list feeds licence trimming.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys;

// The purpose of this namespace is to house application level data.  The data in any one
// class deals with some global aspect of the application.  For example, the security object
// deals with security for the entire application, not for any one module.
namespace Core.Busi {
  public class Security {
    private const string _datFile = "CurUsers.dat";
		private static readonly object _datMutex = new object();

		/// <summary>
		/// Joins the OS user name, computer name and machine ID, so user u on computer c with ID 7
		/// gives "u.c.7"; a fixed fallback ID is used when the lookup fails.
		/// </summary>
		public static string CurrentComputerKey {
			get {
				string id;
				if (!Data.ApplicationData.GetMachineID(out id, out string _)) {
					id = "42";
				}
				return $"{Environment.UserName}.{Data.ApplicationData.ComputerName}.{id}";
			}
		}

		/// <summary>
		/// A missing file counts as success with an empty document, so the first login can start
		/// the list. An existing file gets up to five load attempts, ignoring IOException, and
		/// yields false with an empty document if none succeeds.
		/// </summary>
		private static bool GetSecUsers(out Data.CurUsersDoc secUsersDoc) {
			string filename = Path.Combine(Data.Paths.DataCoreDataPath, _datFile);
			if (File.Exists(filename)) {
				secUsersDoc = new Data.CurUsersDoc();
				for (int i = 0; i < 5; i++) {
					try {
						if (secUsersDoc.Load(filename, false)) {
							return true;
						}
					} catch (IOException) {
					}
				}
			} else {
				secUsersDoc = new Data.CurUsersDoc();
				return true;
			}
			secUsersDoc = new Data.CurUsersDoc();
			return false;
    }

		/// <summary>
		/// Only an IOException leads to another of the five attempts; a Save that returns false
		/// stops at once, and both cases set the reason.
		/// </summary>
		private static bool SaveSecUsers(Data.CurUsersDoc secUsersDoc, out string reason) {
			reason = null;
			string filename = Path.Combine(Data.Paths.DataCoreDataPath, _datFile);
			for (int i = 0; i < 5; i++) {
				try {
					if (secUsersDoc.Save(filename, false)) {
						return true;
					}
				} catch (IOException) {
					continue;
				}
				break;
      }
			reason = Data.Res.RS.COULD_NOT_SAVE_USERS_DOC;
			return false;
    }

		/// <summary>
		/// loginLicenses chooses the login licence count over the application's allowance; with no
		/// config the count is Zero.
		/// </summary>
		public static Data.LicenseCount GetLicenseCount(ICoreState coreState, bool loginLicenses) {
			if (coreState.CoreTables.Config.Get(out Data.ConfigDoc configDoc)) {
				if (loginLicenses) {
					return configDoc.GetLoginLicenses();
				}
				return configDoc.GetAllowed(coreState.Application);
			}
			return Data.LicenseCount.Zero;
    }

    /// <summary>
    /// A lock file that is missing, or that can be opened, has no holder, so its entry is stale.
    /// Entries with no lock file name belong to a login still in progress and are kept. Stale
    /// entries are collected during the walk and removed afterwards, and the file is saved only
    /// when something was removed.
    /// </summary>
    public static bool UpdateActiveLocks(out Data.CurUsersDoc users, out string reason) {
      reason = null;
			lock (_datMutex) {
				if (!GetSecUsers(out users)) {
					reason = Data.Res.RS.CANNOT_LOAD_USER_SECURITY_FILE;
					return false;
				}
				List<Data.CurUserDoc> removals = new List<Data.CurUserDoc>();
				if (users.GetFirst(out Data.CurUserDoc userDoc)) {
					do {
						string lockFile = userDoc.LockFile;
						if (!string.IsNullOrEmpty(lockFile)) {
							lockFile = Path.Combine(Data.Paths.DataCoreDataPath, userDoc.LockFile);
							if (!File.Exists(lockFile)) {
								removals.Add(userDoc);
							} else {
								try {
									// Opening and closing at once is only a probe; an exception
									// means another process still holds the file with
									// FileShare.None, so the entry stays.
									using (File.Open(lockFile, FileMode.Open, FileAccess.Read)) {
									}
									removals.Add(userDoc);
								} catch {
								}
							}
						}
					} while (users.GetNext(ref userDoc));
				}
				if (removals.Count > 0) {
					for (int i = 0; i < removals.Count; i++) {
						users.Remove(removals[i]);
					}
					if (!SaveSecUsers(users, out reason)) {
						return false;
					}
				}
			}
			return true;
    }

    /// <summary>
    /// On success exclusiveFile holds the slot's open stream; the slot counts as taken only while
    /// that stream stays open, since a closed file is pruned as stale.
    /// </summary>
    public static bool CheckConcurrentUsers(ICoreState coreState, ref FileStream exclusiveFile, out string reason) {
			if (!UpdateActiveLocks(out Data.CurUsersDoc users, out reason)) {
				return false;
      }

			SysDictionary<string> computerNames = new SysDictionary<string>();
			SysDictionary<string> locks = new SysDictionary<string>();
			if (users.GetFirst(out Data.CurUserDoc userDoc)) {
				do {
					// It is possible for lockFile to be blank (or null) because if this user is in
					// the process of logging in his lock file name won't yet be assigned.
					if (!string.IsNullOrEmpty(userDoc.LockFile)) {
						locks.Add(userDoc.LockFile.ToLower());
					}
					string compName = userDoc.ComputerName.ToLower();
					computerNames.AddIfNotExists(compName);
				} while (users.GetNext(ref userDoc));
			}

			var license = GetLicenseCount(coreState, false);
			// Unlimited becomes 2000 slots. With 3 licences and 3 distinct keys, only a computer
			// key already listed may log in; with 4 keys, none may.
			int licenses = license.IsUnlimited ? 2000 : license.Value;
			bool canLogIn = true;
			if (licenses == computerNames.Count) {
				canLogIn = computerNames.Contains(CurrentComputerKey.ToLower());
			} else if (licenses < computerNames.Count) {
				canLogIn = false;
			}
			int appID = Data.ApplicationData.ApplicationToID(coreState.Application);
			if (canLogIn) {
				for (int i = 1; i <= licenses; i++) {
					// App 3 and slot 12 give "X0300012.lck"; names are compared in lower case.
					string lockFilename = $"X{ appID.ToString("00") }{ i.ToString("00000") }.lck";
					if (!locks.Contains(lockFilename.ToLower())) {
						// There's no guarantee that if lockFilename is not accounted for in the SecUsers
						// table but the file exists, it's not exclusively in use by someone else, so
						// we have to try to open it.
						try {
							// OpenOrCreate creates an absent slot file, and FileShare.None fails
							// if anyone holds it, which moves on to the next slot.
							exclusiveFile = new FileStream(
								Path.Combine(Data.Paths.DataCoreDataPath, lockFilename), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
						} catch {
							exclusiveFile = null;
							continue;
						}
						ReserveCurrentUser(lockFilename, appID);
            return true;
          }
        }
      }
      // Reached when the count check fails or every slot from 1 to licenses is taken.
      reason = Data.Res.RS.CONCURRENT_USERS(licenses, Data.ApplicationData.GetApplicationForDisplay());
      return false;
    }

		/// <summary>
		/// Reloads the record file under the lock instead of using the caller's copy. It stores the
		/// upper-case OS user as a provisional user ID, and load or save failures return without
		/// notice.
		/// </summary>
		private static void ReserveCurrentUser(string lockFilename, int appID) {
			lock (_datMutex) {
				if (!GetSecUsers(out Data.CurUsersDoc users)) {
					return;
				}
				var user = new Data.CurUserDoc() { AppID = appID, UserID = Data.ApplicationData.OSUser.ToUpper(), 
					LockFile = lockFilename, ComputerName = CurrentComputerKey };
				users.Add(null, user);
				if (!SaveSecUsers(users, out string reason)) {
					return;
				}
			}
    }

    // Find the FileName stream and write the current user.
    public static bool UpdateCurrentUser(string userID, FileStream exclusiveFile) {
			// Finds the entry whose full lock path equals the stream's Name, then sets its user ID
			// and logged-in flag and saves. It returns true when no entry matches.
			lock (_datMutex) {
				if (!GetSecUsers(out Data.CurUsersDoc users)) {
					return false;
				}
				if (users.GetFirst(out Data.CurUserDoc userDoc)) {
					do {
						string filename = Path.Combine(Data.Paths.DataCoreDataPath, userDoc.LockFile);
						if (filename == exclusiveFile.Name) {
							userDoc.UserID = userID;
							userDoc.LoggedIn = true;
							if (!SaveSecUsers(users, out string reason)) {
								return false;
							}
							break;
						}
					} while (users.GetNext(ref userDoc));
				}
			}
			return true;
    }

		/// <summary>
		/// ApplicationEnum.None matches every application; only LoggedIn entries count, each user
		/// ID once, and a failed refresh gives an empty set.
		/// </summary>
		public static SysDictionary<string> GetLoggedInUsers(Data.ApplicationEnum app) {
			var result = new SysDictionary<string>();
      if (!UpdateActiveLocks(out Data.CurUsersDoc users, out string reason)) {
				return result;
      }

			if (users.GetFirst(out Data.CurUserDoc userDoc)) {
				do {
					if (app == Data.ApplicationEnum.None || userDoc.AppID == (int)app) {
						if (userDoc.LoggedIn) {
							result.AddIfNotExists(userDoc.UserID);
						}
					}
				} while (users.GetNext(ref userDoc));
			}
			return result;
		}

		/// <summary>
		/// Only lowering the allowance trims assignments, keeping users logged in to any
		/// application and the current user; an equal or higher allowance just sets the count and
		/// returns an empty list.
		/// </summary>
		public static List<Data.LicenseAssignmentDoc> ChangeAllowedLicenses(Data.LicenseDoc licenseDoc, Data.LicenseCount allowed, string currentUser) {
			var removedAssignments = new List<Data.LicenseAssignmentDoc>();
			if (allowed.Compare(licenseDoc.Allowed) < 0) {
				removedAssignments = licenseDoc.LicenseAssignments.Trim(allowed, GetLoggedInUsers(Data.ApplicationEnum.None), currentUser);
			}
			licenseDoc.SetAllowed(allowed);
			return removedAssignments;
		}
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi
{
    /// <summary>
    /// Checks whether users are active and tracks the current user's lock.
    /// </summary>
    public class Security : IDisposable
    {
        /// <summary>
        /// Never null, because the constructor assigns it directly from a NotNull parameter.
        /// </summary>
        [NotNull]
        private readonly IXm8State _xm8State;

        /// <summary>
        /// Holds this instance's own lock file. It stays null until CheckConcurrentUsers has opened
        /// it through the ref parameter, and Dispose closes it.
        /// </summary>
        [CanBeNull]
        private FileStream _exclusiveFile;

        /// <summary>
        /// ctor.
        /// </summary>
        public Security([NotNull] IXm8State xm8State)
        {
            _xm8State = xm8State;
        }

        public string NewUserID { get; set; }

        [NotNull]
        public IXm8State Xm8State
        {
            get { return _xm8State; }
        }

        /// <summary>
        /// Sees if the specified user is actively using ixrerio on another PC.
        /// </summary>
        public static bool CheckForActiveUser(string userID)
        {
            List<string> machines;
            // Passes no exclusive file, so every lock row for this user counts, including one
            // owned by the calling process.
            return CheckForActiveUser(userID, out machines, null);
        }

        /// <summary>
        /// Sees if the specified user is actively using ixrerio on another PC.
        /// </summary>
        private static bool CheckForActiveUser(string userID, out List<string> machines, FileStream exclusiveFile)
        {
            machines = new List<string>();
            string msg;
            CurUsersDoc curUsersTbl;
            CurUserDoc row;
            // If the lock table cannot be refreshed, the loop is skipped, machines stays empty and
            // the method reports no active user. The message from the failed refresh is discarded.
            if (Core.Busi.Security.UpdateActiveLocks(out curUsersTbl, out msg))
            {
                // GetFirst returning false means there are no lock rows, which also gives false.
                if (curUsersTbl.GetFirst(out row))
                {
                    do
                    {
                        string fullPath = Path.Combine(Paths.DataCoreDataPath, row.LockFile);
                        // The user ID comparison is ordinal and case-sensitive.
                        if (row.UserID == userID)
                        {
                            // A row whose lock file path equals this instance's open file is this
                            // session's own lock and is skipped, so a user is not reported as
                            // active elsewhere because of their own sign-in. The full path is
                            // built first because FileStream.Name holds the full path.
                            if (exclusiveFile == null || exclusiveFile.Name != fullPath)
                            {
                                // One entry is added per matching lock row, so the same computer
                                // can appear more than once.
                                machines.Add(row.ComputerName);
                            }
                        }
                    } while (curUsersTbl.GetNext(ref row));
                }
            }

            return machines.Count > 0;
        }

        /// <summary>
        /// Sees if the specified user is actively using ixrerio on another PC.
        /// </summary>
        internal bool CheckForActiveUser(string userID, out List<string> machines)
        {
            // Excludes this instance's own lock file. Before CheckConcurrentUsers has opened it,
            // the field is null and every matching row counts.
            return CheckForActiveUser(userID, out machines, _exclusiveFile);
        }

        public bool CheckConcurrentUsers(out string reason)
        {
            // The field is passed by ref so that the core routine can open the lock file and store
            // it here for the lifetime of this object.
            return Core.Busi.Security.CheckConcurrentUsers(Xm8State, ref _exclusiveFile, out reason);
        }

        /// <summary>
        /// Updates the concurrent users file with the currently logged in user.
        /// </summary>
        public bool UpdateCurrentUser(string userID)
        {
            // Uses the lock file opened by CheckConcurrentUsers, so that method should be called
            // first, otherwise null is passed.
            return Core.Busi.Security.UpdateCurrentUser(userID, _exclusiveFile);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Setting the field to null after disposing means a second Dispose call does
                // nothing, and later active-user checks stop excluding this session's lock.
                if (_exclusiveFile != null)
                {
                    _exclusiveFile.Dispose();
                    _exclusiveFile = null;
                }
            }
        }
    }
}

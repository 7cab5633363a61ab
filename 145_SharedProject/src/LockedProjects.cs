/*
 * Keeps an in-memory set of locked project GUIDs, with overloads that first resolve a profile code
 * and project code to a GUID through GetEstKey. Adding a GUID twice or removing one that is not
 * present changes nothing. When the code-based Remove cannot resolve the project, it instead
 * prunes every stored GUID whose estimate no longer exists in the Estimate table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Interface.ITables;
using global::Xm8Operations;

namespace Shared.Project
{
    public class LockedProjects : ILockedProjects
    {
        private readonly HashSet<string> _lockedProjects = new HashSet<string>(); // projectGUIDs of locked projects

        protected readonly IXm8EstimateOperations Xm8Operations;
        
        /// <summary>
        /// Read through Xm8Operations on each access, so it always reflects that object's current
        /// tables.
        /// </summary>
        protected IEstimate EstTable => Xm8Operations.Xm8State.Xm8Tables.Estimate;

        public LockedProjects(IXm8EstimateOperations xm8Operations)
        {
            Xm8Operations = xm8Operations;
        }

        public void Add(string projectGUID)
        {
            _lockedProjects.Add(projectGUID);
        }

        /// <summary>
        /// Lookup failures from GetEstKey propagate here, unlike in Remove.
        /// </summary>
        public void Add(string profileCode, string projectCode)
        {
            string projGUID = Xm8Operations.GetEstKey(profileCode, projectCode).ProjectID;
            Add(projGUID);
        }

        /// <summary>
        /// Virtual so a subclass can change the lock test; the code-based overload below also goes
        /// through it.
        /// </summary>
        public virtual bool IsLocked(string projectGUID)
        {
            return _lockedProjects.Contains(projectGUID);
        }

        public bool IsLocked(string profileCode, string projectCode)
        {
            string projGUID = Xm8Operations.GetEstKey(profileCode, projectCode).ProjectID;
            return IsLocked(projGUID);
        }

        public void Remove(string projectGUID)
        {
            _lockedProjects.Remove(projectGUID);
        }

        public void Remove(string profileCode, string projectCode)
        {
            try
            {
                string projGuid = Xm8Operations.GetEstKey(profileCode, projectCode).ProjectID;
                Remove(projGuid);
            }
            catch (InvalidOperationException)
            {
                // Iterates a copy because removing from the HashSet while enumerating it would
                // throw.
                foreach (string projGuid in new List<string>(_lockedProjects))
                {
                    if (!EstTable.Exists(Xm8Operations.GetEstKey(projGuid)))
                    {
                        Remove(projGuid);
                    }
                }
            }
        }
    }
}

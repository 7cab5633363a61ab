using System.Collections.Generic;
using System.Linq;

namespace Ixrerio.MP.ControlCenter.Model
{
    /// <summary>
    /// A class that will track the projects that the user has in the parent
    /// UI, so while checking out a project the parent will show it in childwindow.
    /// </summary>
    public class CheckedOutProjectModel
    {
        /// <summary>
        /// HashSet for the projects gUID being checked out.
        /// </summary>
        private HashSet<string> _projectsBeingCheckedOut;
        /// <summary>
        /// Exposes the live set, not a copy, so callers read and change it without taking the lock.
        /// </summary>
        public HashSet<string> ProjectsCheckedOut => _projectsBeingCheckedOut;

        /// <summary>
        /// Private constructor because this class should be singleton.
        /// </summary>
        private CheckedOutProjectModel()
        {
            // Starts empty, so IsProjectBeingCheckedOut returns false until a guid is added.
            _projectsBeingCheckedOut = new HashSet<string>();
        }

        #region singleton

        private static object _lock = new object();
        private static CheckedOutProjectModel _instance = null;

        /// <summary>
        /// Creation is not guarded by the lock, so two threads reaching this first at the same time
        /// can each build an instance.
        /// </summary>
        public static CheckedOutProjectModel Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CheckedOutProjectModel();
                }
                return _instance;
            }
        }

        #endregion

        /// <summary>
        /// A method to add the projects guid to the collection of projects being checked out.
        /// </summary>
        /// <param name="guid">projects guid</param>
        public void AddProjectToProjectsBeingCheckedOut(string guid)
        {
            // The lock only serializes writers here; reads through IsProjectBeingCheckedOut and
            // ProjectsCheckedOut do not take it.
            lock (_lock)
            {
                // A duplicate guid is ignored, so one remove always clears a project however often
                // it was added.
                if (!_projectsBeingCheckedOut.Contains(guid))
                {
                    _projectsBeingCheckedOut.Add(guid);
                }
            }
        }

        /// <summary>
        /// Remove project guid from the hashset.
        /// </summary>
        /// <param name="guid">projects guid</param>
        public void RemoveProjectFromBeingCheckedOut(string guid)
        {
            lock (_lock)
            {
                // Removing a guid that is not present is a no-op.
                if (_projectsBeingCheckedOut.Contains(guid))
                {
                    _projectsBeingCheckedOut.Remove(guid);
                }
            }
        }

        /// <summary>
        /// A method that will check if the project is among the projects being checked out.
        /// </summary>
        /// <param name="guid">guid of the project.</param>
        /// <returns>true of the project is part of hashset.</returns>
        public bool IsProjectBeingCheckedOut(string guid)
        {
            // Reads without the lock; the Any check only short-circuits the empty case and gives
            // the same result as Contains alone.
            return _projectsBeingCheckedOut.Any() && _projectsBeingCheckedOut.Contains(guid);
        }

        /// <summary>
        /// A convinient method to clear the list of project guids.
        /// </summary>
        public void ClearCheckedOutProjectsList()
        {
            lock (_lock)
            {
                _projectsBeingCheckedOut.Clear();
            }
        }
    }
}

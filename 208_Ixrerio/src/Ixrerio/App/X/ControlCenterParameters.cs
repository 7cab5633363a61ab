/*
 * Holds an AppDatabase and a Security instance, both fixed at construction, alongside a Retry flag
 * that holders of the object can change.
 */
using Ixrerio.App.FieldApp;
using Ixrerio.Busi;

namespace Ixrerio.App.X
{
    internal class ControlCenterParameters
    {
        #region ctor
        /// <summary>
        /// Both arguments are stored as given, with no null check.
        /// </summary>
        public ControlCenterParameters(AppDatabase database, Security security)
        {
            _database = database;
            _security = security;
        }
        #endregion

        #region fields
        private readonly AppDatabase _database;
        private readonly Security _security;
        /// <summary>
        /// Starts as true; only the Retry setter changes it afterwards.
        /// </summary>
        private bool _retry = true;
        #endregion

        #region properties
        public bool Retry
        {
            get => _retry;
            set => _retry = value;
        }

        public AppDatabase Database => _database;

        public Security Security => _security;
        #endregion
    }
}

/*
 * Holds the state of a smart object run: service pack flags, conflict actions, error, small-update
 * and stop flags, and an owned SmartObjectDelegates. The connection, progress and shutdown members
 * all read through that one delegates instance, so both classes share the same ConnectionResults.
 * Reset returns the run flags and collections to their defaults.
 */
using System.Collections.Generic;
using Core.Busi.XactNet;
using static Core.Data.ApplicationData;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.DataTransfer
{
    public class SmartObjectResults
    {
        public readonly SortedList<string, BoolEnum> ServicePacks = new SortedList<string, BoolEnum>();
        public readonly SmartObjectDelegates SmartObjectDelegates = new SmartObjectDelegates();
        public IXm8State Xm8StateMayBeNull;
        public bool ShowEachError;
        public bool HasSmallUpdate;
        public bool AlreadyAskedAboutSmallUpdate;
        public bool Stop;
        public string CancelledSPActualVersion;
        private ConflictActions _conflictActions;

        public SmartObjectResults()
        {
        }

        public SmartObjectResults(ConflictActions conflictActions)
        {
            ConflictActions = conflictActions ?? new ConflictActions();
        }

        public ConflictActions ConflictActions
        {
            // The instance is created on first read, so ConflictActions is never null, even after
            // the parameterless constructor or a null set.
            get { return _conflictActions ?? (_conflictActions = new ConflictActions()); }
            set { _conflictActions = value; }
        }

        public DynamicProgressDelegates DynamicProgressDelegates
        {
            get { return SmartObjectDelegates.DynamicProgressDelegates; }
        }

        public ConnectionResults ConnectionResults
        {
            get { return SmartObjectDelegates.ConnectionResults; }
        }

        public ConnectionDelegates ConnectionDelegates
        {
            get { return SmartObjectDelegates.ConnectionDelegates; }
        }

        public bool ShuttingDown
        {
            get { return SmartObjectDelegates.ShuttingDown; }
        }

        /// <summary>
        /// Reset keeps AlreadyAskedAboutSmallUpdate and Xm8StateMayBeNull as they are, and clears
        /// the existing collections in place rather than replacing them.
        /// </summary>
        public void Reset()
        {
            ShowEachError = false;
            HasSmallUpdate = false;
            Stop = false;
            CancelledSPActualVersion = null;
            ServicePacks.Clear();
            ConflictActions.Clear();
            SmartObjectDelegates.Reset();
        }
    }
}

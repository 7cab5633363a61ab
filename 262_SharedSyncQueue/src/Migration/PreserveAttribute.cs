/*
 * Declares a marker attribute holding two flags, with no logic.
 */
using System;

namespace Shared.SyncQueue.Migration
{
    sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }
}

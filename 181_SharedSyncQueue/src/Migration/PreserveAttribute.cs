/*
 * Attribute with two boolean flags; the migration types here set AllMembers.
 */
using System;

namespace Shared.SyncQueue.Migration
{
    internal sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }
}

using Shared.SyncQueue;
using Shared.SyncQueue.Interfaces.CRUD;
using System.Collections.Generic;
using Ixrerio.Interface.ITables;

namespace Ixrerio.App.FieldApp
{
    /// <summary>
    /// Class implementing Macro interface.
    /// </summary>
    public class MacroExtensions : IMacroExtensions
    {
        /// <summary>
        /// Storage that is filled with exclusions.
        /// </summary>
        readonly List<string> _exclusions = new List<string>();

        /// <summary>
        /// Called after new record has been saved.
        /// </summary>
        /// <param name="macroName">Macro name.</param>
        public void OnAfterAdd(string macroName)
        {
            // A name in the exclusion list queues nothing, so bulk work must add the exclusion
            // before it starts and remove it afterwards.
            if (_exclusions.Contains(macroName))
            {
                // do not add those that are excluded (example is bulk adding or restoring)
                return;
            }

            CRUDTaskEnqueuer.EnqueueMacro(CRUDQueueOperation.ADD, macroName);
        }

        /// <summary>
        /// Called after a record has been deleted.
        /// </summary>
        /// <param name="macroName">Macro name of the record that was deleted.</param>
        public void OnAfterDelete(string macroName)
        {
            // Excluded names are also skipped on delete, so the server is not told about removals
            // made during excluded work.
            if (_exclusions.Contains(macroName))
            {
                return;
            }

            CRUDTaskEnqueuer.EnqueueMacro(CRUDQueueOperation.DELETE, macroName);
        }

        /// <summary>
        /// Called after a record has been updated.
        /// </summary>
        /// <param name="newMacroName">New macro name.</param>
        /// <param name="oldMacroName">Old macro name.</param>
        public void OnAfterUpdate(string newMacroName, string oldMacroName)
        {
            // The check uses the new name, so excluding only the old name does not stop a rename
            // being queued.
            if (_exclusions.Contains(newMacroName))
            {
                // do not update those that are excluded (example is bulk updating or restoring)
                return;
            }

            // Names are compared with ordinal string equality, so a change in letter case alone
            // counts as a rename.
            if (newMacroName == oldMacroName)
            {
                CRUDTaskEnqueuer.EnqueueMacro(CRUDQueueOperation.UPDATE, newMacroName);
            }
            else
            {
                // A rename is queued as a delete of the old name and then an add of the new one.
                CRUDTaskEnqueuer.EnqueueMacro(CRUDQueueOperation.DELETE, oldMacroName);
                CRUDTaskEnqueuer.EnqueueMacro(CRUDQueueOperation.ADD, newMacroName);
            }
        }

        /// <summary>
        /// Implements IMacroExtensions interface.
        /// Adds a macro to the exclusion storage so it's not added to a queue until the macro is removed from the exclusion storage.
        /// </summary>
        /// <param name="macroName">Macro name to be added to exclusion list.</param>
        public void AddExclusion(string macroName)
        {
            _exclusions.Add(macroName);
        }

        /// <summary>
        /// Implements IMacroExtensions interface.
        /// Removes a macro from the exclusions storage.
        /// </summary>
        /// <param name="macroName">Macro name of the macro to be removed from the storage.</param>
        public void RemoveExclusion(string macroName)
        {
            _exclusions.Remove(macroName);
        }
    }
}

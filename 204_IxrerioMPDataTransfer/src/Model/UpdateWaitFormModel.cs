/*
 * Carries the core state and a list of user names for a wait form. The list starts empty; its
 * contents can change, but the list reference cannot be replaced from outside.
 */
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.MP.DataTransfer.Model
{
    public class UpdateWaitFormModel : IModel
    {
        [NotNull] public ICoreState CoreState { get; private set; } 

        [NotNull] public List<string> ListOfUsers { get; private set; }

        public UpdateWaitFormModel([NotNull] ICoreState coreState)
        {
            CoreState = coreState;
            ListOfUsers = new List<string>();
        }
    }
}

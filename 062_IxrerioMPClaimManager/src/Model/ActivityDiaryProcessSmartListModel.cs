/*
 * Holds the state for the process list of the activity diary: the shared Xm8State, a settable
 * ActivitiesDoc, and DisableNew, which starts from the read-only flag passed in but can be changed
 * later.
 */
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ClaimManager.Model
{
    public class ActivityDiaryProcessSmartListModel : SmartListModel
    {
        public ActivityDiaryProcessSmartListModel([NotNull] IXm8State xm8State, bool isReadOnly)
        {
            Xm8State = xm8State;
            DisableNew = isReadOnly;
        }

        #region Public Properties

        [NotNull]
        public IXm8State Xm8State { get; private set; }

        public ActivitiesDoc ActivitiesDoc { get; set; }

        public bool DisableNew { get; set; }

        #endregion Public Properties
    }
}

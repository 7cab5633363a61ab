/*
 * Fixes WindowBase's presenter and model types for the schedule task smart list window.
 */
using Core.UI;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;

namespace Ixrerio.UI.ProjMan
{
    public class ScheduleTaskSLViewWrapper : WindowBase<ScheduleTaskSLManagerPresenter, ScheduleTaskSLManagerModel>
    {
    }
}

/*
 * Non-generic base that binds the window base to the task-conflict presenter and model types.
 */
using Core.UI;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;

namespace Ixrerio.UI.ProjMan
{
	public class TaskConflictViewWrapper : WindowBase<TaskConflictPresenter, TaskConflictModel> { }
}

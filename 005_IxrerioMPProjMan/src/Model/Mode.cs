/*
 * Declares four small enums that choose between add and edit, template and schedule, and user,
 * global and milestone list kinds.
 */
using Core.Sys;
using Core.Data;
using Ixrerio.Data;
using Core.Data.Res;
using Ixrerio.Busi.ProjMan;


namespace Ixrerio.MP.ProjMan.Model
{
	public enum Mode
	{
		Add,
		Edit
    }

    public enum ScheduleMode
    {
        Template,
        Schedule
    }

    public enum TaskListType
    {
        User,
        Global,
        Milestone
    }

    public enum SmartListType
    {
        User,
        Global,
        Milestone
    }
}

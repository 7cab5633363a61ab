/*
 * Models a schedule as a tree of XML-backed documents. A ScheduleDoc holds phases, each phase
 * holds ScheduleTask children, and it also carries imported estimates and a previous set of
 * schedulable days, all built on first access. Schedule-level operations walk phases, then tasks,
 * in container order. They find tasks by ID, collect every task, derive the finish date from the
 * latest task finish, and move tasks or phases by copying, removing and reinserting them. A task's
 * PhaseName ties it to its phase: SchedulePhaseDoc.Add stamps it, and the move helpers use it to
 * find the right phase. NextID hands out task IDs from a counter stored on the schedule.
 */
using System;
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Data
{
    public class ScheduleDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SCHEDULE");

        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_START = XMLTagStrings.GetTag("startDate");
        private static readonly XMLTag ATTR_FINISH = XMLTagStrings.GetTag("finishDate");
        private static readonly XMLTag ATTR_CURRENT_ID = XMLTagStrings.GetTag("currentID");
        private static readonly XMLTag ATTR_USE_DEFAULT_PHASE = XMLTagStrings.GetTag("useDefaultPhase");
        private static readonly XMLTag ATTR_PERCENT_COMPLETE = XMLTagStrings.GetTag("percentComplete");
        private static readonly XMLTag ATTR_DATE_BASELINE_SET = XMLTagStrings.GetTag("dateBaseLineSet");

        /// <summary>
        /// Child documents are cached here, each built on first getter access and set back to null
        /// by DestroySubElements.
        /// </summary>
        private SchedulableDaysDoc _prevSchedulableDaysDoc;
        private SchedulePhasesDoc _schedulePhasesDoc;
        private ImportedEstsDoc _importedEstimates;

        public string TagName
        {
            get { return ReadString(TAG_NAME); }
        }

        public string Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        [NotNull]
        public XWDateTime StartDate
        {
            get { return ReadDateTime(ATTR_START); }
            set { Write(ATTR_START, value); }
        }

        public XWDateTime FinishDate
        {
            get { return ReadDateTime(ATTR_FINISH); }
            set { Write(ATTR_FINISH, value); }
        }

        public int CurrentID
        {
            get { return ReadInt(ATTR_CURRENT_ID); }
            // The private setter leaves NextID as the only way to change the counter from outside.
            private set { Write(ATTR_CURRENT_ID, value); }
        }

        public bool UseDefaultPhase
        {
            // When the attribute was never written, the getter reports true, so a schedule without
            // it uses the default phase.
            get { return !AttributeExists(ATTR_USE_DEFAULT_PHASE) || ReadBool(ATTR_USE_DEFAULT_PHASE); }
            set { WriteEmptyIsSig(ATTR_USE_DEFAULT_PHASE, value); }
        }

        public int PercentComplete
        {
            get { return ReadInt(ATTR_PERCENT_COMPLETE); }
            set { Write(ATTR_PERCENT_COMPLETE, value); }
        }

        public XWDateTime DateBaseLineSet
        {
            get { return ReadDateTime(ATTR_DATE_BASELINE_SET); }
            set { Write(ATTR_DATE_BASELINE_SET, value); }
        }

        public SchedulePhasesDoc SchedulePhases
        {
            get
            {
                if (_schedulePhasesDoc == null)
                {
                    _schedulePhasesDoc = new SchedulePhasesDoc(this);
                }

                return _schedulePhasesDoc;
            }
            // Unlike PrevSchedulableDaysDoc, this setter replaces the cached object outright;
            // assigning null makes the next read build a new, empty child.
            set { _schedulePhasesDoc = value; }
        }

        public ImportedEstsDoc ImportedEstimates
        {
            get
            {
                if (_importedEstimates == null)
                {
                    _importedEstimates = new ImportedEstsDoc(this);
                }

                return _importedEstimates;
            }
            set { _importedEstimates = value; }
        }

        [NotNull]
        public SchedulableDaysDoc PrevSchedulableDaysDoc
        {
            get
            {
                if (_prevSchedulableDaysDoc == null)
                {
                    _prevSchedulableDaysDoc = new SchedulableDaysDoc(this);
                }

                return _prevSchedulableDaysDoc;
            }
            // Keeps the cached child and hands value to its Assign instead of replacing the field.
            set { PrevSchedulableDaysDoc.Assign(value); }
        }

        public ScheduleDoc()
            : base(TAG_NAME)
        {
        }

        public ScheduleDoc([NotNull]ScheduleDoc peer)
            : base(peer)
        {
        }

        public ScheduleDoc([NotNull]XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        protected override void DestroySubElements()
        {
            // Dropping the caches makes each lazy getter rebuild its child on the next read.
            _schedulePhasesDoc = null;
            _importedEstimates = null;
            _prevSchedulableDaysDoc = null;
        }

        public bool GetTaskByID(int taskID, out ScheduleTask scheduleTask)
        {
            // Searches every phase in order and returns the first task whose ID matches;
            // scheduleTask is null when none does.
            return SchedulePhases.GetTaskByID(taskID, out scheduleTask);
        }

        [NotNull]
        public List<ScheduleTask> GetAllTasks()
        {
            // Tasks come out phase by phase, in each phase's container order, so the list mirrors
            // the document layout.
            var tasks = new List<ScheduleTask>();
            foreach (SchedulePhaseDoc phase in SchedulePhases)
            {
                foreach (ScheduleTask task in phase)
                {
                    tasks.Add(task);
                }
            }

            return tasks;
        }

        public static List<ScheduleTask> GetAllTasks([NotNull]List<ScheduleDoc> schedules)
        {
            var tasks = new List<ScheduleTask>();
            foreach (var schedule in schedules)
            {
                // Concatenates per-schedule lists in the order of schedules; a task is listed once
                // per schedule that holds it.
                tasks.AddRange(schedule.GetAllTasks());
            }

            return tasks;
        }

        public int NextID()
        {
            // Increments and stores before returning. For example, with CurrentID at 41, 42 is
            // written back and returned, so successive calls never repeat an ID on this schedule.
            int next = CurrentID + 1;
            CurrentID = next;
            return next;
        }

        public void SetScheduleFinishDate()
        {
            int phases = SchedulePhases.Count;
            // The running maximum starts at a copy of StartDate, so the computed finish never
            // falls before the start. If every task finishes earlier, or no phase has tasks,
            // FinishDate ends up equal to StartDate.
            var date = new XWDateTime(StartDate);
            if (phases > 0)
            {
                for (int i = 0; i < phases; i++)
                {
                    SchedulePhaseDoc phase = SchedulePhases[i];
                    int tasks = phase.Count;
                    for (int j = 0; j < tasks; j++)
                    {
                        ScheduleTask task = phase[j];
                        if (task.FinishDate > date)
                        {
                            date = task.FinishDate;
                        }
                    }
                }

                FinishDate = date;
            }
            else
            {
                FinishDate = StartDate;
            }
        }

        public string GetDelimitedString()
        {
            // Recomputes the finish date first, so the string reflects the current tasks and not a
            // stale FinishDate.
            SetScheduleFinishDate();

            // The estimate field is "*" for none, the estimate's Name for exactly one, and "MULT"
            // for two or more. For example, two imported estimates give "start|finish|MULT".
            string estimateName = "*";
            if (ImportedEstimates.Count == 1)
            {
                estimateName = ImportedEstimates[0].Name;
            }
            else if (ImportedEstimates.Count > 1)
            {
                estimateName = "MULT";
            }

            return XWDateTime.ToDb(StartDate) + "|" + XWDateTime.ToDb(FinishDate) + "|" + estimateName;
        }

        public SchedulePhaseDoc FindOrCreatePhase(string phaseName)
        {
            return SchedulePhases.FindOrCreatePhase(phaseName);
        }

        public void StripScheduleAsTemplate()
        {
            // Blanks the dates, delay and custom work days while leaving phases and tasks in
            // place, so the structure can be reused as a template.
            StartDate = new XWDateTime();
            FinishDate = new XWDateTime();
            var blankDate = new XWDateTime();
            foreach (SchedulePhaseDoc phase in SchedulePhases)
            {
                foreach (ScheduleTask task in phase)
                {
                    task.StartDate = blankDate;
                    task.FinishDate = blankDate;
                    task.Delay = new TimeSpan();
                    task.CustomWorkDays.RemoveAll();
                }
            }
                
            ImportedEstimates.RemoveAll();
            // After clearing, the cached child is dropped, so the next read of ImportedEstimates
            // builds a new, empty one.
            ImportedEstimates = null;
        }

        private void RemoveFirstEmptyPhase()
        {
            SchedulePhaseDoc phase;
            // Stops at the first phase with no tasks, so one call removes at most one empty phase.
            if (SchedulePhases.GetFirst(out phase))
            {
                do
                {
                    if (phase.Count == 0)
                    {
                        SchedulePhases.Remove(phase);
                        return;
                    }
                } while (SchedulePhases.GetNext(ref phase));
            }
        }

        private void RemoveTask([NotNull]ScheduleTask task)
        {
            SchedulePhaseDoc phase;
            if (SchedulePhases.GetFirst(out phase))
            {
                do
                {
                    // Finds the phase by the task's PhaseName rather than by searching tasks, so
                    // the task's PhaseName must match its phase's Name.
                    if (phase.Name == task.PhaseName)
                    {
                        phase.Remove(task);
                        return;
                    }
                } while (SchedulePhases.GetNext(ref phase));
            }
        }

        private void AddBeforeTask([NotNull]ScheduleTask targetTask, [NotNull]ScheduleTask task)
        {
            SchedulePhaseDoc phase;
            if (SchedulePhases.GetFirst(out phase))
            {
                do
                {
                    if (phase.Name == targetTask.PhaseName)
                    {
                        // The two-argument Add is the container's overload, not the one-argument
                        // Add that stamps PhaseName. If no phase matches targetTask.PhaseName,
                        // nothing is inserted.
                        phase.Add(targetTask, task);
                        return;
                    }
                } while (SchedulePhases.GetNext(ref phase));
            }
        }

        public void MoveSelectedTasksID(int id, [NotNull]List<int> tasks)
        {
            // If the target ID is itself among the selected IDs, the method returns without
            // changing anything.
            int taskCount = tasks.Count;
            for (int i = 0; i < taskCount; i++)
            {
                if (tasks[i] == id)
                {
                    return;
                }
            }

            ScheduleTask targetTask;
            if (GetTaskByID(id, out targetTask))
            {
                for (int i = 0; i < taskCount; i++)
                {
                    int taskID = tasks[i];
                    ScheduleTask currTask;
                    if (GetTaskByID(taskID, out currTask))
                    {
                        // A copy is taken before the original is removed, so the task's data
                        // survives the removal. IDs not found are skipped.
                        var newTask = new ScheduleTask(currTask);
                        RemoveTask(currTask);

                        // The moved task now belongs to the target's phase, and the insert path
                        // does not stamp PhaseName, so it is set here.
                        newTask.PhaseName = targetTask.PhaseName;

                        AddBeforeTask(targetTask, new ScheduleTask(newTask));
                    }
                }

                // Moving tasks can empty their old phase; only the first empty phase found is
                // removed.
                RemoveFirstEmptyPhase();
            }
        }

        public void MoveBeforeSelectedPhase(string target, [NotNull]List<string> phases)
        {
            int phaseCount = phases.Count;
            // Comparing each selected name with the target makes the call a no-op when the target
            // is among the phases being moved.
            for (int i = 0; i < phaseCount; i++)
            {
                if (phases[i].ToString() == target)
                {
                    return;
                }
            }

            SchedulePhaseDoc phase;
            if (SchedulePhases.Get(target, out phase))
            {
                for (int i = 0; i < phaseCount; i++)
                {
                    SchedulePhaseDoc currPhase;
                    if (SchedulePhases.Get(phases[i], out currPhase))
                    {
                        // Each found phase is copied, removed, then added through the container's
                        // two-argument Add with the target phase. Names that are not found are
                        // skipped.
                        var newPhase = new SchedulePhaseDoc(currPhase);
                        SchedulePhases.Remove(currPhase);
                        SchedulePhases.Add(phase, newPhase);
                    }
                }
            }
        }

        public int GetDurationInDays()
        {
            SetScheduleFinishDate();
            // Counts both end days: with a start on day 10 and a finish on day 12, 12 minus day 9
            // gives 3. A finish equal to the start gives 1.
            return FinishDate.Subtract(StartDate.AddDays(-1)).Days;
        }
    }

    public class SchedulePhasesDoc : XactDocContainer<SchedulePhaseDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SCHEDULE_PHASES");

        public SchedulePhasesDoc()
            : base(TAG_NAME)
        {
        }

        public SchedulePhasesDoc([NotNull]SchedulePhasesDoc peer)
            : base(peer)
        {
        }

        public SchedulePhasesDoc([NotNull]XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        public string TagName
        {
            get { return ReadString(TAG_NAME); }
        }

        public void Add([NotNull]SchedulePhaseDoc childDoc)
        {
            AppendChild(childDoc);
        }

        /// <summary>
        /// Removes only the first phase whose Name matches and returns true; returns false when no
        /// phase matches or the container is empty.
        /// </summary>
        public bool Remove(string phaseName)
        {
            SchedulePhaseDoc phase;
            if (GetFirst(out phase))
            {
                do
                {
                    if (phase.Name == phaseName)
                    {
                        Remove(phase);
                        return true;
                    }
                } while (GetNext(ref phase));
            }
            return false;
        }

        public SchedulePhaseDoc FindOrCreatePhase(string phaseName)
        {
            SchedulePhaseDoc schedulePhase;
            // Get receives the phase name, and SchedulePhaseDoc.GetKey returns Name. A missing
            // phase is created with that name and appended at the end.
            if (!Get(phaseName, out schedulePhase))
            {
                schedulePhase = new SchedulePhaseDoc {Name = phaseName};
                Add(schedulePhase);
            }

            return schedulePhase;
        }

        public bool GetTaskByID(int taskID, out ScheduleTask scheduleTask)
        {
            SchedulePhaseDoc schedulePhase;
            if (GetFirst(out schedulePhase))
            {
                do
                {
                    // Each phase's tasks are scanned in order; unlike GetTaskFromID, any ID value
                    // can match here, including 0.
                    if (schedulePhase.GetFirst(out scheduleTask))
                    {
                        do
                        {
                            if (scheduleTask.ID == taskID)
                            {
                                return true;
                            }
                        } while (schedulePhase.GetNext(ref scheduleTask));
                    }
                } while (GetNext(ref schedulePhase));
            }

            // Clears the out value so callers get null rather than the last task visited.
            scheduleTask = null;
            return false;
        }

        /// <summary>
        /// Same walk as GetTaskByID, but yields the phase that holds the task, or null.
        /// </summary>
        public bool GetPhaseByTaskID(int taskID, out SchedulePhaseDoc schedulePhase)
        {
            if (GetFirst(out schedulePhase))
            {
                do
                {
                    ScheduleTask scheduleTask;
                    if (schedulePhase.GetFirst(out scheduleTask))
                    {
                        do
                        {
                            if (scheduleTask.ID == taskID)
                            {
                                return true;
                            }
                        } while (schedulePhase.GetNext(ref scheduleTask));
                    }
                } while (GetNext(ref schedulePhase));
            }

            schedulePhase = null;
            return false;
        }
    }

    public class SchedulePhaseDoc : XactDocContainer<ScheduleTask>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SCHEDULE_PHASE");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        public SchedulePhaseDoc()
            : base(TAG_NAME)
        {
        }

        public SchedulePhaseDoc([NotNull]SchedulePhaseDoc peer)
            : base(peer)
        {
        }

        public SchedulePhaseDoc([NotNull]XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        public void Add([NotNull]ScheduleTask childDoc)
        {
            // Stamping PhaseName keeps RemoveTask and AddBeforeTask in ScheduleDoc able to find
            // this phase from the task.
            childDoc.PhaseName = Name;
            AppendChild(childDoc);
        }

        public override string GetKey()
        {
            // Phases are keyed by Name, so Get and FindOrCreatePhase look them up by name.
            return Name;
        }

        public string TagName
        {
            get { return ReadString(TAG_NAME); }
        }

        public string Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        public bool GetTaskFromID(int id, out ScheduleTask task)
        {
            if (GetFirst(out task))
            {
                do
                {
                    int taskID = task.ID;
                    // Tasks with an ID of 0 or below never match, so GetTaskFromID(0, …) always
                    // returns false.
                    if (taskID > 0 && taskID == id)
                    {
                        return true;
                    }
                } while (GetNext(ref task));
            }

            task = null;
            return false;
        }

        /// <summary>
        /// Earliest task start in this phase, or null when the phase has no tasks.
        /// </summary>
        public XWDateTime GetStartDate()
        {
            ScheduleTask task;
            if (GetFirst(out task))
            {
                XWDateTime smallDate = task.StartDate;
                do
                {
                    if (task.StartDate < smallDate)
                    {
                        smallDate = task.StartDate;
                    }
                } while (GetNext(ref task));

                return smallDate;
            }

            return null;
        }

        /// <summary>
        /// Latest task finish in this phase, or null when the phase has no tasks.
        /// </summary>
        public XWDateTime GetFinishDate()
        {
            ScheduleTask task;
            if (GetFirst(out task))
            {
                XWDateTime largeDate = task.FinishDate;
                do
                {
                    if (task.FinishDate > largeDate)
                    {
                        largeDate = task.FinishDate;
                    }
                } while (GetNext(ref task));

                return largeDate;
            }

            return null;
        }

        public XWDateTime GetFinishDateWithDelay()
        {
            ScheduleTask task;
            if (GetFirst(out task))
            {
                // Each task's finish is pushed out by its Delay before comparing. For example, a
                // task finishing on day 5 with a two-day delay counts as day 7.
                XWDateTime largeDate = task.FinishDate.Add(task.Delay);
                do
                {
                    XWDateTime currDate = task.FinishDate.Add(task.Delay);
                    if (currDate > largeDate)
                    {
                        largeDate = currDate;
                    }
                } while (GetNext(ref task));

                return largeDate;
            }

            return null;
        }

        public int GetDurationInDays()
        {
            ScheduleTask task;
            if (GetFirst(out task))
            {
                XWDateTime startDate = task.StartDate;
                // The running maximum starts at the first task's start date, not its finish. The
                // span runs from the earliest start to the latest finish, both days counted, and
                // is 0 for an empty phase.
                XWDateTime finishDate = task.StartDate;
                do
                {
                    if (task.StartDate < startDate)
                    {
                        startDate = task.StartDate;
                    }

                    if (task.FinishDate > finishDate)
                    {
                        finishDate = task.FinishDate;
                    }
                } while (GetNext(ref task));

                return finishDate.Subtract(startDate.AddDays(-1)).Days;
            }

            return 0;
        }
    }
}

/*
 * Imports an estimate into a schedule as one chain of callbacks. It switches the shared state to
 * the estimate's profile and locks the estimate for modification. It then loads the estimate and
 * fetches its sorted phase-level list. Each item becomes a ScheduleTask that is merged into a
 * named phase, one item at a time. Finally it records the estimate in the schedule's imported
 * list, unlocks it and switches back to the original profile. Conflicts gathers the tasks changed
 * or created by merging, and the virtual predicates let a subclass change each go/no-go decision.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Core.Sys;
using Core.Interface.ITables;
using Core.Data;

using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.Busi.ProjMan
{
    public class Estimate
    {
        #region events

        /// <summary>
        /// Raised by OnMessageBox with user-facing text when locking, loading, unlocking or
        /// changing profile fails; if no handler is attached, nothing is shown.
        /// </summary>
        public event StringEventHandler MessageBox;
        protected void OnMessageBox(string message)
        {
            // Without this check, raising the event with no subscribers would throw a
            // NullReferenceException.
            if (MessageBox != null)
            {
                MessageBox(message);
            }
        }

        #endregion

        #region 

        /// <summary>
        /// Conflicts stays null until ImportAsync runs for the first time.
        /// </summary>
        public Estimate(IXm8State xm8State, ScheduleDoc scheduleDoc)
        {
            _xm8State = xm8State;
            _scheduleDoc = scheduleDoc;
        }

        #endregion

        #region properties

        /// <summary>
        /// Tasks that were changed or created as a result of the import.
        /// </summary>
        public SchedulePhasesDoc Conflicts
        {
            // ImportAsync replaces this with a new doc on each call, so a reference taken from an
            // earlier import keeps that import's conflicts.
            get { return _conflictsPhasesDoc; }
        }

        #endregion

        #region variables

        /// <summary>
        /// Supplies the current profile, the user code and the estimate table used for locking and
        /// loading.
        /// </summary>
        IXm8State _xm8State;
        /// <summary>
        /// Receives the merged tasks, the target phase and the record of imported estimates.
        /// </summary>
        ScheduleDoc _scheduleDoc;
        SchedulePhasesDoc _conflictsPhasesDoc;

        #endregion

        #region methods

        /// <summary>
        /// onComplete gets true only after every phase item has been merged and the estimate
        /// recorded; the lock, load and profile-change failures each end with false.
        /// </summary>
        public void ImportAsync([NotNull] ImportedEstDoc estDoc, [NotNull] string phaseName, [NotNull] Action<bool> onComplete)
        {
            // Set _conflict to empty doc.
            _conflictsPhasesDoc = new SchedulePhasesDoc();

            EstData estData;
            string estName = estDoc.Name;
            string estProfile = estDoc.Profile;

            // Captured before any switch so the profile can be restored once the import succeeds.
            string origProfileCode = _xm8State.ProfileCode;
            bool imported = false;

            // If the estimate's profile is already current, ChangeProfile calls back at once with
            // true and makes no async change.
            ChangeProfile(estProfile, changeSuccessful =>
            {
                if (ProfileWasChanged(changeSuccessful))
                {
                    #region setup variables

                    // Built only after the profile switch, against the state as it now stands.
                    estData = new EstData(_xm8State);

                    // select estimate proj
                    _xm8State.Xm8Tables.Estimate.LockAsync(
                        estProfile,
                        estName,
                        LockTypeEnum.Modify,
                        _xm8State.UserCode,
                        (isLocked, lockedBy) =>
                        {
                            // When the lock is refused, lockedBy[0] names the holder shown in the
                            // message below.
                            if (IsEstimateLocked(isLocked, ref lockedBy))
                            {
                                GetEst(estName, estData, (successful, estimateDoc) =>
                                {
                                    if (IsEstimateRetrieved(successful))
                                    {
                                        // Both calls run before GetPhaseLevelListAsync, which
                                        // builds the phase list from this estData.
                                        estData.GenerateQuickLookup();
                                        estData.SetLaborEfficienciesType(LaborEfficienciesType.Standard);

                                        estData.GetPhaseLevelListAsync(null, null, true, phases =>
                                        {
                                            // FillPhaseAsync merges items by index, so this sort
                                            // sets the order in which tasks enter the schedule.
                                            phases.SortByKey();
                                            FillPhaseAsync(phases, phaseName, estData.Translator, () =>
                                            {
                                                // Removing first means a re-import with the same
                                                // name and profile replaces its entry instead of
                                                // adding a second one.
                                                ImportedEstsDoc importedEsts = _scheduleDoc.ImportedEstimates;
                                                importedEsts.Remove(estDoc.Name, estProfile);
                                                importedEsts.Add(estDoc);

                                                imported = true;

                                                // Unlocking and restoring the profile are started
                                                // without waiting, so onComplete may run before
                                                // either finishes.
                                                _xm8State.Xm8Tables.Estimate.UnlockAsync(estProfile, estName, unlocked => { });
                                                ChangeProfile(origProfileCode, completed => { });

                                                onComplete.RunAction(imported);
                                            });
                                        });
                                    }
                                    else
                                    {
                                        // GetEst has already shown the load failure, so this path
                                        // only releases the lock and reports false.
                                        _xm8State.Xm8Tables.Estimate.UnlockAsync(estProfile, estName, unlocked => { });
                                        imported = false;
                                        onComplete.RunAction(imported);
                                    }
                                });
                            }
                            else
                            {
                                OnMessageBox(RS.IXRERIO_TBL_LOCKED_BY(estName, lockedBy[0]));
                                onComplete.RunAction(false);
                            }

                        });

                    #endregion
                }
                else
                {
                    // No lock has been taken yet, so false is reported straight away.
                    imported = false;
                    onComplete.RunAction(imported);
                }
            });
        }

        /// <summary>
        /// Like the two hooks below, the default passes its flag through unchanged; overriding it
        /// changes which branch ImportAsync takes.
        /// </summary>
        protected virtual bool IsEstimateRetrieved(bool isSuccessful)
        {
            return isSuccessful;
        }

        protected virtual bool IsEstimateLocked(bool isLocked, [NotNull] ref string[] lockeBy)
        {
            return isLocked;
        }

        protected virtual bool ProfileWasChanged(bool changeSuccessful)
        {
            return changeSuccessful;
        }

        /// <summary>
        /// Fills the phase
        /// </summary>
        /// <param name="phases"></param>
        /// <param name="phaseName"></param>
        /// <param name="translator"></param>
        private void FillPhaseAsync([NotNull] PhaseLevelData phases, [NotNull] string phaseName, [NotNull] Translator translator, Action onComplete)
        {
            // With zero items the method completes at once, without creating a phase or touching
            // the schedule or Conflicts.
            int phaseCount = phases.Count;

            SchedulePhaseDoc estimatePhaseDoc;

            if (phaseCount > 0)
            {
                // Holds one parent phase whose tasks are clones carrying estimate phase IDs and
                // predecessor strings; it is passed to AddPreds after all merges.
                SchedulePhasesDoc estimatePhasesDoc = new SchedulePhasesDoc();

                // this is the parent phase for the estimate.
                // set it so it has the same import depth, and set it's out to false
                // so it'll become a new phase.
                estimatePhaseDoc = new SchedulePhaseDoc();
                // Uses the same name as the schedule phase the items are merged into.
                estimatePhaseDoc.Name = phaseName;
                estimatePhasesDoc.Add(estimatePhaseDoc);

                // find or create the phase to put the items in.
                SchedulePhaseDoc phaseDoc = _scheduleDoc.FindOrCreatePhase(phaseName);

                #region interate over each item
                // (not recursive, because the phases.List will already contain each item)
                FillPhaseIterateOverPhasesAsync(0, phaseCount, phases, estimatePhaseDoc, translator, phaseDoc, () =>
                {
                    // Runs only after the last item's merge has called back, with the schedule's
                    // phases and the conflicts gathered so far.
                    AdjustSchedule.AddPreds(estimatePhasesDoc, _scheduleDoc.SchedulePhases, _conflictsPhasesDoc);
                    onComplete.RunAction();
                });
                #endregion
            }
            else
            {
                onComplete.RunAction();
            }
        }

        /// <summary>
        /// Works as an async loop. Item i is converted and merged, and the merge callback then
        /// calls this method again with i + 1, so exactly one item is in flight at a time. For
        /// example, phaseCount 3 handles i = 0, 1 and 2, then the call with i = 3 runs onComplete.
        /// </summary>
        private void FillPhaseIterateOverPhasesAsync(
            int i,
            int phaseCount, 
            [NotNull] PhaseLevelData phases, 
            SchedulePhaseDoc estimatePhaseDoc, 
            [NotNull] Translator translator, 
            SchedulePhaseDoc phaseDoc, 
            Action onComplete)
        {
            if (i < phaseCount)
            {
                // get the phase and convert it to task
                PhaseLevelItem item = phases.GetItem(i);

                // itemTask is the task ConvertPhaseLevelItemAsync passes back, not the clone it
                // adds to estimatePhaseDoc.
                ConvertPhaseLevelItemAsync(item, estimatePhaseDoc, translator, itemTask =>
                {
                    // merge in the item
                    AdjustSchedule.MergeNewTaskAsync(_xm8State, null, _scheduleDoc, phaseDoc, _conflictsPhasesDoc, itemTask, (completed, errMsg) =>
                    {
                        FillPhaseIterateOverPhasesAsync(++i, phaseCount, phases, estimatePhaseDoc, translator, phaseDoc, onComplete);
                    });
                });
            }
            else
            {
                onComplete.RunAction();
            }
        }

        /// <summary>
        /// Task type is chosen as follows: a non-empty user-set type wins; otherwise the stripped
        /// display name is used if a global task with that name exists; otherwise Type is left
        /// unset.
        /// </summary>
        private void ConvertPhaseLevelItemAsync([NotNull] PhaseLevelItem item, [NotNull] SchedulePhaseDoc phaseTasksDoc, [NotNull] Translator translator, Action<ScheduleTask> onComplete)
        {
            // generate the name and lookup the task type from the MA
            ScheduleTask task = new ScheduleTask();
            string iDesc = item.Desc;
            // The display name is built from the item's phase ID and description; the database
            // lookups below use its stripped form.
            task.Name = translator.PhaseDescToDisplayStripID(item.PhaseID, iDesc);

            // get the user set type associated with the task
            ScheduleMisc.GetUserTaskTypeAsync(_xm8State, task.Name, type =>
            {
                // get the simple item description name
                // so we can look at the database.
                string taskName = translator.SimpleItemDescFromDisplay(task.Name);

                // A user-set type takes priority and is stripped in case it was entered in display
                // form.
                if (type.Length > 0)
                {
                    string newType = type;

                    // in case the user entered in the non-stripped name reference, strip it down
                    newType = translator.SimpleItemDescFromDisplay(type);
                    task.Type = newType;

                    FinishSettingPhaseLevelItemProperties(task, item, phaseTasksDoc, onComplete);
                }
                // determine if the task actually exists in the db
                else
                {
                    // Reached only when no user type is set; the stripped name is used for the
                    // lookup.
                    ScheduleMisc.GlobalTaskExistAsync(_xm8State, taskName, exists =>
                    {
                        // defualt the type using the MA
                        if (exists)
                        {
                            string newType = type;
                            newType = translator.SimpleItemDescFromDisplay(task.Name);
                            task.Type = newType;
                        }

                        FinishSettingPhaseLevelItemProperties(task, item, phaseTasksDoc, onComplete);
                    });
                }
            });
        }

        /// <summary>
        /// The clone gets the estimate phase ID and predecessor string and goes into phaseTasksDoc;
        /// the original task, with only name, type and hours, is returned for merging.
        /// </summary>
        private void FinishSettingPhaseLevelItemProperties(ScheduleTask task, PhaseLevelItem item, SchedulePhaseDoc phaseTasksDoc, Action<ScheduleTask> onComplete)
        {
            // set the duration, type
            task.WorkHours = item.LaborHours;

            // merging in the task also recalculates it, so give it a clone.
            ScheduleTask itemTask = new ScheduleTask(task);
            itemTask.ID = item.PhaseID;
            itemTask.Predecessors = AdjustSchedule.ConvertPredecessorListToString(item.Preds);

            // create the task doc
            phaseTasksDoc.Add(itemTask);

            onComplete.RunAction(task);
        }

        /// <summary>
        /// Calls onComplete with false only when ProfileHasErrors reports an error, and shows the
        /// unavailable-profile message in that case.
        /// </summary>
        protected void ChangeProfile([NotNull] string profileCode, [NotNull] Action<bool> onComplete)
        {
            if (profileCode != _xm8State.ProfileCode)
            {
                _xm8State.ChangeProfileAsync(profileCode, errorMessage =>
                {
                    if (ProfileHasErrors(errorMessage))
                    {
                        OnMessageBox(RS.PROFILE_NOT_AVAILABLE);
                        onComplete.RunAction(false);
                    }
                    else
                    {
                        onComplete.RunAction(true);
                    }
                });
            }
            else
            {
                onComplete.RunAction(true);
            }
        }

        /// <summary>
        /// A null or empty message means the change succeeded; any text counts as an error.
        /// </summary>
        protected virtual bool ProfileHasErrors([NotNull] string errorMessage)
        {
            if (!string.IsNullOrEmpty(errorMessage))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// On success, the loaded doc is cloned into the caller's estData and that same object is
        /// returned; on failure, the reason is shown and null is passed.
        /// </summary>
        private void GetEst([NotNull] string estName, [NotNull] EstData estData, [NotNull] Action<bool, EstData> onComplete)
        {
            _xm8State.Xm8Tables.Estimate.SelectEstimateDocAsync(estData, estName, _xm8State.ProfileCode, true, (successful, estimateDoc, reason) =>
            {
                // Both the flag and a non-null doc are needed, so a successful call that returns
                // no doc is still treated as a failure.
                if (successful && estimateDoc != null)
                {
                    estData.CloneReferenceFrom(estimateDoc);
                    onComplete.RunAction(true, estData);
                }
                else
                {
                    OnMessageBox(RS.EM_CANT_LOAD_PROJ_REASON(reason));
                    onComplete.RunAction<bool, EstData>(false, null);
                }
            });
        }

        /// <summary>
        /// Blocking form of the lock taken in ImportAsync; when refused, it shows the first holder
        /// from lockedBy.
        /// </summary>
        private bool Lock([NotNull] string profile, [NotNull] string estName)
        {
            string[] lockedBy;
            bool locked = _xm8State.Xm8Tables.Estimate.Lock(profile, estName, LockTypeEnum.Modify, _xm8State.UserCode, out lockedBy);
            if (!locked)
            {
                OnMessageBox(RS.IXRERIO_TBL_LOCKED_BY(estName, lockedBy[0]));
            }
            return locked;
        }

        /// <summary>
        /// Blocking unlock; a refused unlock is reported to the user and returned as false.
        /// </summary>
        private bool Unlock([NotNull] string profile, [NotNull] string estName)
        {
            bool unlocked = _xm8State.Xm8Tables.Estimate.Unlock(profile, estName);
            if (!unlocked)
            {
                OnMessageBox(RS.CANT_UNLOCK(estName));
            }
            return unlocked;
        }

        #endregion
    }
}

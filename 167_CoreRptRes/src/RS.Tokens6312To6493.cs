#region File
// created automatically
// do not modify
#endregion
using System;
using System.Collections;

using Core.Sys;

namespace Core.Rpt.Res {
  public static partial class RS {
    // ---------------------------------------------------------
    /// <summary>
    /// Start
    /// </summary>
    [NotNull]
    public static string RES_TOK_6312 { get { return RC.GetStr("RES_TOK_6312"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Queue
    /// </summary>
    [NotNull]
    public static string RES_TOK_6313 { get { return RC.GetStr("RES_TOK_6313"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Prioritization
    /// </summary>
    [NotNull]
    public static string RES_TOK_6314 { get { return RC.GetStr("RES_TOK_6314"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Remote control
    /// </summary>
    [NotNull]
    public static string RES_TOK_6315 { get { return RC.GetStr("RES_TOK_6315"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Multiplicity of launch per user
    /// </summary>
    [NotNull]
    public static string RES_TOK_6316 { get { return RC.GetStr("RES_TOK_6316"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Delay of the next launch
    /// </summary>
    [NotNull]
    public static string RES_TOK_6317 { get { return RC.GetStr("RES_TOK_6317"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Deletion of finished jobs that are older than
    /// </summary>
    [NotNull]
    public static string RES_TOK_6318 { get { return RC.GetStr("RES_TOK_6318"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Deletion of unfinished jobs that are older than
    /// </summary>
    [NotNull]
    public static string RES_TOK_6319 { get { return RC.GetStr("RES_TOK_6319"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Options
    /// </summary>
    [NotNull]
    public static string RES_TOK_632 { get { return RC.GetStr("RES_TOK_632"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Number of threads
    /// </summary>
    [NotNull]
    public static string RES_TOK_6320 { get { return RC.GetStr("RES_TOK_6320"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Scheduled points
    /// </summary>
    [NotNull]
    public static string RES_TOK_6321 { get { return RC.GetStr("RES_TOK_6321"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Scheduled points[10000]
    /// </summary>
    [NotNull]
    public static string RES_TOK_6322 { get { return RC.GetStr("RES_TOK_6322"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] /tasks
    /// </summary>
    [NotNull]
    public static string RES_TOK_6323 { get { return RC.GetStr("RES_TOK_6323"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] /reports/exports
    /// </summary>
    [NotNull]
    public static string RES_TOK_6324 { get { return RC.GetStr("RES_TOK_6324"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] /STORAGE/TASKS/UPLOADERS
    /// </summary>
    [NotNull]
    public static string RES_TOK_6325 { get { return RC.GetStr("RES_TOK_6325"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Subsystem activated
    /// </summary>
    [NotNull]
    public static string RES_TOK_6326 { get { return RC.GetStr("RES_TOK_6326"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Mail sended at [{0}] (UI Language [{1}])
    /// </summary>
    [NotNull]
    public static string RES_TOK_6327 { get { return RC.GetStr("RES_TOK_6327"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Mail can't sended. { "event":"{0}", "error":"{1}" }
    /// </summary>
    [NotNull]
    public static string RES_TOK_6328 { get { return RC.GetStr("RES_TOK_6328"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Error while Mail Bag{0} sending: { "event":"{1}", "error":"{2}" }
    /// </summary>
    [NotNull]
    public static string RES_TOK_6329 { get { return RC.GetStr("RES_TOK_6329"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] False
    /// </summary>
    [NotNull]
    public static string RES_TOK_633 { get { return RC.GetStr("RES_TOK_633"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Unknown
    /// </summary>
    [NotNull]
    public static string RES_TOK_6330 { get { return RC.GetStr("RES_TOK_6330"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Mail delayed sent at [{0}]
    /// </summary>
    [NotNull]
    public static string RES_TOK_6331 { get { return RC.GetStr("RES_TOK_6331"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Error while Mail Bag{0} sending: { "event":"{1}", "error":"{2}" }
    /// </summary>
    [NotNull]
    public static string RES_TOK_6332 { get { return RC.GetStr("RES_TOK_6332"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] REPORTS SENDED
    /// </summary>
    [NotNull]
    public static string RES_TOK_6333 { get { return RC.GetStr("RES_TOK_6333"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] You sended [{0}] messages of postponed[0] and the [{1}] reports of necessary[0].
    /// </summary>
    [NotNull]
    public static string RES_TOK_6334 { get { return RC.GetStr("RES_TOK_6334"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] The timer still not enabled
    /// </summary>
    [NotNull]
    public static string RES_TOK_6335 { get { return RC.GetStr("RES_TOK_6335"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Interval is too short
    /// </summary>
    [NotNull]
    public static string RES_TOK_6336 { get { return RC.GetStr("RES_TOK_6336"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Session timeout
    /// </summary>
    [NotNull]
    public static string RES_TOK_6337 { get { return RC.GetStr("RES_TOK_6337"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Enable
    /// </summary>
    [NotNull]
    public static string RES_TOK_6338 { get { return RC.GetStr("RES_TOK_6338"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Disable
    /// </summary>
    [NotNull]
    public static string RES_TOK_6339 { get { return RC.GetStr("RES_TOK_6339"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] true
    /// </summary>
    [NotNull]
    public static string RES_TOK_634 { get { return RC.GetStr("RES_TOK_634"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Development subsystem of the task
    /// </summary>
    [NotNull]
    public static string RES_TOK_6340 { get { return RC.GetStr("RES_TOK_6340"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Background task in its stage 01 (Load from storage)
    /// </summary>
    [NotNull]
    public static string RES_TOK_6341 { get { return RC.GetStr("RES_TOK_6341"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Background task in its stage 01 (Load from storage). Job created { "CtrlId":{0}, "GrpId":{1}, "prjId":{2}, "pkgId":{3} }
    /// </summary>
    [NotNull]
    public static string RES_TOK_6342 { get { return RC.GetStr("RES_TOK_6342"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Waiting free slot
    /// </summary>
    [NotNull]
    public static string RES_TOK_6343 { get { return RC.GetStr("RES_TOK_6343"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Execution stage 02 (Serialization into OnTime format)
    /// </summary>
    [NotNull]
    public static string RES_TOK_6344 { get { return RC.GetStr("RES_TOK_6344"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Load JobControl from Dca. JobCtrlId = {0}, JobGroupId = {1}
    /// </summary>
    [NotNull]
    public static string RES_TOK_6345 { get { return RC.GetStr("RES_TOK_6345"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Find JobQueueItem for package.
    /// </summary>
    [NotNull]
    public static string RES_TOK_6346 { get { return RC.GetStr("RES_TOK_6346"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Find JobQueueItem for package. Job queue is empty
    /// </summary>
    [NotNull]
    public static string RES_TOK_6347 { get { return RC.GetStr("RES_TOK_6347"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Find JobQueueItem for package. JobControlItem = { CrtlId:{0}, GrpId:{1}, PrjId:{2}, PkgId:{3} }
    /// </summary>
    [NotNull]
    public static string RES_TOK_6348 { get { return RC.GetStr("RES_TOK_6348"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] ExecutionControlSubsystem execution step {9002} Execution start [{0}]
    /// </summary>
    [NotNull]
    public static string RES_TOK_6349 { get { return RC.GetStr("RES_TOK_6349"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Exception, job terminated. JobQueueItem stops rescheduling.
    /// </summary>
    [NotNull]
    public static string RES_TOK_635 { get { return RC.GetStr("RES_TOK_635"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] ExecutionControlSubsystem execution step {9003} Select JobQueueItemCtrl [{0}]
    /// </summary>
    [NotNull]
    public static string RES_TOK_6350 { get { return RC.GetStr("RES_TOK_6350"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] ExecutionControlSubsystem execution step {9004} Execute job [{0}]
    /// </summary>
    [NotNull]
    public static string RES_TOK_6351 { get { return RC.GetStr("RES_TOK_6351"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] ExecutionControlSubsystem execution step {9005} Execution finish [{0}]
    /// </summary>
    [NotNull]
    public static string RES_TOK_6352 { get { return RC.GetStr("RES_TOK_6352"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] ExecutionControlSubsystem execution step {9006} Re-enqueue JobQueueItemCtrl [{0}]
    /// </summary>
    [NotNull]
    public static string RES_TOK_6353 { get { return RC.GetStr("RES_TOK_6353"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Tab Services: Threads
    /// </summary>
    [NotNull]
    public static string RES_TOK_6354 { get { return RC.GetStr("RES_TOK_6354"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Working thread
    /// </summary>
    [NotNull]
    public static string RES_TOK_6355 { get { return RC.GetStr("RES_TOK_6355"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] State
    /// </summary>
    [NotNull]
    public static string RES_TOK_6356 { get { return RC.GetStr("RES_TOK_6356"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Number of dequeue
    /// </summary>
    [NotNull]
    public static string RES_TOK_6357 { get { return RC.GetStr("RES_TOK_6357"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Since deactivation
    /// </summary>
    [NotNull]
    public static string RES_TOK_6358 { get { return RC.GetStr("RES_TOK_6358"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Main loop?
    /// </summary>
    [NotNull]
    public static string RES_TOK_6359 { get { return RC.GetStr("RES_TOK_6359"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// OK
    /// </summary>
    [NotNull]
    public static string RES_TOK_636 { get { return RC.GetStr("RES_TOK_636"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Main entry for scheduling
    /// </summary>
    [NotNull]
    public static string RES_TOK_6360 { get { return RC.GetStr("RES_TOK_6360"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Task begin with GrpId: "{0}" and PrjId: "{1}"
    /// </summary>
    [NotNull]
    public static string RES_TOK_6361 { get { return RC.GetStr("RES_TOK_6361"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Task end with GrpId: "{0}" and PrjId: "{1}"
    /// </summary>
    [NotNull]
    public static string RES_TOK_6362 { get { return RC.GetStr("RES_TOK_6362"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Task stop require. Pending 
    /// </summary>
    [NotNull]
    public static string RES_TOK_6363 { get { return RC.GetStr("RES_TOK_6363"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Dequeue no done. Pending 
    /// </summary>
    [NotNull]
    public static string RES_TOK_6364 { get { return RC.GetStr("RES_TOK_6364"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Task stoped. Pending 
    /// </summary>
    [NotNull]
    public static string RES_TOK_6365 { get { return RC.GetStr("RES_TOK_6365"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Dequeue and begin task. Pending 
    /// </summary>
    [NotNull]
    public static string RES_TOK_6366 { get { return RC.GetStr("RES_TOK_6366"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] End task 1, try pass to next. Pending 
    /// </summary>
    [NotNull]
    public static string RES_TOK_6367 { get { return RC.GetStr("RES_TOK_6367"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] End task 2, time to loop. Pending 
    /// </summary>
    [NotNull]
    public static string RES_TOK_6368 { get { return RC.GetStr("RES_TOK_6368"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Task finished. Pending 
    /// </summary>
    [NotNull]
    public static string RES_TOK_6369 { get { return RC.GetStr("RES_TOK_6369"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Background task in its stage 02 (Serialization into OnTime format)
    /// </summary>
    [NotNull]
    public static string RES_TOK_637 { get { return RC.GetStr("RES_TOK_637"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Background task is in standby
    /// </summary>
    [NotNull]
    public static string RES_TOK_6370 { get { return RC.GetStr("RES_TOK_6370"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Background task in standby. Wait for the next scheduled time. Sleep 
    /// </summary>
    [NotNull]
    public static string RES_TOK_6371 { get { return RC.GetStr("RES_TOK_6371"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Background task in standby. Wait for one thread is available. Sleep 
    /// </summary>
    [NotNull]
    public static string RES_TOK_6372 { get { return RC.GetStr("RES_TOK_6372"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Execution stage 03 (Schedule a task)
    /// </summary>
    [NotNull]
    public static string RES_TOK_6373 { get { return RC.GetStr("RES_TOK_6373"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Background task in standby. Wait for the next scheduled time [{0}]
    /// </summary>
    [NotNull]
    public static string RES_TOK_6374 { get { return RC.GetStr("RES_TOK_6374"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Done
    /// </summary>
    [NotNull]
    public static string RES_TOK_6375 { get { return RC.GetStr("RES_TOK_6375"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Upload
    /// </summary>
    [NotNull]
    public static string RES_TOK_6376 { get { return RC.GetStr("RES_TOK_6376"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Uploader
    /// </summary>
    [NotNull]
    public static string RES_TOK_6377 { get { return RC.GetStr("RES_TOK_6377"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Select application through
    /// </summary>
    [NotNull]
    public static string RES_TOK_6378 { get { return RC.GetStr("RES_TOK_6378"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Upload {\0}
    /// </summary>
    [NotNull]
    public static string RES_TOK_6379 { get { return RC.GetStr("RES_TOK_6379"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Error. Job Terminated
    /// </summary>
    [NotNull]
    public static string RES_TOK_638 { get { return RC.GetStr("RES_TOK_638"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Upload task activation
    /// </summary>
    [NotNull]
    public static string RES_TOK_6380 { get { return RC.GetStr("RES_TOK_6380"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Private
    /// </summary>
    [NotNull]
    public static string RES_TOK_6381 { get { return RC.GetStr("RES_TOK_6381"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Average execution time
    /// </summary>
    [NotNull]
    public static string RES_TOK_6382 { get { return RC.GetStr("RES_TOK_6382"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Envío de correos
    /// </summary>
    [NotNull]
    public static string RES_TOK_6383 { get { return RC.GetStr("RES_TOK_6383"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] [LNG]:RG_BOE_SCH_TYP.[MAIL]
    /// </summary>
    [NotNull]
    public static string RES_TOK_6384 { get { return RC.GetStr("RES_TOK_6384"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Seconds
    /// </summary>
    [NotNull]
    public static string RES_TOK_6385 { get { return RC.GetStr("RES_TOK_6385"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Minutes
    /// </summary>
    [NotNull]
    public static string RES_TOK_6386 { get { return RC.GetStr("RES_TOK_6386"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Hours
    /// </summary>
    [NotNull]
    public static string RES_TOK_6387 { get { return RC.GetStr("RES_TOK_6387"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Days
    /// </summary>
    [NotNull]
    public static string RES_TOK_6388 { get { return RC.GetStr("RES_TOK_6388"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Mail can't sended. { "event":"{0}", "error":"{1}" }
    /// </summary>
    [NotNull]
    public static string RES_TOK_6389 { get { return RC.GetStr("RES_TOK_6389"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Error. Job Cancelled
    /// </summary>
    [NotNull]
    public static string RES_TOK_639 { get { return RC.GetStr("RES_TOK_639"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Created
    /// </summary>
    [NotNull]
    public static string RES_TOK_6390 { get { return RC.GetStr("RES_TOK_6390"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Resolved
    /// </summary>
    [NotNull]
    public static string RES_TOK_6391 { get { return RC.GetStr("RES_TOK_6391"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Mail can't sended. { "event":"{0}", "error":"{1}" }
    /// </summary>
    [NotNull]
    public static string RES_TOK_6392 { get { return RC.GetStr("RES_TOK_6392"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Mon
    /// </summary>
    [NotNull]
    public static string RES_TOK_6393 { get { return RC.GetStr("RES_TOK_6393"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// No
    /// </summary>
    [NotNull]
    public static string RES_TOK_6394 { get { return RC.GetStr("RES_TOK_6394"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Start
    /// </summary>
    [NotNull]
    public static string RES_TOK_6395 { get { return RC.GetStr("RES_TOK_6395"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Schedule
    /// </summary>
    [NotNull]
    public static string RES_TOK_6396 { get { return RC.GetStr("RES_TOK_6396"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// File
    /// </summary>
    [NotNull]
    public static string RES_TOK_6397 { get { return RC.GetStr("RES_TOK_6397"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Date
    /// </summary>
    [NotNull]
    public static string RES_TOK_6398 { get { return RC.GetStr("RES_TOK_6398"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Days
    /// </summary>
    [NotNull]
    public static string RES_TOK_6399 { get { return RC.GetStr("RES_TOK_6399"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] :STOP:
    /// </summary>
    [NotNull]
    public static string RES_TOK_64 { get { return RC.GetStr("RES_TOK_64"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] System report
    /// </summary>
    [NotNull]
    public static string RES_TOK_640 { get { return RC.GetStr("RES_TOK_640"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Months
    /// </summary>
    [NotNull]
    public static string RES_TOK_6400 { get { return RC.GetStr("RES_TOK_6400"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Tue
    /// </summary>
    [NotNull]
    public static string RES_TOK_6401 { get { return RC.GetStr("RES_TOK_6401"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Wed
    /// </summary>
    [NotNull]
    public static string RES_TOK_6402 { get { return RC.GetStr("RES_TOK_6402"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Thu
    /// </summary>
    [NotNull]
    public static string RES_TOK_6403 { get { return RC.GetStr("RES_TOK_6403"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Fri
    /// </summary>
    [NotNull]
    public static string RES_TOK_6404 { get { return RC.GetStr("RES_TOK_6404"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Sat
    /// </summary>
    [NotNull]
    public static string RES_TOK_6405 { get { return RC.GetStr("RES_TOK_6405"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Sun
    /// </summary>
    [NotNull]
    public static string RES_TOK_6406 { get { return RC.GetStr("RES_TOK_6406"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Job defined
    /// </summary>
    [NotNull]
    public static string RES_TOK_6407 { get { return RC.GetStr("RES_TOK_6407"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Report creation
    /// </summary>
    [NotNull]
    public static string RES_TOK_6408 { get { return RC.GetStr("RES_TOK_6408"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Report export
    /// </summary>
    [NotNull]
    public static string RES_TOK_6409 { get { return RC.GetStr("RES_TOK_6409"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] :START:
    /// </summary>
    [NotNull]
    public static string RES_TOK_641 { get { return RC.GetStr("RES_TOK_641"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Report sendmail
    /// </summary>
    [NotNull]
    public static string RES_TOK_6410 { get { return RC.GetStr("RES_TOK_6410"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Task execution finished
    /// </summary>
    [NotNull]
    public static string RES_TOK_6411 { get { return RC.GetStr("RES_TOK_6411"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Begin of Main
    /// </summary>
    [NotNull]
    public static string RES_TOK_6412 { get { return RC.GetStr("RES_TOK_6412"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Begin of ExecuteJob
    /// </summary>
    [NotNull]
    public static string RES_TOK_6413 { get { return RC.GetStr("RES_TOK_6413"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Catch of ExecuteJob
    /// </summary>
    [NotNull]
    public static string RES_TOK_6414 { get { return RC.GetStr("RES_TOK_6414"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Return true
    /// </summary>
    [NotNull]
    public static string RES_TOK_6415 { get { return RC.GetStr("RES_TOK_6415"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] ExecutionControlSubsystem execution step {9007} In OnTime task list and skip here [{0}]
    /// </summary>
    [NotNull]
    public static string RES_TOK_6416 { get { return RC.GetStr("RES_TOK_6416"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] ExecutionControlSubsystem execution step {9008} Schedule task 'PAUSED' [{0}]
    /// </summary>
    [NotNull]
    public static string RES_TOK_6417 { get { return RC.GetStr("RES_TOK_6417"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] ExecutionControlSubsystem execution step {9009} Schedule task 'PAUSED' [{0}]
    /// </summary>
    [NotNull]
    public static string RES_TOK_6418 { get { return RC.GetStr("RES_TOK_6418"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] ExecutionControlSubsystem execution step {9010} Throttle has been reached, time to sleep and loop . Throttle {0}, semaphore {1}
    /// </summary>
    [NotNull]
    public static string RES_TOK_6419 { get { return RC.GetStr("RES_TOK_6419"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Paused
    /// </summary>
    [NotNull]
    public static string RES_TOK_642 { get { return RC.GetStr("RES_TOK_642"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Success
    /// </summary>
    [NotNull]
    public static string RES_TOK_6420 { get { return RC.GetStr("RES_TOK_6420"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Job Cancelled
    /// </summary>
    [NotNull]
    public static string RES_TOK_6421 { get { return RC.GetStr("RES_TOK_6421"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Job Starting
    /// </summary>
    [NotNull]
    public static string RES_TOK_6422 { get { return RC.GetStr("RES_TOK_6422"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Error. Pending
    /// </summary>
    [NotNull]
    public static string RES_TOK_6423 { get { return RC.GetStr("RES_TOK_6423"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Job End with Error
    /// </summary>
    [NotNull]
    public static string RES_TOK_6424 { get { return RC.GetStr("RES_TOK_6424"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Job Running
    /// </summary>
    [NotNull]
    public static string RES_TOK_6425 { get { return RC.GetStr("RES_TOK_6425"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Job Terminated
    /// </summary>
    [NotNull]
    public static string RES_TOK_6426 { get { return RC.GetStr("RES_TOK_6426"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Job Ended
    /// </summary>
    [NotNull]
    public static string RES_TOK_6427 { get { return RC.GetStr("RES_TOK_6427"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// {0}
    /// </summary>
    [NotNull]
    public static string RES_TOK_6428 { get { return RC.GetStr("RES_TOK_6428"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Task with PrjI: "{0}" and PkgId: "{1}"
    /// </summary>
    [NotNull]
    public static string RES_TOK_6429 { get { return RC.GetStr("RES_TOK_6429"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Ejecutar
    /// </summary>
    [NotNull]
    public static string RES_TOK_643 { get { return RC.GetStr("RES_TOK_643"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Não
    /// </summary>
    [NotNull]
    public static string RES_TOK_6430 { get { return RC.GetStr("RES_TOK_6430"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// [#] Exported many files
    /// </summary>
    [NotNull]
    public static string RES_TOK_6431 { get { return RC.GetStr("RES_TOK_6431"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6432 { get { return RC.GetStr("RES_TOK_6432"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6433 { get { return RC.GetStr("RES_TOK_6433"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6434 { get { return RC.GetStr("RES_TOK_6434"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6435 { get { return RC.GetStr("RES_TOK_6435"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6436 { get { return RC.GetStr("RES_TOK_6436"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6437 { get { return RC.GetStr("RES_TOK_6437"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6438 { get { return RC.GetStr("RES_TOK_6438"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6439 { get { return RC.GetStr("RES_TOK_6439"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Runing
    /// </summary>
    [NotNull]
    public static string RES_TOK_644 { get { return RC.GetStr("RES_TOK_644"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6440 { get { return RC.GetStr("RES_TOK_6440"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6441 { get { return RC.GetStr("RES_TOK_6441"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6442 { get { return RC.GetStr("RES_TOK_6442"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6443 { get { return RC.GetStr("RES_TOK_6443"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6444 { get { return RC.GetStr("RES_TOK_6444"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6445 { get { return RC.GetStr("RES_TOK_6445"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6446 { get { return RC.GetStr("RES_TOK_6446"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6447 { get { return RC.GetStr("RES_TOK_6447"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6448 { get { return RC.GetStr("RES_TOK_6448"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6449 { get { return RC.GetStr("RES_TOK_6449"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Execution
    /// </summary>
    [NotNull]
    public static string RES_TOK_645 { get { return RC.GetStr("RES_TOK_645"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6450 { get { return RC.GetStr("RES_TOK_6450"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6451 { get { return RC.GetStr("RES_TOK_6451"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6452 { get { return RC.GetStr("RES_TOK_6452"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6453 { get { return RC.GetStr("RES_TOK_6453"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6454 { get { return RC.GetStr("RES_TOK_6454"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6455 { get { return RC.GetStr("RES_TOK_6455"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6456 { get { return RC.GetStr("RES_TOK_6456"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6457 { get { return RC.GetStr("RES_TOK_6457"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6458 { get { return RC.GetStr("RES_TOK_6458"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6459 { get { return RC.GetStr("RES_TOK_6459"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Shutting down
    /// </summary>
    [NotNull]
    public static string RES_TOK_646 { get { return RC.GetStr("RES_TOK_646"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6460 { get { return RC.GetStr("RES_TOK_6460"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6461 { get { return RC.GetStr("RES_TOK_6461"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6462 { get { return RC.GetStr("RES_TOK_6462"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6463 { get { return RC.GetStr("RES_TOK_6463"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6464 { get { return RC.GetStr("RES_TOK_6464"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6465 { get { return RC.GetStr("RES_TOK_6465"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6466 { get { return RC.GetStr("RES_TOK_6466"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6467 { get { return RC.GetStr("RES_TOK_6467"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6468 { get { return RC.GetStr("RES_TOK_6468"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6469 { get { return RC.GetStr("RES_TOK_6469"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Pending process JobQueueItemCtrl
    /// </summary>
    [NotNull]
    public static string RES_TOK_647 { get { return RC.GetStr("RES_TOK_647"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6470 { get { return RC.GetStr("RES_TOK_6470"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6471 { get { return RC.GetStr("RES_TOK_6471"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6472 { get { return RC.GetStr("RES_TOK_6472"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6473 { get { return RC.GetStr("RES_TOK_6473"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6474 { get { return RC.GetStr("RES_TOK_6474"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6475 { get { return RC.GetStr("RES_TOK_6475"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6476 { get { return RC.GetStr("RES_TOK_6476"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6477 { get { return RC.GetStr("RES_TOK_6477"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6478 { get { return RC.GetStr("RES_TOK_6478"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6479 { get { return RC.GetStr("RES_TOK_6479"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Instance
    /// </summary>
    [NotNull]
    public static string RES_TOK_648 { get { return RC.GetStr("RES_TOK_648"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6480 { get { return RC.GetStr("RES_TOK_6480"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6481 { get { return RC.GetStr("RES_TOK_6481"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6482 { get { return RC.GetStr("RES_TOK_6482"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6483 { get { return RC.GetStr("RES_TOK_6483"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6484 { get { return RC.GetStr("RES_TOK_6484"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6485 { get { return RC.GetStr("RES_TOK_6485"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6486 { get { return RC.GetStr("RES_TOK_6486"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6487 { get { return RC.GetStr("RES_TOK_6487"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6488 { get { return RC.GetStr("RES_TOK_6488"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6489 { get { return RC.GetStr("RES_TOK_6489"); } }
    // ---------------------------------------------------------
    /// <summary>
    /// Upload nuevo
    /// </summary>
    [NotNull]
    public static string RES_TOK_649 { get { return RC.GetStr("RES_TOK_649"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6490 { get { return RC.GetStr("RES_TOK_6490"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6491 { get { return RC.GetStr("RES_TOK_6491"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6492 { get { return RC.GetStr("RES_TOK_6492"); } }
    // ---------------------------------------------------------
    [NotNull]
    public static string RES_TOK_6493 { get { return RC.GetStr("RES_TOK_6493"); } }
  }
}

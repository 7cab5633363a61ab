using Newtonsoft.Json;
using RulesEngine.Shared.Evaluation;
using RulesEngine.Interfaces;
using RulesEngine.Shared.AntiCorruption;
using Shared.Networking.Api;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Jalterel.Rules.EvaluationObjects;
using Jalterel.Rules.EvaluationObjects.Conversions;
using Jalterel.Rules.Inspection.Entities;
using Ixrerio.Busi;
using Ixrerio.Data.NetworkingModels.RulesEngine;

namespace RulesEngine.Remote.Evaluation
{
   internal class RulesEngineInspector : BaseRulesEngineInspector
   {
      private object _taskLock = new object();
      private Dictionary<string, Task<RuleViolationResults>> _currentTasks = new Dictionary<string, Task<RuleViolationResults>>();

      public RulesEngineInspector(IProjMasterInspectDataNew projMasterInspectDataNew) :
         base(new LegacyInspector(projMasterInspectDataNew, true), new ProjectToEvaluationObjectsConverter())
      {
      }

      /// <summary>
      /// Any failure, timeout or cancellation is turned into a null result instead of an exception.
      /// </summary>
      protected override async Task<RuleViolationResults> DoInspectionAsync(string profileCode, InspectionRunMode runMode, InspectableEstimate inspectableEstimate, CancellationToken? cancellationToken)
      {
         try
         {
            return await StartInspectionTaskIfNeeded(profileCode, runMode, inspectableEstimate, cancellationToken);
         }
         catch
         {
            return null;
         }
      }

      private Task<RuleViolationResults> StartInspectionTaskIfNeeded(string profileCode, InspectionRunMode runMode, InspectableEstimate inspectableEstimate, CancellationToken? cancellationToken)
      {
         // This collides with inspections on multiple clients, but should be close enough to clear crazy button-mashing
         var request = new InspectionRequest()
         {
            InspectableEstimate = inspectableEstimate,
            ProfileCode = profileCode,
            RunMode = runMode.ToString()
         };

         // The serialized request is the dedup key, so only requests with identical estimate,
         // profile and run mode share a task.
         var hasher = JsonConvert.SerializeObject(request);

         // We don't want a ton of inspections happening on the server at once,
         // so we only start a new inspection if one does not exist
         lock (_taskLock)
         {
            if (_currentTasks.TryGetValue(hasher, out Task<RuleViolationResults> task))
            {
               // Callers sharing a task also share the first caller's cancellation token and
               // outcome.
               return task;
            }
            else
            {
               // The task is stored before its continuation is attached, so a task that finishes
               // at once is still removed from the dictionary.
               var newTask = DoInspectionInternalAsync(request, cancellationToken);
               _currentTasks[hasher] = newTask;
               // Removal runs whether the task succeeds, fails or is cancelled, so a failed check
               // is never reused by later callers.
               newTask.ContinueWith((x) =>       // after the current task is done, we remove it
               {
                  lock (_taskLock)
                  {
                     _currentTasks.Remove(hasher);
                  }
               });
               return newTask;
            }
         }
      }

      private async Task<RuleViolationResults> DoInspectionInternalAsync(InspectionRequest request, CancellationToken? cancellationToken)
      {
         var api = NetworkApi.Resolve<IRulesEngineApi>();
         var inspectionIdStr = await api.Execute(async a => await a.QueueInspection(request));
         // The queue call returns the id as a JSON string, so its quotes are stripped before it is
         // used in later calls.
         var inspectionId = inspectionIdStr.Replace("\"", "");

         cancellationToken?.ThrowIfCancellationRequested();

         var started = DateTime.UtcNow;
         // Poll the server to see if it competed. Exit loop and continue on if yes
         while (true)
         {
            var seconds = (DateTime.UtcNow - started).TotalSeconds;
            // The 45 second limit is measured from the first poll, not from queueing, and is
            // checked before each status request.
            if (seconds >= 45)
            { // 45 seconds should be fine for this. Ideally we could do smaller timeouts, but it's okay.
               throw new Exception("The remote inspection took too long");
            }

            var status = await api.Execute(async a => await a.GetInspectionStatus(inspectionId));

            cancellationToken?.ThrowIfCancellationRequested();

            if (status.InspectionStatus == EvaluationStatus.Completed)
            {
               break;
            }
            else if (status.InspectionStatus == EvaluationStatus.Failed)
            {
               throw new Exception("The remote inspection failed");
            }

            // Polls about once a second; the delay itself ignores the cancellation token, which is
            // only checked after each server call.
            await Task.Delay(TimeSpan.FromSeconds(1));
         }

         // Then extract the inspection
         var inspectionResultsJson = await api.Execute(async a => await a.GetInspectionResults(inspectionId));

         cancellationToken?.ThrowIfCancellationRequested();

         // Then deserialize it and return it
         var inspectionResults = JsonConvert.DeserializeObject<RuleViolationResults>(inspectionResultsJson);
         return inspectionResults;
      }
   }
}

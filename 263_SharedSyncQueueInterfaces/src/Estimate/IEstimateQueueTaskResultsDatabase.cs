/*
 * Stores estimate task outcomes and reads them back per task or per project GUID. Callers create
 * the tables if they are missing and insert results. They trim the store either by age in days or,
 * once the file grows past a size in megabytes, by half; both trimming methods return an int
 * count.
 */
using System;
using System.Collections.Generic;

namespace Shared.SyncQueue.Interfaces.Estimate
{
  public interface IEstimateQueueTaskResultsDatabase : IDisposable
  {
    void CreateTablesIfNotExist();

    int DeleteHalfOfResultsIfDatabaseTooLarge(double maximumDatabaseFileSizeInMegaBytes);

    int DeleteExpiredResults(int daysUntilResultsExpire);

    List<IEstimateQueueTaskResultModel> GetTaskResults(IEstimateQueueTaskData task);

    List<IEstimateQueueTaskResultModel> GetTaskResults(string projectGuid);

    void Insert(IEstimateQueueTaskData taskData, EstimateQueueTaskResult result);
  }
}

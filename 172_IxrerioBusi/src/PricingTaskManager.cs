using System.Collections.Generic;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi
{
    public class PricingTaskManager
    {
        private static void ProcessRequest(PricingTaskRequest request)
        {
        }

        // call once an estimate has the items that need a task with all required info.
        public static void CreatePricingTask(EDPL.EDPL edpl, PricingTaskRequest request)
        {
            // locally mark all of the items as distributed
            foreach (var doc in request.TasksToCreate)
            {
                // Marking happens before the save so the saved estimate already records these
                // items as distributed.
                edpl.ED.MarkItemsAsDistributed(doc);
            }

            // The request is processed only after the save callback and the XSS upload wait. The
            // success flag is not checked, so processing follows either outcome.
            edpl.SaveEstimateAsync(success =>
            {
                // we dont want to move on until all related xss are uploaded
                edpl.ED.WaitForXSSUploads(() =>
                {
                    // process the tasks
                    ProcessRequest(request);
                });
            });
        }

        // call to complete an estimate. will create the pricing task and then complete
        public static void CompletePricingTask(EDPL.EDPL edpl)
        {
            // The status is set before saving so the completed state is part of what gets saved.
            edpl.ED.Info.Status = ProjectStatus.Completed;
            
            edpl.SaveEstimateAsync(success =>
            {
                // Completion runs only after the save and the XSS uploads, so it works from the
                // saved estimate.
                edpl.ED.WaitForXSSUploads(() => FinishCompletePricingTask(edpl.ED));
            });
        }

        // call when your estimate or job is complete. pass in the saved estimate.
        public static void ReCompletePricingTask(EstData estData)
        {
            FinishCompletePricingTask(estData);
        }

        private static void FinishCompletePricingTask(EstData estData)
        {
            // create a task to complete it.
            PricingTaskRequest request =
                PricingTaskRequest.CreateCompletionTask(estData.Info.ProfileCode, estData.Info.ProjCode, 
                    estData.Info.OrigProjectGUID, estData.Xm8State.CompanyType);

            // process the tasks
            ProcessRequest(request);
        }

        // returns false if nothing to do
        public static bool ReclaimItems(EDPL.EDPL edpl, List<int> itemsToReclaim)
        {
            PricingTaskRequest reclaimRequest;

            // The reclaim request is only used when ReclaimItems reports work to do.
            if (edpl.ED.ReclaimItems(itemsToReclaim, out reclaimRequest))
            {
                edpl.SaveEstimateAsync(sucess => ProcessRequest(reclaimRequest));
                return true;
            }

            return false;
        }

        public static void GroupingDeleted(EstData estData, GroupMarks groupMarks)
        {
            // create the tasks to process any distributed items that were deleted
            var request = estData.RequestDistributedItemsInGroups(groupMarks);

            // process the tasks
            ProcessRequest(request);
        }
    }
}

/*
 * Saves an estimate through the estimate operations object after stamping the document's
 * last-modified field with a new XWDateTime, and returns the save's result.
 */
using Core.Sys;
using Jalterel.Core.Project;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;

namespace Shared.Project
{
    public class Xm8EstimateOperationsEstimateSaver : Project.IEstimateSaver
    {
        private readonly global::Xm8Operations.IXm8EstimateOperations _xm8Operations;
        private readonly EstData _estimateData;

        public Xm8EstimateOperationsEstimateSaver(global::Xm8Operations.IXm8EstimateOperations xm8Operations, EstData estData)
        {
            _xm8Operations = xm8Operations;
            _estimateData = estData;
        }

        public bool SaveEstimate()
        {
            // The stamp is written before saving so that the saved document carries it.
            _estimateData.EstimateDoc.Info.DateTimeLastModified = new XWDateTime(true, SaveFormat.sfNameValue);
            return _xm8Operations.SaveEstimate(_estimateData);
        }
    }
}

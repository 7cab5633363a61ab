/*
 * Saves estimate data through the Xm8 operations after stamping the estimate document's
 * last-modified time.
 */
using Ixrerio.Busi.EstimateData;
using Xm8Operations;
using Core.Sys;

namespace Shared.Project
{
    public class Xm8EstimateOperationsEstimateSaver : IEstimateSaver
    {
        private readonly IXm8EstimateOperations _xm8Operations;
        private readonly EstData _estimateData;

        public Xm8EstimateOperationsEstimateSaver(IXm8EstimateOperations xm8Operations, EstData estData)
        {
            this._xm8Operations = xm8Operations;
            this._estimateData = estData;
        }

        public bool SaveEstimate()
        {
            // Stamped with a UTC-format time before saving, so the saved estimate carries it.
            _estimateData.EstimateDoc.Info.DateTimeLastModified = new XWDateTime(true, SaveFormat.Utc);
            // Returns the success flag reported by the operations.
            return _xm8Operations.SaveEstimate(_estimateData);
        }
    }
}

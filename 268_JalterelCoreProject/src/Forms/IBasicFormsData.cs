using System.Collections.Generic;

namespace Jalterel.Core.Project.Forms
{
    /// <summary>
    /// The estimate's stored custom forms without building them (Ixrerio.Data.Forms' BasicFormsData implements it):
    /// the usable ones with their settings and the titles of the others, keyed by their id in the estimate.
    /// </summary>
    public interface IBasicFormsData
    {
        Dictionary<string, IFormOnEstimateBasicRecord> GetCompatibleFormBasicsByIdInEst();

        Dictionary<string, string> GetIncompatibleFormTitlesByIdInEst();
    }
}

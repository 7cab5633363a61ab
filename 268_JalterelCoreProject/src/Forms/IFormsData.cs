using System.Collections.Generic;

namespace Jalterel.Core.Project.Forms
{
    /// <summary>
    /// The estimate's stored custom forms with the forms built from them (Ixrerio.Data.Forms' FormsData implements
    /// it; written from its callers, who read the compatible forms keyed by their id in the estimate).
    /// </summary>
    public interface IFormsData
    {
        Dictionary<string, IFormOnEstimateRecord> CompatibleFormRecords { get; }
    }
}

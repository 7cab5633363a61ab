/*
 * Exposes the IFormDoc that the estimate holds for one form record.
 */
using VALDANOR.Forms.Busi;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Forms
{
    public interface IFormOnEstimateBasicRecord
    {
        IFormDoc Doc { get; }
    }
}

/*
 * Adds a Form object to the basic record's IFormDoc.
 */
using VALDANOR.Forms.Busi;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Forms
{
    public interface IFormOnEstimateRecord : IFormOnEstimateBasicRecord
    {
        Form Form { get; }
    }
}

/*
 * Finds one coverage by ID in the estimate and keeps its factor, defaulting to 100 when the
 * estimate, any link in the chain, or the coverage itself is missing. ProjectSettings reads the
 * profile code, or an empty string.
 */
using System.Linq;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.AnswerBase
{
    public class AnswerBaseCache
    {
        private EstDataBase EstData { get; }

        public AnswerBaseCache(int cachedCoverageId, EstDataBase estData)
        {
            var cov = estData?.Estimate?.Adm?.CoverageLossInfo?.Coverages?.Items?.FirstOrDefault(c => c.ID == cachedCoverageId);
            this.CoverageFactorPercent = cov?.Factor ?? 100;
            EstData = estData;
        }

        public int CoverageFactorPercent { get; }
        public string ProjectSettings => EstData?.Estimate?.Info?.ProfileCode ?? "";
    }
}

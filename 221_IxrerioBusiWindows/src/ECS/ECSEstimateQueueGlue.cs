/*
 * Wraps two caller-supplied delegates so other code can add a project GUID to an exclude list, or
 * take it off, without knowing how that list is kept.
 */
using System;

namespace Ixrerio.Busi.Windows.ECS
{
    public class ECSEstimateQueueGlue
    {
        readonly Action<string> _excludeFunction;
        readonly Action<string> _stopExcludingFunction;
        public void AddProjectToExcludeList(string projectGUID)
        {
            // A null delegate makes this call do nothing rather than throw.
            _excludeFunction?.Invoke(projectGUID);
        }

        public void RemoveProjectFromExcludeList(string projectGUID)
        {
            _stopExcludingFunction?.Invoke(projectGUID);
        }

        public ECSEstimateQueueGlue(
            Action<string> excludeFunction,
            Action<string> stopExcludingFunction)
        {
            _excludeFunction = excludeFunction;
            _stopExcludingFunction = stopExcludingFunction;
        }
    }
}

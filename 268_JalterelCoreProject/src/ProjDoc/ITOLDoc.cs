/*
 * Exposes a single cause-of-loss sub-document through a get-only property.
 */
using Jalterel.Core.ResourceStrings;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface ITOLDoc
    {
        ICauseOfLossDoc CauseOfLossDoc { get; }
    }
}

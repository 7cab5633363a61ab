/*
 * A type of loss with a group enum, a code and a description, plus a get-only cause-of-loss child.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface ITOLDoc
    {
        TypeOfLossGroupEnum Group { get; set; }
        string Code { get; set; }
        string Desc { get; set; }
        ICauseOfLossDoc CauseOfLossDoc { get; }
    }
}

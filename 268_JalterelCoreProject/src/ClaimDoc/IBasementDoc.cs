/*
 * Exposes a basement's enclosure and type as read-only values.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IBasementDoc
    {
        BasementEnclosureEnum Enclosure { get; }
        BasementTypeEnum Type { get; }
    }
}

/*
 * Describes a basement: enums for its type and enclosure, plus elevated and floodproofed flags.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IBasementDoc
    {
        bool Elevated { get; set; }
        BasementEnclosureEnum Enclosure { get; set; }
        bool Floodproofed { get; set; }
        BasementTypeEnum Type { get; set; }
    }
}

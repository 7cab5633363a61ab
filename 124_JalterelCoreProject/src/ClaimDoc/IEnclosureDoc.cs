/*
 * A named enclosure, holding only its name as text.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IEnclosureDoc
    {
        string Name { get; set; }
    }
}

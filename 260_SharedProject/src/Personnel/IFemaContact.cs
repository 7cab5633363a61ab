/*
 * A contact with a settable name and loan number.
 */
namespace Shared.Project.Personnel
{
    public interface IFemaContact
    {
        string Name { get; set; }
        string LoanNumber { get; set; }
    }
}

namespace Shared.Project.Personnel
{
    /// <summary>
    /// Disaster-loan contact shown in the report unless hidden.
    /// </summary>
    public interface IFemaContact
    {
        /// <summary>
        /// A string that represents the contact's name.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// A string that represents the contact's FEMA loan number.
        /// </summary>
        string LoanNumber { get; set; }
    }
}

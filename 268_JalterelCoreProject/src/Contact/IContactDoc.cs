namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// Person contact built on the base contact. The two availability flags are int, not bool, so
    /// callers should compare the value and not assume only 0 and 1. Company, Relationships, Dates
    /// and Sources are read-only references.
    /// </summary>
    public interface IContactDoc : IContactBaseDoc
    {
        /// <summary>
        /// Retrieve the string representation of how to address the user. 
        /// </summary>
        string Dear { get; set; }
        /// <summary>
        /// Retrieve the string representation of the position that the user holds.
        /// </summary>
        string Position { get; set; }
        /// <summary>
        /// Retrieve the string representation of the user's GoldMine identification number.
        /// </summary>
        string GoldmineID { get; set; }
        /// <summary>
        /// Retrieve the string representation of the user's QuickBook identification number. 
        /// </summary> 
        string QuickbooksID { get; set; }
        /// <summary>
        /// Retrieve the string representation of the user's IDIA identification number. 
        /// </summary>
        string ActID { get; set; }
        /// <summary>
        /// Retrieve the string representation of the user's carrier identification number. 
        /// </summary>
        string CarrierID { get; set; }
        /// <summary>
        /// Retrieve the string representation of the type of contact the user is. 
        /// </summary>
        string CarrierContactType { get; set; }
        /// <summary>
        /// Retrieve the value of whether the user can add a property in sight on the Lordevex site. 
        /// </summary>
        int IsPropertyInSightAvailable { get; set; }
        /// <summary>
        /// Retrieve the value of whether the user can add a roof in sight on the Lordevex site. 
        /// </summary>
        int IsRoofInSightAvailable { get; set; }
        /// <summary>
        /// Retrieve a reference to the aggregate of companies that the user works at.
        /// </summary>
        ICompanyDoc Company { get; }
        /// <summary>
        /// Retrieve a reference to the user's relationship that they have (in the sense of an indepenedent human; not an organization). 
        /// </summary>
        IContactRelationshipsDoc Relationships { get; }
        /// <summary>
        /// Retrieve a reference to the additional dates in the contact's information (E.g ContactEvents such as Birthday, Anniversary, Follow Up, etc.).
        /// </summary>
        IContactDatesDoc Dates { get; }
        /// <summary>
        /// Retrieve a reference to a collection of information regarding how the stated user was let known about Jalterel and its services.
        /// </summary>
        IContactSourcesDoc Sources { get; }
    }

}

/*
 * Extends the base contact with salutation, position, external system IDs, a get-only company and
 * relationship, date and source collections.
 */
namespace Jalterel.Core.Project.Contact {
  public interface IContactDoc : IContactBaseDoc {
    string Dear { get; set; }

    string Position { get; set; }

    string GoldmineID { get; set; }

    string QuickbooksID { get; set; }
    
    string ActID { get; set; }
    
    string CarrierID { get; set; }
    
    string CarrierContactType { get; set; }

    ICompanyDoc Company { get; }
    
    IContactRelationshipsDoc Relationships { get; }
    
    IContactDatesDoc Dates { get; }

    IContactSourcesDoc Sources { get; }
    
    /// <summary>
    /// These two availability values are ints, not bools, so they can hold more than two states.
    /// </summary>
    int IsPropertyInSightAvailable { get; set; }
    
    int IsRoofInSightAvailable { get; set; }
  }
}

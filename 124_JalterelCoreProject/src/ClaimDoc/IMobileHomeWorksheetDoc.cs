/*
 * Holds the fields of a mobile-home worksheet: unit description, two dealer appraisals, book
 * values, salvage and additional-option figures, all as separate read-write properties with no
 * computed members.
 */
using System;

namespace Jalterel.Core.Project.ClaimDoc {
  public interface IMobileHomeWorksheetDoc {
    double AdditionalOptionsRC { get; set; }

    double AdditionalOptionsRCDepreciation { get; set; }

    string AdditionsOption { get; set; }

    double Amount { get; set; }

    double AmountsB { get; set; }

    double AmountsC { get; set; }

    /// <summary>
    /// The Appr1 and Appr2 groups match each other field for field; AvgDealerAppr is declared as
    /// its own settable property, not derived in the interface.
    /// </summary>
    string Appr1Dealer { get; set; }

    string Appr1MakeOfRepl { get; set; }

    bool Appr1ReplAvail { get; set; }

    double Appr1Value { get; set; }

    string Appr2Dealer { get; set; }

    string Appr2MakeOfRepl { get; set; }

    bool Appr2ReplAvail { get; set; }

    double Appr2Value { get; set; }

    double AvgDealerAppr { get; set; }

    string BookUsed { get; set; }

    double BookVal { get; set; }

    double Cost { get; set; }

    bool CoversFlood { get; set; }

    bool DealerViewUnit { get; set; }

    string Examiner { get; set; }

    bool FurnitureIncl { get; set; }

    bool LandIncluded { get; set; }

    string Manufacturer { get; set; }

    string Model { get; set; }

    bool New { get; set; }

    /// <summary>
    /// NumAxles and NumBedrooms are plain ints with no declared lower bound, so negative values are
    /// not excluded here.
    /// </summary>
    int NumAxles { get; set; }

    int NumBedrooms { get; set; }

    string OtherInsCo { get; set; }

    string PolicyNum { get; set; }

    /// <summary>
    /// PurchaseDate is a non-nullable DateTime, so an unknown date cannot be stored as null.
    /// </summary>
    DateTime PurchaseDate { get; set; }

    double RCActionsOptions { get; set; }

    string Remarks1 { get; set; }

    string Remarks2 { get; set; }

    bool Repairable { get; set; }

    double SalvageVal { get; set; }

    string Salvor { get; set; }

    string SerialNum { get; set; }

    string Size { get; set; }

    double StructureDepreciation { get; set; }

    string TypeFoundation { get; set; }

    string TypeOfPolicy { get; set; }

    string TypeTieDown { get; set; }

    bool Used { get; set; }

    double UsedBookValue { get; set; }

    double ValueNew { get; set; }

    bool WheelsOnUnit { get; set; }

    /// <summary>
    /// Year is typed as string, so the interface enforces no numeric range on it.
    /// </summary>
    string Year { get; set; }

    string Color { get; set; }
  }
}

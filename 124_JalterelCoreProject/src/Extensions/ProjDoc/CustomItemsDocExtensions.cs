/*
 * Copies a custom-items document field by field into another one and rebuilds its item list. It
 * also derives two read-only views from it: the distinct companies named by its items, and a
 * formatted city, state and zip line. The copy writes the scalar fields first, then replaces the
 * destination's items with fresh ones that the destination creates itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings;

namespace Jalterel.Core.Project.Extensions.ProjDoc {
  public static class CustomItemsDocExtensions {
    public static void CopyTo(this ICustomItemsDoc source, ICustomItemsDoc dest) {
      dest.CatCode = source.CatCode;
      dest.Express = source.Express;
      dest.TodaysDate = source.TodaysDate;
      dest.InvoiceToInsurance = source.InvoiceToInsurance;
      dest.InvoiceToThirdParty = source.InvoiceToThirdParty;
      dest.DateOfLoss = source.DateOfLoss;
      dest.InsuredName = source.InsuredName;
      dest.ClaimNumber = source.ClaimNumber;
      dest.InsuranceCompany = source.InsuranceCompany;
      dest.LocationType = source.LocationType;
      dest.ClaimType = source.ClaimType;
      dest.CompletedBy = source.CompletedBy;
      dest.OtherCompletedBy = source.OtherCompletedBy;
      dest.City = source.City;
      dest.State = source.State;
      dest.Zip = source.Zip;
      dest.Adjuster = source.Adjuster;
      dest.AdjusterPhone = source.AdjusterPhone;
      dest.AdjusterFax = source.AdjusterFax;
      dest.AdjusterEmail = source.AdjusterEmail;
      dest.ThirdParty = source.ThirdParty;
      dest.ThirdPartyCompany = source.ThirdPartyCompany;
      dest.ThirdPartyPhone = source.ThirdPartyPhone;
      dest.ThirdPartyFax = source.ThirdPartyFax;
      dest.ThirdPartyEmail = source.ThirdPartyEmail;
      dest.ClaimOffice = source.ClaimOffice;
      dest.ServerOwned = source.ServerOwned;
      // Clearing first makes the copy a replacement, so copying twice into the same dest does not
      // duplicate items; an empty source leaves dest with no items.
      dest.Items.Clear();
      foreach (ICustomItemDoc sourceItem in source.Items) {
        // Each item is made by dest.CreateItem and filled by the item-level CopyTo, so no source
        // item object is ever added to dest.
        var customItemDoc = dest.CreateItem();
        sourceItem.CopyTo(customItemDoc);
        dest.Items.Add(customItemDoc);
      }
    }

    public static List<string> GetCompanies(this ICustomItemsDoc doc) {
      var companies = new List<string>();
      foreach (var item in doc.Items) {
        // List.Contains keeps first-seen order and drops repeats, e.g. companies A, B, A give [A,
        // B]; no items give an empty list.
        if (!companies.Contains(item.Company))
          companies.Add(item.Company);
      }
      return companies;
    }

    public static string GetCityStateZip(this ICustomItemsDoc doc) {
      return AddressDocExtensions.FormatCityStatePostal(doc.City, doc.State, doc.Zip, "", AddressFormats.NorthAmerica, CountryType.Unknown);
    }
  }
}

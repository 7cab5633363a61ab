using System;
using System.Collections.Generic;
using System.Windows;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Rpt.Data;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.MP.ProjPLShared.Model;
using Core.MP.XactNet;
using Core.Data;
using Core.Interface.ITables;

namespace Ixrerio.MP.EWD.Model {
 public class InspectionWriterModel : IModel {
  internal ReflectComponentChangesInPriceListAsyncDelegate ReflectChangesInPL { get; private set; }
  internal List<Violation> AllViolations { get; set; }

  // Populated at time model is initialized
  [NotNull]
  internal EDPL EdPl { get; private set; } // contains current Xm8State property, ED property.

  internal List<Violation> InvalidViolations { get; set; }

  public bool DataWasChanged { get; internal set; }
  /// <summary>
  /// Indicates if prev and next buttons are enabled
  /// </summary>
  public bool PrevNextBtnEnabled { get; set; }

  /// <summary>
  /// The mode: workfile; shareable; ixrerio user; ins co user
  /// </summary>
  public InspSettingsEnum LaunchMode { get; private set; }

  /// <summary>
  /// The Main Inspcetion object
  /// </summary>
  [NotNull]
  public ProjMasterInspectDataNew InsDataNew { get; private set; }

  /// <summary>
  /// The list of Inspection Nav iems
  /// </summary>
  public InspectionNavList InspNavList { get; set; }

  /// <summary>
  /// Indicates if estimate has purchased xact Contents
  /// </summary>
  internal bool HasPurchaseXactContents { get; private set; }

  /// <summary>
  /// To send a message that the dialog is closing
  /// </summary>
  internal bool SendClosingMessage { get; set; }

  /// <summary>
  /// The nav item selected before the current one
  /// </summary>
  internal InspectionNavItem LastSelectedItem;

  InspectionNavItem _selectedNavItem;
  /// <summary>
  /// The selected nav item in the Tree View
  /// </summary>
  public InspectionNavItem SelectedNavItem {

   get { return _selectedNavItem; }
   set {
    // Keeps the previous selection before replacing it. Assigning the same item twice makes
    // LastSelectedItem equal the current item.
    LastSelectedItem = _selectedNavItem;
    _selectedNavItem = value;
   }
  }

  /// <summary>
  /// The button list for the inspection for next / previous
  /// </summary>
  public ButtonListModel NavButtonList { get; set; }

  /// <summary>
  /// The button list for the inspection for finish
  /// </summary>
  public ButtonListModel FinishButtonList { get; set; }

  /// <summary>
  /// The Default bypass note it will not repeat the same Bypass note for all the violations
  /// </summary>
  internal string DefaultBypassNote { get; set; }

  /// <summary>
  /// Back Button
  /// </summary>
  public ButtonController BackButton { get; set; }

  /// <summary>
  /// Next Button
  /// </summary>
  public ButtonController NextButton { get; set; }

  /// <summary>
  /// Finish Button
  /// </summary>
  public ButtonController FinishButton { get; set; }


  /// <summary>
  /// Constructor for Inspection Writer Model
  /// </summary>
  /// <param name="hasPurchasedXactContents"></param>
  /// <param name="launchMode"></param>
  public InspectionWriterModel(bool hasPurchasedXactContents, InspSettingsEnum launchMode) {
   HasPurchaseXactContents = hasPurchasedXactContents;
   InspNavList = new InspectionNavList(launchMode);
   AllViolations = new List<Violation>();
   NavButtonList = new ButtonListModel();
   FinishButtonList = new ButtonListModel();
   DataWasChanged = false;
  }


  /// <summary>
  /// Must run before any status call, since those use InsDataNew, EdPl and InvalidViolations.
  /// </summary>
  public void Initialize([NotNull]EDPL edpl, [NotNull]ReflectComponentChangesInPriceListAsyncDelegate reflectChangesInPriceListAsync,
                  InspSettingsEnum launchMode, [NotNull]ProjMasterInspectDataNew inspector, [NotNull]List<Violation> violationList) {

   EdPl = edpl;
   ReflectChangesInPL = reflectChangesInPriceListAsync;
   LaunchMode = launchMode;

   var xm8State = EdPl.ED.Xm8State;
   InspNavList.ProfileName = Language.GetTranslatedProfileName(xm8State.CoreTables.ProfileMethods.GetProfileName(xm8State.ProfileCode));
   InsDataNew = inspector;
   InvalidViolations = violationList;

   // The default bypass note is the first non-empty explanation found. If none exists, the earlier
   // value is kept.
   foreach (Violation viol in InvalidViolations) {
    if (!string.IsNullOrEmpty(viol.IgnoredExplanationForViolation)) {
     DefaultBypassNote = viol.IgnoredExplanationForViolation;
     break;
    }
   }


   // Stepping is enabled only when at least one violation exists.
   PrevNextBtnEnabled = InvalidViolations.Count > 0;
  }


  /// <summary>
  /// After this, status calls throw on the null InsDataNew.
  /// </summary>
  public void CleanUpModel() {
   InsDataNew = null;
  }

  public void GetInspectionStatusLevelAsync(bool recheckViolations, Action<ProjMasterInspectDataNew.InspStatus> oncomplete) {
   // On recheck, the list is replaced by a fresh inspection and unwanted violations are removed
   // before counting, and the callback runs when the inspection completes. Otherwise the cached
   // list is used and the callback runs at once.
   if (recheckViolations) {

    InsDataNew.InspectAsync(EdPl, LaunchMode, true, 
      (List<Violation> list) => {
        InvalidViolations = list;

        InsDataNew.RemoveOrphanedAndOtherUnwantedViolations(InvalidViolations);

        if (InvalidViolations.Count == 0) {
         oncomplete(ProjMasterInspectDataNew.InspStatus.NoViolations);
         return;
        }
        oncomplete(InsDataNew.InspectionStatus(InvalidViolations, LaunchMode, recheckViolations));
        return;
      });
    return;
   }

   if (InvalidViolations.Count == 0) {
    oncomplete(ProjMasterInspectDataNew.InspStatus.NoViolations);
    return;
   }
   oncomplete(InsDataNew.InspectionStatus(InvalidViolations, LaunchMode, recheckViolations));
  }

  /// <summary>
  /// The result goes to oncomplete as returned, without the orphan removal done above.
  /// </summary>
  public void GetRequiredFieldTypeViolationStatusAsync(List<string> rules, Action<List<Violation>> oncomplete) {
    InsDataNew.InspectAsync(EdPl,rules,LaunchMode,false,oncomplete);
  }
  
 }
}

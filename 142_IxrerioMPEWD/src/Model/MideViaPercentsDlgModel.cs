/*
 * Builds the cash settlement control model for an estimate and decides whether the dialog's OK
 * button shows.
 */
using System;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Contact;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.EWD.Model {

 public class MideViaPercentsDlgModel : IModel {
  public Action<string> PropertyChanged;

  public MideViaPercentsDlgModel(EstData estData, bool readOnly, IXm8State state, bool autoUpdateOriginal) {
   ReadOnly = readOnly;
   OkButtonVisible = !ReadOnly;
   string propertyState = null;
   AddressDoc propertyAddress;
   // Only a client address stored under "Property" supplies a state; without one, null is passed
   // on.
   if (estData.Client.Addresses.Get("Property", out propertyAddress)) {
    propertyState = propertyAddress.State;
   }
   CashSettlementCntrlModel = new CashSettlementControlModel(state, estData.Prm.CashSettlementRates, readOnly, propertyState, autoUpdateOriginal);
   CashSettlementCntrlModel.PasswordVisibilityChanged += new CashSettlementControlModel.PasswordVisibilityChangedHandler(PassVisibilityChanged);
  }

  /// <summary>
  /// While the control reports a visible password, OK is hidden; once the password is hidden again,
  /// OK returns unless the dialog is read-only.
  /// </summary>
  private void PassVisibilityChanged(bool passwordvisible) {
   if (passwordvisible) {
    OkButtonVisible = false;
   }
   else {
    OkButtonVisible = !ReadOnly;
   }
  }

  public bool ReadOnly { get; set; }
  private bool _okButtonVisible;
  public bool OkButtonVisible {
   get { return _okButtonVisible; }
   set {
    _okButtonVisible = value;
    OnChange("OkButtonVisible");
   }
  }

  public bool DialogAccepted { get; internal set; }

  public CashSettlementControlModel CashSettlementCntrlModel { get; set; }

  public void OnChange(string name) {
   Action<string> handler = PropertyChanged;
   if (handler != null) {
    handler(name);
   }
  }
 }
}

/*
 * Saves an array of addresses into a field state only when it differs from the stored array,
 * returning whether it replaced it.
 */
using Shared;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders.Savers {
  public class AddressSaver : IFieldStateSaver<AddressJSON[]> {
    /// <summary>
    /// Arrays of different lengths count as changed without looking at items; otherwise items are
    /// compared pairwise by position, stopping at the first mismatch. Stored [A, B] and new [B, A]
    /// therefore count as changed.
    /// </summary>
    public bool UpdateVal (IFieldState<AddressJSON[]> fieldState, AddressJSON[] val) {
      var areDifferent = false;
      if (fieldState.Val.Length != val.Length) {
        areDifferent = true;
      } else {
        for (int i = 0; i < val.Length; i++) {
          if (!AddressesAreEqual (fieldState.Val[i], val[i])) {
            areDifferent = true;
            break;
          }
        }
      }

      if (areDifferent) {
        fieldState.Val = val;
      }

      return areDifferent;
    }

    public bool UpdateVal (IFieldState fieldState, object val) {
      return UpdateVal ((IFieldState<AddressJSON[]>) fieldState, (AddressJSON[]) val);
    }

    /// <summary>
    /// Compares the eleven listed properties with ==; properties not listed here do not affect the
    /// result.
    /// </summary>
    public static bool AddressesAreEqual (AddressJSON addressOld, AddressJSON addressNew) {
      return addressOld.AddressType == addressNew.AddressType && addressOld.City == addressNew.City &&
        addressOld.CountryType == addressNew.CountryType && addressOld.IsPrimary == addressNew.IsPrimary &&
        addressOld.Latitude == addressNew.Latitude && addressOld.Longitude == addressNew.Longitude &&
        addressOld.Postal == addressNew.Postal && addressOld.StateCounty == addressNew.StateCounty &&
        addressOld.Street == addressNew.Street && addressOld.Street2 == addressNew.Street2 && addressOld.Street3 == addressNew.Street3;
    }
  }
}

/*
 * Registration markers that RegistrationProtocol keeps on its manager between runs; Reset clears
 * the address, both flags and the manual type to Unknown.
 */
namespace Core.Busi.VelmeRo {
public class PersistentRegistrationInfo {
    internal string RegistrationEmailAddress;
    internal bool RegistrationNew;
    internal ManualRegistrationTypeEnum ManualRegistrationType;
    internal bool RegistrationErred;

    internal void Reset() {
      RegistrationEmailAddress = null;
      RegistrationNew = false;
      ManualRegistrationType = ManualRegistrationTypeEnum.Unknown;
      RegistrationErred = false;
    }
}
}

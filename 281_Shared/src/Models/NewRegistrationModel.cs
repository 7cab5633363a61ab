/*
 * Holds the fields of a registration form. InitFromDoc loads trimmed values from a registration
 * document wrapper. TrySaveData checks the fields and writes trimmed values back to the wrapper
 * only when every check passes.
 */
using Core.Sys;

using Shared.Data;
using Shared.Res;

namespace Shared.Models
{
    public class NewRegistrationModel
    {
        public string CompanyName { get; set; }
        public AddressModel AddressData { get; set; }
        public PhoneModel PhoneData { get; set; }
        public PhoneModel FaxData { get; set; }
        public string Email { get; set; }
        public string ConfirmEmail { get; set; }
        public string Contact { get; set; }
        public string XactNetAddress { get; set; }
        public string UserName { get; set; }

        /// <summary>
        /// Each string read from the document is trimmed, so a null company name, contact, address,
        /// user name or email throws here.
        /// </summary>
        public void InitFromDoc(RegistrationInfoDocWrapper infoDoc)
        {
            CompanyName = infoDoc.CompanyName.Trim();
            AddressData = infoDoc.AddressData;
            PhoneData = infoDoc.PhoneData;
            FaxData = infoDoc.FaxData;
            Contact = infoDoc.Contact.Trim();
            XactNetAddress = infoDoc.XactNetAddress.Trim();
            UserName = infoDoc.UserName.Trim();
            Email = infoDoc.Email.Trim();
        }

        /// <summary>
        /// When validation fails, infoDoc is left unchanged and error holds the message of the
        /// first rule that failed.
        /// </summary>
        public bool TrySaveData(RegistrationInfoDocWrapper infoDoc, out string error)
        {
            if (IsViewValid(out error))
            {
                SaveDataToInfoDoc(infoDoc);
                return true;
            }
            else
            {
                return false;
            }
        }

        private void SaveDataToInfoDoc(RegistrationInfoDocWrapper infoDoc)
        {
            infoDoc.CompanyName = CompanyName.Trim();
            infoDoc.AddressData = AddressData;
            infoDoc.PhoneData = PhoneData;
            infoDoc.FaxData = FaxData;
            infoDoc.Contact = Contact.Trim();
            infoDoc.XactNetAddress = XactNetAddress.Trim();
            infoDoc.UserName = UserName.Trim();
            infoDoc.Email = Email.Trim();
        }

        /// <summary>
        /// The checks run in a fixed order and stop at the first failure. They test the untrimmed
        /// values, so a company name made only of spaces passes here and is then saved as an empty
        /// string.
        /// </summary>
        private bool IsViewValid(out string error)
        {
            if (string.IsNullOrEmpty(CompanyName))
            {
                error = RS.THE_COMPANY_NAME_FIELD_CANNOT_BE_BLANK;
                return false;
            }

            if (string.IsNullOrEmpty(Email))
            {
                error = RS.THE_EMAIL_FIELD_CANNOT_BE_BLANK;
                return false;
            }

            // The two email entries must match exactly as typed, and a null ConfirmEmail counts as
            // a mismatch.
            if (Email.CompareTo(ConfirmEmail) != 0)
            {
                error = RS.EMAIL_FIELDS_DONOT_MATCH;
                return false;
            }

            var xnetAddress = XactNetAddress;
            if (string.IsNullOrEmpty(xnetAddress))
            {
                error = RS.THE_XACTNET_ADDRESS_FIELD_CANNOT_BE_BLANK;
                return false;
            }

            if (string.IsNullOrEmpty(UserName))
            {
                error = RS.THE_USER_NAME_FIELD_CANNOT_BE_BLANK;
                return false;
            }

            if (!AddressData.IsValid(out error))
            {
                return false;
            }

            // The address is upper-cased before validation, so the reserved-name check ignores
            // case; for example, "xactnet.home" is rejected.
            if (!ValidateXNAddress(xnetAddress.ToUpperInvariant(), out error))
            {
                return false;
            }

            return true;
        }

        private bool ValidateXNAddress(string xNetAddress, out string error)
        {
            if (string.IsNullOrEmpty(xNetAddress))
            {
                error = RS.THE_XACTNET_ADDRESS_FIELD_CANNOT_BE_BLANK;
                return false;
            }

            // Rejects any '@', '|', apostrophe, ';' or space anywhere in the address.
            if (xNetAddress.IndexOfAny(new[] { '@', '|', '\'', ';', ' ' }) != -1)
            {
                error = RS.CHARACTERS_NOT_ALLOWED_IN_XACTNET_ADDRESSES;
                return false;
            }

            if (SysString.FindFirstAlpha(xNetAddress) == -1)
            {
                error = RS.XACTNET_ADDRESSES_MUST_CONTAIN_AT_LEAST_ONE_ALPHABETIC_CHARACTER;
                return false;
            }

            if (xNetAddress == "XACTNET.HOME" || xNetAddress == "FENDANEX.HOME")
            {
                error = RS.THE_XACTNET_ADDRESSES_XACTNETDOTHOME_AND_FENDANEXDOTHOME_ARE_RESERVED;
                return false;
            }

            // Addresses of up to 31 characters pass; a 32-character address fails with the length
            // message.
            if (xNetAddress.Length > 31)
            {
                error = RS.XACTNET_ADDRESS_CANNOT_BE_LONGER_THAN_X_CHARACTERS(31);
                return false;
            }

            error = null;
            return true;
        }
    }
}

/*
 * Phone field split into PhoneNumber and Extension, where each setter reports the exported value
 * through OnFieldChanged. The string form that SetValue reads and the exported VendorFieldDoc
 * writes joins the two parts with '#'. With IsFromEst set, the number is instead formatted through
 * PhoneDoc using the RS.CONTACT_EXT_ label. The indexer flags only a required, empty PhoneNumber.
 */
using System;
using System.Linq.Expressions;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.ResourceStrings.Data;
using Ixrerio.Data;
using Ixrerio.Data.Contact;

namespace Ixrerio.MP.Proj.Presenter.VendorExport
{
    public class PhoneFieldDesc : DynamicFieldDesc
    {
        private string _phoneNumber;
        public string PhoneNumber
        {
            // Null reads as "", so the export and the emptiness check never see null.
            get { return _phoneNumber ?? (_phoneNumber = ""); }
            set
            {
                _phoneNumber = value;
                OnFieldChanged(GetValue());
                OnChange(() => PhoneNumber);
            }
        }

        private string _extension;
        public string Extension
        {
            get { return _extension ?? (_extension = ""); }
            set
            {
                _extension = value;
                OnFieldChanged(GetValue());
                OnChange(() => Extension);
            }
        }

        public override string this[string propertyName]
        {
            get
            {
                if (IsRequired && propertyName == "PhoneNumber" && String.IsNullOrEmpty(PhoneNumber))
                {
                    return InvalidEmptySpace;
                }

                return "";
            }
        }

        public override void SetValue(string value, bool notifyFieldChanged = true, bool overrideIfNull = true)
        {
            if (value == null && !overrideIfNull) return;
            NotifyFieldChanged = notifyFieldChanged;    // I won't call OnFieldChange, as that method updated the default value it is set to true by default. I don't wan't that to happen, and NBF.
            // Example: "555-1234#12" splits into PhoneNumber "5551234", with its dashes removed,
            // and Extension "12".
            var phone = !String.IsNullOrEmpty(value) ? value.Split(new[] { '#' }) : new string[0];
            if (phone != null)
            {
                if(phone.Length > 0)
                    PhoneNumber = phone[0].Replace("-", "");
                if(phone.Length > 1)
                    Extension = phone[1];
            }
            NotifyFieldChanged = true;
        }

        /// <summary>
        /// NotifyFieldChanged is not muted here, so each of the two assignments fires FieldChanged
        /// separately; a null PhoneDoc changes nothing.
        /// </summary>
        public void SetValue(PhoneDoc phoneDoc)
        {
            if (phoneDoc == null) return;
            PhoneNumber = phoneDoc.Phone;
            Extension = phoneDoc.Extension;
        }

        public override object GetValue()
        {
            Type returnType;
            return GetValue(out returnType);
        }

        public override object GetValue(out Type returnType)
        {
            var phoneDoc = new PhoneDoc { Extension = Extension };
            phoneDoc.SetPhoneUnformatted(PhoneNumber);
            if (IsFromEst)
            {
                returnType = typeof(string);
                return phoneDoc.GetFullPhoneNumber(RS.CONTACT_EXT_, true);
            }
            returnType = typeof(VendorFieldDoc);
            // Example: PhoneNumber "5551234" with Extension "12" gives "5551234#12", the same
            // shape SetValue splits. An empty extension leaves no '#'.
            return new VendorFieldDoc
            {
                FieldName = Path,
                Type = "PhoneNumber",
                Value = PhoneNumber + (!String.IsNullOrEmpty(Extension) ? "#" + Extension : "")
            };
        }
    }
}

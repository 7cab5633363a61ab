/*
 * Email address field: the text is held in Email and exported as a VendorFieldDoc of type "Email",
 * or as the plain string when IsFromEst is set. EmailValid checks it against a case-insensitive
 * pattern, and the IDataErrorInfo indexer returns that check's message for the Email property.
 */
using System;
using System.Text.RegularExpressions;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Presenter.VendorExport
{
    public class EmailFieldDesc : DynamicFieldDesc
    {
        private string _email;
        public string Email
        {
            // A null value reads back as "", so GetValue and EmailValid never receive null.
            get { return _email ?? (_email = ""); }
            set
            {
                _email = value;
                OnFieldChanged(GetValue());
            }
        }

        public override string this[string propertyName]
        {
            get
            {
                if (propertyName == "Email")
                {
                    string temp;
                    // An invalid address yields RS.XCC_CREATE_INVALID_EMAIL and a valid one yields
                    // "", which IDataErrorInfo consumers read as no error.
                    GetIsValid(out temp);   // This is slightly hacky, proper validation similar to default (no need for a filler string.
                    return temp;
                }

                return "";
            }
        }

        public override object GetValue()
        {
            Type returnType;
            return GetValue(out returnType);
        }

        public override object GetValue(out Type returnType)
        {
            if (IsFromEst)
            {
                returnType = typeof(string);
                return Email;
            }
            returnType = typeof(VendorFieldDoc);
            return new VendorFieldDoc
            {
                FieldName = Path,
                Type = "Email",
                Value = Email
            };
        }

        public override void SetValue(string value, bool notifyFieldChanged = true, bool overrideIfNull = true)
        {
            // Passing null with overrideIfNull false keeps the current address; otherwise
            // FieldChanged is muted only for this one assignment.
            if (value == null && !overrideIfNull) return;
            NotifyFieldChanged = notifyFieldChanged;    // I won't call OnFieldChange, as that method updated the default value it is set to true by default. I don't wan't that to happen, and NBF.
            Email = value;
            NotifyFieldChanged = true;
        }

        public override bool GetIsValid(out string resultText)
        {
            resultText = "";
            return IsRequired && EmailValid(Email, out resultText);
        }

        private static readonly Regex EmailRegex = new Regex("^[A-Z0-9._%+-]+@[A-Z0-9.-]+\\.[A-Z]{2,4}$", RegexOptions.IgnoreCase);

        public static bool EmailValid(string email, out string resultText)
        {
            var valid = !String.IsNullOrWhiteSpace(email) && EmailRegex.IsMatch(email);
            resultText = valid ? "" : RS.XCC_CREATE_INVALID_EMAIL;
            return valid;
        }
    }
}

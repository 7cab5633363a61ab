using System;
using System.Linq.Expressions;
using Ixrerio.Data;

namespace Ixrerio.MP.Proj.Presenter.VendorExport
{
#if false // TextType also stands in TextType.cs (ANY, NOTE, NONE), the copy its callers name; this one's members have no caller.
    /// <summary>
    /// Only describes how the field is edited; GetValue exports every kind with the "Text" type.
    /// </summary>
    public enum TextType { Text, Numeric, Multiline };
#endif

    public class TextFieldDesc : DynamicFieldDesc
    {
        public TextType Type { get; set; }

        private string _text;
        public string Text
        {
            // Unlike the other fields there is no fallback to "", so Text can be null and GetValue
            // can return null.
            get { return _text; }
            set
            {
                _text = value;
                OnFieldChanged(GetValue());
                OnChange(() => Text);
            }
        }

        public override void SetValue(string value, bool notifyFieldChanged = true, bool overrideIfNull = true)
        {
            if (value == null && !overrideIfNull) return;
            NotifyFieldChanged = notifyFieldChanged;    // I won't call OnFieldChange, as that method updated the default value it is set to true by default. I don't wan't that to happen, and NBF.
            Text = value;
            NotifyFieldChanged = true;
        }

        public override string this[string propertyName]
        {
            get
            {
                // The check rejects only null or "", so a value made only of spaces passes here,
                // although the base GetIsValid would fail it.
                if (IsRequired && propertyName == "Text" && String.IsNullOrEmpty(Text))
                {
                    return InvalidEmptySpace;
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
                return Text;
            }
            returnType = typeof(VendorFieldDoc);
            return new VendorFieldDoc
            {
                FieldName = Path,
                Type = "Text",
                Value = Text
            };
        }
   }
}

/*
 * Single-choice field: the view picks SelectedItem from Choices. Each selection goes to the
 * FieldChanged callback through OnFieldChanged before PropertyChanged is raised. The choice is
 * exported as a "Text" VendorFieldDoc, or as the bare string when IsFromEst is set.
 */
using Core.Sys;
using System;
using System.Collections.ObjectModel;
using Ixrerio.Data;

namespace Ixrerio.MP.Proj.Presenter.VendorExport
{
    public class MultiFieldDesc : DynamicFieldDesc
    {
        public override string this[string propertyName]
        {
            get
            {
                // A required field with no selection, either null or "", reports the one-space
                // error; any other property, or a filled selection, reports none.
                if (IsRequired && propertyName == "SelectedItem" && String.IsNullOrEmpty(SelectedItem))
                {
                    return InvalidEmptySpace; // "Invalid Empty Space"
                }

                return "";
            }
        }

        private string _selectedItem;
        public string SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                // The exported value is built and reported before bindings hear of the change, so
                // the callback sees the new selection first.
                OnFieldChanged(GetValue());
                OnChange(() => SelectedItem);
            }
        }

        private ObservableCollection<string> _choices;
        public ObservableCollection<string> Choices
        {
            // Created on first read, so views can bind to the collection before any choices are
            // assigned.
            get { return _choices ?? (_choices = new ObservableCollection<string>()); }
            set
            {
                _choices = value;
                OnChange(() => Choices);
            }
        }

        public override void SetValue(string value, bool notifyFieldChanged = true, bool overrideIfNull = true)
        {
            if (value == null && !overrideIfNull) return;
            NotifyFieldChanged = notifyFieldChanged;    // I won't call OnFieldChange, as that method updated the default value it is set to true by default. I don't wan't that to happen, and NBF.
            SelectedItem = value;
            NotifyFieldChanged = true;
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
                return SelectedItem;
            }
            returnType = typeof(VendorFieldDoc);
            return new VendorFieldDoc
            {
                FieldName = Path,
                Type = "Text",
                Value = SelectedItem
            };
        }
    }
}

/*
 * Bindable row for a profile choice: a fixed code and display name, a selection flag and a
 * CanDeselect flag. Only CanDeselect raises a change notification when set; IsSelected changes
 * silently, so bound views must re-read it.
 */
using System;
using Core.Sys.Windows;

namespace Ixrerio.MP.Global.Model
{
    public class ProfileCollectionItem : NotifyingData
    {
        private Boolean _canDeselect;

        public string Code { get; }
        public string Name { get; }
        public Boolean IsSelected { get; set; }

        public Boolean CanDeselect
        {
            get { return this._canDeselect; }
            set
            {
                this._canDeselect = value;
                OnChange(nameof(this.CanDeselect));
            }
        }

        public ProfileCollectionItem(String profileCode, String profileName, Boolean profileSelected = false, Boolean canDeselect = true)
        {
            this.Code = profileCode;
            this.Name = profileName;
            this.IsSelected = profileSelected;
            this.CanDeselect = canDeselect;
        }
    }
}

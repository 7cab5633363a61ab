/*
 * View model for one option of a selection control. It keeps Selected and OtherText in local
 * fields and writes them through to the model. The notifying setters assign the model's
 * properties, while the silent paths use SilentlySetSelected or only copy model values into the
 * fields. The parent control's CallOnChangeForAnswer uses the FromModel copies and
 * CallOnChangeForOption to pull model state back after an answer change. For radio controls,
 * selecting one option clears its siblings.
 */
using Core.Sys.Windows.MVVM;
using System;
using Core.Sys;
using Core.Sys.NoRes;
using Ixrerio.Busi.CustomForms.Models;
using Jalterel.Core.Project.CustomForms.Json.Enums;

namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
    public class JsonOptionViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        private readonly JsonOptionModel _model;
        /// <summary>
        /// Local copies of the model values. The bindings read these fields, not the model.
        /// </summary>
        private bool _selected;
        private string _otherText;

        public JsonOptionViewModel([NotNull] JsonOptionModel model, JsonControlSelectionViewModel parentControl)
        {
            _model = model;
            _selected = _model.Selected;
            _otherText = model.OtherText;
            Control = parentControl;
        }

        public JsonControlSelectionViewModel Control { get; }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                // The value reaches the field and the model before any radio handling.
                SetSelectedAndNotify(value);

                // For a radio, false has already been written above. Returning here only skips the
                // sibling reset.
                if (Control.Type == ComponentType.Radio && !value)
                {
                    // Shouldn't have a control that unchecks when they click on it, not an error, just don't change it
                    return;
                }

                if (Control.Type == ComponentType.Radio && value)
                {
                    // To be able to arrive here on a Radio, something must have already set that values to the model
                    // so using the ViewModel selected status, set all the other options Selected to false
                    Control.Options.ForEach(o => o.SetSelectedSilently(false));
                    SetSelectedAndNotify(true);
                }

            }
        }

        public string OtherText
        {
            get { return _otherText; }
            set
            {
                SetOtherTextAndNotify(value);
            }
        }

        public bool IsSelectedAndEditable
        {
            get { return (Selected && IsDirectlyEditable); }
        }

        public string Id
        {
            get { return _model.Id; }
        }

        public string Name
        {
            get { return _model.Name; }
        }

        internal string NameForLogic
        {
            get { return _model.NameForLogic; }
        }

        public bool IsOther
        {
            get { return _model.IsOther; }
        }

        public bool IsDirectlyEditable
        {
            get { return _model.IsDirectlyEditable; }
        }

        #region Setters

        /// <summary>
        /// Assigns the model's Selected property, unlike SetSelectedSilently, which goes through
        /// SilentlySetSelected.
        /// </summary>
        private void SetSelectedAndNotify(bool selected)
        {
            _selected = selected;
            _model.Selected = selected;
        }

        private void SetSelectedSilently(bool selected)
        {
            _selected = selected;
            _model.SilentlySetSelected(selected);
        }

        private void SetOtherTextAndNotify(string text)
        {
            _otherText = text;
            _model.OtherText = text;
        }

        /// <summary>
        /// Copies the model value into the field without writing back and without raising a change.
        /// CallOnChangeForOption raises it afterwards.
        /// </summary>
        internal void SetSelectedSilentlyFromModel()
        {
            _selected = _model.Selected;
        }

        internal void SetOtherTextSilentlyFromModel()
        {
            _otherText = _model.OtherText;
        }

        #endregion

        #region Refresh

        internal void RefreshForReadOnlyStatusChange()
        {
            OnChange("IsDirectlyEditable");
            OnChange("IsSelectedAndEditable");
        }

        /// <summary>
        /// Raised after the FromModel copies, so the bindings read the refreshed field values.
        /// </summary>
        internal void CallOnChangeForOption()
        {
            OnChange("Selected");
            OnChange("IsSelectedAndEditable");
            OnChange("OtherText");
        }

        #endregion
    }
}

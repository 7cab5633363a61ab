/*
 * Code-behind for one limit row in a LimitsControl. Initialize links the row to its parent and
 * presenter. Coverage-name validation goes through the parent, a CoverageDoc becomes the
 * presenter's coverage, and the presenter becomes the DataContext. Edits to the name box and the
 * policy input are copied to the presenter and reported to the parent through UpdateLimitItem, and
 * the remove link asks the parent to drop the row. Key and value-changing handlers keep negative
 * policy values out. The handlers added in Initialize are removed when the presenter raises
 * WindowClosedEvent.
 */
using System;
using Telerik.Windows.Controls;
using Core.Sys;
using System.Windows;
using System.Windows.Controls;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.Data.ProjDoc;
using Core.UI;
using System.Windows.Input;

namespace Ixrerio.UI.CovLoss
{
    public partial class LimitItem
    {
        /// <summary>
        /// Null until Initialize runs, though the event handlers and ControlBase_Loaded dereference
        /// it.
        /// </summary>
        private LimitItemPresenter _presenter;

        protected LimitsControl ParentControl { get; set; }

        public LimitItem()
        {
            InitializeComponent();
        }
        public void Initialize(LimitsControl parentControl, object doc, bool hideAdd, bool hideRemove, LimitItemPresenter presenter)
        {
            ParentControl = parentControl;
            _presenter = presenter;
            // The element's Name identifies the row. RemoveLimitItem receives the same Name.
            _presenter.ItemName = Name;
            _presenter.FeatureValidate += ParentControl.ValidateCovName;
            // Both branches load data, but only a CoverageDoc sets Coverage. Any other doc,
            // including null, leaves Coverage as it was.
            if (doc is CoverageDoc)
            {
                _presenter.Coverage = (CoverageDoc)doc;
                LoadData();
            }
            else
            {
                LoadData();
            }
            
            // The policy input formats numbers with the current culture.
            _cfPolicy.Culture = System.Globalization.CultureInfo.CurrentCulture;
        
            presenter.TextBoxFocusAction += CovNameFocus;
            // When the window closes, both handlers added above are detached.
            presenter.WindowClosedEvent += m =>
            {
                _presenter.FeatureValidate -= ParentControl.ValidateCovName;
                presenter.TextBoxFocusAction -= CovNameFocus;
            };
        }

        private void CovNameFocus()
        {
            _textBoxCovName.Focus();
        }

        private void LoadData()
        {
            // Asks for a filtered copy of the coverage profile list before the presenter becomes
            // the DataContext.
            _presenter.EstData.Xm8Tables.Core.ProfileLists.ConstructFilteredCopy(Core.Interface.ITables.ProfileListType.Coverage);
            DataContext = _presenter;
        }

        public void FieldsEnableDisable(bool enableRemove)
        {
            // The policy input is enabled only when the row is editable and has a coverage name.
            // An empty name, for example, disables it.
            _cfPolicy.IsEnabled = !_presenter.IsReadOnly && !String.IsNullOrEmpty(_presenter.Feature);
            _presenter.IsRemoveEnabled = enableRemove; 
        }

        public void ClearItemContent()
        {
            _cfPolicy.Value = 0;
        }

        #region Event Handlers

        private void _lblRemove_LinkClicked(object sender, RoutedEventArgs e)
        {
            if (ParentControl != null)
            {
                ParentControl.RemoveLimitItem(_presenter, this.Name);
            }
        }

        private void _txtPolicy_TextChanged(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            // A masked input with no value counts as zero; the negative-value guards
            // below keep the value at zero or above.
            _presenter.PolicyLimit = _cfPolicy.Value ?? 0;
            if (ParentControl != null)
            {
                ParentControl.UpdateLimitItem(_presenter);
            }
        }

        public void FocusCoverage()
        {
            _textBoxCovName.Focus();
        }

        #endregion

        private void CheckChangingValue(object sender, Telerik.Windows.Controls.MaskedInput.RadMaskedInputValueChangingEventArgs e)
        {
            // Only a double value is checked. Marking a change such as -5 as handled keeps that
            // negative value out.
            if (e.NewValue is double) // double and it cannot be null
            {
                if ((double)e.NewValue < 0) // Negative value
                {
                    e.Handled = true; // Cannot be a negative value
                }
            }
        }
        private void TextBoxKeyDown(object sender, KeyEventArgs e)
        {
            // Both the main-keyboard minus key and the numeric-pad minus key are swallowed, so no
            // minus sign can be typed.
            if ((e.Key == Key.OemMinus) || (e.Key == Key.Subtract))
            {
                e.Handled = true;
            }
        }	


        private void _textBoxCovName_TextChanged(object sender, TextChangedEventArgs e)
        {

                // Every text change pushes the name and notifies the parent. Typing "Roof"
                // therefore sends four updates.
                _presenter.Feature = _textBoxCovName.Text;
                if (ParentControl != null)
                {
                    ParentControl.UpdateLimitItem(_presenter);
                }
        }

        private void ControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            // Tells the presenter the view has loaded.
            _presenter.ViewLoaded();
        }	

  }
}

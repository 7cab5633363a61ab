/*
 * Shows the staircase construction choices bound to a presenter and tells listeners which
 * staircase property is being edited. Initialize makes the presenter the data context and
 * subscribes to its seven per-property notifications. Combo box focus handlers call the same
 * per-property methods, and both paths end in DisplayLineItemInfo, which raises DisplayItemInfo
 * only while RefWindowOpen is true. SetFocus and GetItemCodeFromStaircaseProperty map a
 * StaircaseProperty to the matching combo box or presenter value. Initialize must run before
 * IsFramed, SetFocus, the riser methods or the item-code lookup, because they all dereference the
 * presenter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Sketch.UI.Settings;
using Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction;

using Core.Sys;
using Core.Data;
using Core.UI;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.WizardPrefs
{
    /// <summary>
    /// Interaction logic for StaircaseConstruction.xaml
    /// </summary>
    public partial class StaircaseConstruction : SketchOptionsCtrl
    {
        #region fields

        // event to inform others of details for highlighting item being edited
        public event Action<ReferenceWindow.StaircaseProperty> DisplayItemInfo;
        /// <summary>
        /// Stays null until Initialize is called, so CleanUpControl checks it before detaching
        /// handlers.
        /// </summary>
        StaircaseConstructionPresenter _presenter;

        #endregion

        public StaircaseConstruction()
        {
            InitializeComponent();
            // Sets the description text from resources before LanguageReplacer processes the
            // control.
            _descriptionLbl.Text = RS.STAIRCASE_REF_WIN_DESCRIPTION;
            LanguageReplacer.Replace("Ixrerio.UI.WizardPrefs.StaircaseConstruction", this);
        }

        #region public methods

        public void Initialize([NotNull] StaircaseConstructionPresenter presenter)
        {
            // Makes the presenter the DataContext so the XAML bindings resolve against it.
            DataContext = presenter;
            _presenter = presenter;
            // Each presenter notification is routed to the same private method that the matching
            // combo box's focus handler uses, so both paths raise DisplayItemInfo in the same way.
            _presenter.DisplayStringerItemInfo += this.DisplayStringerItemInfo;
            _presenter.DisplayRiserItemInfo += this.DisplayRiserItemInfo;
            _presenter.DisplayRoughTreadItemInfo += this.DisplayRoughTreadItemInfo;
            _presenter.DisplayFinishedTreadItemInfo += this.DisplayFinishedTreadItemInfo;
            _presenter.DisplayStartingStepItemInfo += this.DisplayStartingStepItemInfo;
            _presenter.DisplayApronWallItemInfo += this.DisplayApronWallItemInfo;
            _presenter.DisplayApronOpenItemInfo += this.DisplayApronOpenItemInfo;
        }

        public override void CleanUpControl()
        {
            // Skips the presenter when Initialize was never called. The method groups match the
            // ones added in Initialize, so each removal finds its delegate.
            if (_presenter != null)
            {
                _presenter.DisplayStringerItemInfo -= this.DisplayStringerItemInfo;
                _presenter.DisplayRiserItemInfo -= this.DisplayRiserItemInfo;
                _presenter.DisplayRoughTreadItemInfo -= this.DisplayRoughTreadItemInfo;
                _presenter.DisplayFinishedTreadItemInfo -= this.DisplayFinishedTreadItemInfo;
                _presenter.DisplayStartingStepItemInfo -= this.DisplayStartingStepItemInfo;
                _presenter.DisplayApronWallItemInfo -= this.DisplayApronWallItemInfo;
                _presenter.DisplayApronOpenItemInfo -= this.DisplayApronOpenItemInfo;
            }

            // Detaches the focus handlers from the combo boxes so the control stops raising item
            // info after cleanup.
            _stringersCbx.GotFocus -= this._stringer_GotFocus;
            _risersCbx.GotFocus -= this._riser_GotFocus;
            _roughTreadsCbx.GotFocus -= this._roughTread_GotFocus;
            _finishTreadsCbx.GotFocus -= this._finishTread_GotFocus;
            _startingStepCbx.GotFocus -= this._startingStep_GotFocus;
            _apronWallSideCbx.GotFocus -= this._apronWallSide_GotFocus;
            _apronOpenSideCbx.GotFocus -= this._apronOpenSide_GotFocus;

            // The base cleanup runs last, after this control has released its own subscriptions.
            base.CleanUpControl();
        }

        public void HideHelpDescription()
        {
            _descriptionLbl.Visibility = Visibility.Collapsed;
            // Each call subtracts 60 from Height, so calling this twice shrinks the control twice
            // even though the label is already collapsed.
            Height -= 60;
        }

        public bool IsFramed
        {
            get
            {
                // Throws NullReferenceException if read before Initialize has set the presenter.
                return _presenter.IsFramed;
            }
        }

        /// <summary>
        /// Set by the caller. While it is false, DisplayLineItemInfo raises nothing.
        /// </summary>
        public bool RefWindowOpen
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true only when the staircase is framed and prop is one of the seven handled
        /// values. For example, STRINGERS on an unframed staircase returns false and leaves focus
        /// where it was.
        /// </summary>
        public bool SetFocus(ReferenceWindow.StaircaseProperty prop)
        {
            if (IsFramed)
            {
                switch (prop)
                {
                    case ReferenceWindow.StaircaseProperty.STRINGERS:
                        _stringersCbx.Focus();
                        return true;
                    case ReferenceWindow.StaircaseProperty.ROUGH_RISERS:
                        _risersCbx.Focus();
                        return true;
                    case ReferenceWindow.StaircaseProperty.ROUGH_TREADS:
                        _roughTreadsCbx.Focus();
                        return true;
                    case ReferenceWindow.StaircaseProperty.FINISHED_TREADS:
                        _finishTreadsCbx.Focus();
                        return true;
                    case ReferenceWindow.StaircaseProperty.STARTING_STEP:
                        _startingStepCbx.Focus();
                        return true;
                    case ReferenceWindow.StaircaseProperty.SKIRT_APRON_WALL_SIDE:
                        _apronWallSideCbx.Focus();
                        return true;
                    case ReferenceWindow.StaircaseProperty.SKIRT_APRON_OPEN_SIDE:
                        _apronOpenSideCbx.Focus();
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Passes the tag straight to the presenter, which does the filtering behind the bound
        /// riser list.
        /// </summary>
        public void FilterRisers([NotNull] string tag)
        {
            _presenter.FilterRisers(tag);
        }

        /// <summary>
        /// Undoes FilterRisers through the presenter.
        /// </summary>
        public void ResetToAllRisers()
        {
            _presenter.ResetToAllRisers();
        }

        /// <summary>
        /// Returns the presenter's current value for the given property. Unlike SetFocus, it does
        /// not check IsFramed. Any value outside the seven cases returns string.Empty.
        /// </summary>
        public string GetItemCodeFromStaircaseProperty(ReferenceWindow.StaircaseProperty prop)
        {
            switch (prop)
            {
                case ReferenceWindow.StaircaseProperty.STRINGERS:
                    return _presenter.RoughStringers;
                case ReferenceWindow.StaircaseProperty.ROUGH_RISERS:
                    return _presenter.RoughRisers;
                case ReferenceWindow.StaircaseProperty.ROUGH_TREADS:
                    return _presenter.RoughTreads;
                case ReferenceWindow.StaircaseProperty.FINISHED_TREADS:
                    return _presenter.FinishedTreads;
                case ReferenceWindow.StaircaseProperty.STARTING_STEP:
                    return _presenter.StartingStep;
                case ReferenceWindow.StaircaseProperty.SKIRT_APRON_WALL_SIDE:
                    return _presenter.SkirtWall;
                case ReferenceWindow.StaircaseProperty.SKIRT_APRON_OPEN_SIDE:
                    return _presenter.SkirtOpen;
            }
            return string.Empty;
        }

        #endregion

        #region private methods

        #region event handlers

        /// <summary>
        /// The focus handlers only forward to the matching per-property method. The sender and the
        /// event args are ignored.
        /// </summary>
        private void _stringer_GotFocus(object sender, EventArgs e)
        {
            DisplayStringerItemInfo();
        }
        private void _riser_GotFocus(object sender, EventArgs e)
        {
            DisplayRiserItemInfo();
        }
        private void _roughTread_GotFocus(object sender, EventArgs e)
        {
            DisplayRoughTreadItemInfo();
        }
        private void _finishTread_GotFocus(object sender, EventArgs e)
        {
            DisplayFinishedTreadItemInfo();
        }
        private void _startingStep_GotFocus(object sender, EventArgs e)
        {
            DisplayStartingStepItemInfo();
        }
        private void _apronWallSide_GotFocus(object sender, EventArgs e)
        {
            DisplayApronWallItemInfo();
        }
        private void _apronOpenSide_GotFocus(object sender, EventArgs e)
        {
            DisplayApronOpenItemInfo();
        }

        /// <summary>
        /// Each Display method fixes one StaircaseProperty and defers to DisplayLineItemInfo, so
        /// presenter notifications and combo box focus produce the same event.
        /// </summary>
        private void DisplayApronOpenItemInfo()
        {
            DisplayLineItemInfo(ReferenceWindow.StaircaseProperty.SKIRT_APRON_OPEN_SIDE);
        }

        private void DisplayApronWallItemInfo()
        {
            DisplayLineItemInfo(ReferenceWindow.StaircaseProperty.SKIRT_APRON_WALL_SIDE);
        }

        private void DisplayStartingStepItemInfo()
        {
            DisplayLineItemInfo(ReferenceWindow.StaircaseProperty.STARTING_STEP);
        }

        private void DisplayFinishedTreadItemInfo()
        {
            DisplayLineItemInfo(ReferenceWindow.StaircaseProperty.FINISHED_TREADS);
        }

        private void DisplayRoughTreadItemInfo()
        {
            DisplayLineItemInfo(ReferenceWindow.StaircaseProperty.ROUGH_TREADS);
        }

        private void DisplayRiserItemInfo()
        {
            DisplayLineItemInfo(ReferenceWindow.StaircaseProperty.ROUGH_RISERS);
        }

        private void DisplayStringerItemInfo()
        {
            DisplayLineItemInfo(ReferenceWindow.StaircaseProperty.STRINGERS);
        }

        #endregion

        /// <summary>
        /// Central gate for the DisplayItemInfo event. For example, if risers gain focus while
        /// RefWindowOpen is false, it returns without raising anything. If the window is open but
        /// nobody has subscribed, the null check also skips the call.
        /// </summary>
        private void DisplayLineItemInfo(ReferenceWindow.StaircaseProperty prop)
        {
            if (!RefWindowOpen)
                return;
            // inform listeners of item being edited
            if (DisplayItemInfo != null)
                DisplayItemInfo(prop);
        }

        #endregion
    }
}

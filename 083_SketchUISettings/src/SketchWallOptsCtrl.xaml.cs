/*
 * A WPF options page for wall construction settings whose values live in a presenter. The
 * constructor builds the controls, switches the scroll viewer to pixel scrolling, fixes the
 * keyboard tab order and applies the language replacer. Initialize binds the presenter and adapts
 * the page to metric or non-metric units. GetOpts and SetFields forward to the presenter, and
 * GetAll writes its options into the shared dictionary only when they differ from the base
 * comparison.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Sketch.MP.Settings;
using Sketch.MP.Settings.Model;
using Sketch.MP.Settings.Presenter;
using Sketch.Interface;
using Core.Sys;
using Core.UI;

namespace Sketch.UI.Settings
{
    public partial class SketchWallOptsCtrl : SketchOptionsCtrl,
                                              IPreferencePageView<SketchWallOptsCtrlPresenter, SketchWallOptsCtrlModel>
    {
        #region Private Members

        private SketchWallOptsCtrlPresenter _wallPresenter;

        #endregion

        #region Constructor

        public SketchWallOptsCtrl()
        {
            InitializeComponent();
            // Setting CanContentScroll to false makes the ScrollViewer scroll by pixels rather
            // than by whole items.
            this._scrollViewer.CanContentScroll = false;
            // This must follow InitializeComponent, because the list it builds refers to the named
            // XAML controls.
            this.SetTabNavigation();
            Core.UI.LanguageReplacer.Replace(this);
        }

        private void SetTabNavigation()
        {
            // The list order sets the tab order, because each entry's list index becomes its
            // TabIndex.
            List<Control> controlList = new List<Control> { this._sillPlateGbx, this._wallFramingGbx, 
                                                        this._concreteGbx, this._cmuGbx, this._underFloorConstrCbx,
                                                        this._modeCbx, this._studsCbx, this._studSpacingCbx,
                                                        this._headerSizeCbx, this._topPlatesCbx, this._trimmerStyleCbx,
                                                        this._sheathingCbx, this._rebarSizeCbx, this._rebarVSpacingSpn,
                                                        this._rebarHSpacingSpn, this._blockSizeCbx};

            for (int i = 0; i < controlList.Count; ++i)
            {
                // With Local mode, TabIndex values are compared only within each control's own
                // subtree, for both Tab and Ctrl+Tab.
                KeyboardNavigation.SetTabNavigation(controlList[i], KeyboardNavigationMode.Local);
                KeyboardNavigation.SetControlTabNavigation(controlList[i], KeyboardNavigationMode.Local);
                // The first two entries, _sillPlateGbx and _wallFramingGbx, keep their XAML
                // TabIndex. For example, _concreteGbx at index 2 gets TabIndex 2.
                if (i > 1)
                    controlList[i].TabIndex = i;
            }
        }

        public void Initialize(SketchWallOptsCtrlPresenter presenter)
        {
            this._wallPresenter = presenter;
            this.DataContext = presenter;
            // In non-metric mode the cavity group box and radio button are collapsed, so they take
            // no layout space.
            if (!presenter.IsMetric)
            {
                this._cavityGbx.Visibility = Visibility.Collapsed;
                this._cavityRbtn.Visibility = Visibility.Collapsed;
            }
            else
            {
                // In metric mode both rebar spacing spinners show millimetres and step by 50 per
                // increment.
                this._rebarHSpacingSpn.Unit = SketchDimensionUnit.Millimeters;
                this._rebarHSpacingSpn.Increment = 50.0;
                this._rebarVSpacingSpn.Unit = SketchDimensionUnit.Millimeters;
                this._rebarVSpacingSpn.Increment = 50.0;
            }
        }

        public IWallConstrOpts GetOpts()
        {
            return this._wallPresenter.GetOpts();
        }

        public void SetFields(IWallConstrOpts opts)
        {
            this._wallPresenter.SetFields(opts);
        }

        public override bool GetAll(Dictionary<string, object> opts)
        {
            SketchOpts wallOpts = _wallPresenter.Opts;
            // A nonzero CompareData result marks a change. Only then are the wall options added to
            // opts and true returned.
            if (base.CompareData(wallOpts) != 0)
            {
                wallOpts.GetAll(opts);
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}

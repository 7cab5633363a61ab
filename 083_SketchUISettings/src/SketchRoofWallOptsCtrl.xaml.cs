/*
 * A WPF options page for roof and wall construction settings that hands all data work to a
 * presenter. The constructor builds the XAML and runs the language replacer; Initialize must then
 * be called, because GetOpts, SetFields and GetAll all use the presenter it stores. GetAll adds
 * the presenter's options to the shared dictionary only when the base comparison reports a change.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Sketch.MP.Settings;
using Sketch.MP.Settings.Model;
using Sketch.MP.Settings.Presenter;
using Sketch.Interface;
using Telerik.Windows.Controls;
using Core.UI;

namespace Sketch.UI.Settings
{
    public partial class SketchRoofWallOptsCtrl : SketchOptionsCtrl,
                                                  IPreferencePageView<SketchRoofWallOptsCtrlPresenter, SketchRoofWallOptsCtrlModel>
    {
        #region Private Members

        private SketchRoofWallOptsCtrlPresenter _roofWallPresenter;
        #endregion

        #region Constructor

        public SketchRoofWallOptsCtrl()
        {
            InitializeComponent();
            // This runs after InitializeComponent, so the XAML-built elements already exist when
            // the replacer walks this control.
            Core.UI.LanguageReplacer.Replace(this);
        }

        public void Initialize(SketchRoofWallOptsCtrlPresenter presenter)
        {
            this._roofWallPresenter = presenter;
            // XAML bindings resolve against the presenter, so the presenter serves both as the
            // stored reference and as the binding source.
            this.DataContext = presenter;
        }

        public IRoofWallConstrOpts GetOpts()
        {
            return this._roofWallPresenter.GetOpts();
        }

        public void SetFields(IRoofWallConstrOpts opts)
        {
            this._roofWallPresenter.SetFields(opts);
        }

        public override bool GetAll(Dictionary<string, object> opts)
        {
            SketchOpts roofWallOpts = _roofWallPresenter.Opts;
            // A nonzero CompareData result means the options differ. Only then are they written
            // into opts and true returned, so an unchanged page adds no entries.
            if (base.CompareData(roofWallOpts) != 0)
            {
                roofWallOpts.GetAll(opts);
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

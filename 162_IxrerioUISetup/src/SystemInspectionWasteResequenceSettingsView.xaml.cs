/*
 * Binds the inspection, waste and resequence settings preference page to its presenter. The
 * constructor only loads the XAML. Initialize sets the presenter as data context, so the XAML
 * bindings resolve against it, and then tells the presenter the view is ready.
 */
using System.Windows;
using System.Windows.Controls;

using Core.Data;
using Core.Data.Res;
using Core.MP;
using Core.MP.Model;
using Core.UI;
using Core.UI.WPF;
using Core.Sys;

using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj;

using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Ixrerio.MP.Proj.Presenter.Preferences.System;
using Ixrerio.MP.Proj.Model.Preferences.System;

namespace Ixrerio.UI.Setup
{
    /// <summary>
    /// Interaction logic for SystemInspectionWasteResequenceSettingsView.xaml
    /// </summary>
    public partial class SystemInspectionWasteResequenceSettingsView : ControlBase, IPreferencePageView<SystemInspectionWasteResequenceSettingsPresenter, SystemInspectionWasteResequenceSettingsModel>
    {
        #region IPWControl Members

        /// <summary>
        /// Binds the view to the specified presenter.
        /// </summary>
        public void Initialize(SystemInspectionWasteResequenceSettingsPresenter presenter)
        {
            DataContext = presenter;
            // Called only after the data context is assigned, so the bindings are already attached
            // when the presenter is told the view is ready.
            presenter.Initialized();
        }

        #endregion IPWControl Members

        /// <summary>
        /// Initializes a new instance of the SystemInspectionWasteResequenceSettingsView class.
        /// </summary>
        public SystemInspectionWasteResequenceSettingsView()
        {
            InitializeComponent();
        }
    }
}

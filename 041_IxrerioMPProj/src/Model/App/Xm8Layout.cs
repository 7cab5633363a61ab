/*
 * Tracks whether the project preview, the dashboard preview and the LordeVex panel are hidden, and
 * which preview type each area shows. Every change is written into the shared Jalterel UI document
 * and announced both through PropertyChanged and through a specific Action event. The visibility
 * getters report hidden whenever the shared state lacks the required feature, whatever flag is
 * stored. Only the LordeVex setter persists anything, by mirroring its flag into the document's
 * startup setting and saving the serialized document. SaveLayout only raises SaveLayoutEvent; the
 * actual saving is left to subscribers.
 */
namespace Ixrerio.MP.Proj.Model.App
{
    using System;
    using Data;
    using System.ComponentModel;
    using Interface.ITables;
    using Core.Interface.ITables;
    using Core.Sys;
    using Ixrerio.Data;

    /// <summary>
    /// Xm8Layout 
    /// </summary>
    public class Xm8Layout : IXm8Layout, INotifyPropertyChanged
    {
        private bool _isDashboardProjectPreviewHidden;
        private bool _isLordeVexHidden;

        private readonly IXm8State _xm8State;
        private readonly JalterelUIDoc _jalterelUiDoc;

        internal event Action<bool> OnDashboardProjectPreviewVisibilityChanged;
        internal event Action<bool> OnProjectPreviewVisibilityChanged;
        internal event Action<bool> OnLordeVexVisibilityChanged;
        public event PropertyChangedEventHandler PropertyChanged;
        public event VoidDelegate SaveLayoutEvent;
        private bool _isProjectPreviewHidden;

        //IXm8Layout
        public bool IsProjectPreviewHidden
        {
            get
            {
                // Without the ShowProjectPreview feature this getter reads true even right after
                // false was stored, so a binding can read back a different value than it wrote.
                if (!_xm8State.IsAvailable(AvailableEnum.ShowProjectPreview))
                    return true;
                return _isProjectPreviewHidden;
            }

            set
            {
                // The setter skips the availability check and updates the document and raises both
                // events even when the value is unchanged.
                _isProjectPreviewHidden = value;
                _jalterelUiDoc.IsProjectPreviewHidden = value;
                OnChange("IsProjectPreviewHidden");
                var handler = OnProjectPreviewVisibilityChanged;
                if (handler != null) handler(value);
            }
        }

        //============
        // Constructor
        //============
        public Xm8Layout(IXm8State xm8State, JalterelUIDoc jalterelUiDoc)
        {
            _xm8State = xm8State;
            _jalterelUiDoc = jalterelUiDoc;
        }

        public event Action<ProjectPreviewType> OnProjectPreviewTypeChanged;
        public void ToggleProjectPreviewType(ProjectPreviewType projectPreviewType)
        {
            // A handler of OnProjectPreviewTypeChanged that calls back into this method returns at
            // once instead of recursing. The guard belongs to this method alone, so the dashboard
            // toggle uses its own flag.
            if (_togglingProjPreviewType) return;

            _togglingProjPreviewType = true;
            // The document stores the enum as an int, and GetPreviewType casts it back.
            _jalterelUiDoc.ProjectPreviewType = (int)projectPreviewType;
            var handler = OnProjectPreviewTypeChanged;
            if (handler != null) handler(projectPreviewType);
            _togglingProjPreviewType = false;
        }

        internal ProjectPreviewType GetPreviewType(bool isForDashboard)
        {
            // isForDashboard selects which of the two stored preview types is read.
            if (isForDashboard)
                return (ProjectPreviewType)_jalterelUiDoc.DashboardProjectPreviewType;
            return (ProjectPreviewType)_jalterelUiDoc.ProjectPreviewType;
        }

        public bool IsDashboardProjectPreviewHidden
        {
            get
            {
                if (!_xm8State.IsAvailable(AvailableEnum.ShowProjectPreview))
                    return true;
                return _isDashboardProjectPreviewHidden;
            }

            set
            {
                _isDashboardProjectPreviewHidden = value;
                _jalterelUiDoc.IsDashboardProjectPreviewHidden = value;
                OnChange("IsDashboardProjectPreviewHidden");
                var handler = OnDashboardProjectPreviewVisibilityChanged;
                if (handler != null) handler(value);
            }
        }

        public bool IsLordeVexHidden
        {
            get
            {
                // LordeVex reads as hidden when the AccessXactnet feature is unavailable.
                if (!_xm8State.IsAvailable(AvailableEnum.XactNet))
                    return true;
                return _isLordeVexHidden;
            }

            set
            {
                // Unlike the preview setters, this one does not write a hidden flag into the
                // document directly; it changes only ShowXactNetOnStartup below.
                _isLordeVexHidden = value;
                OnChange("IsLordeVexHidden");
                var handler = OnLordeVexVisibilityChanged;
                if (handler != null) handler(value);

                // ShowXactNetOnStartup is kept as the opposite of the hidden flag, so when the two
                // already differ nothing is saved. For example, hiding with ShowXactNetOnStartup
                // true sets it false and saves, and hiding again finds false, which differs from
                // true, so it returns.
                if (_jalterelUiDoc.ShowXactNetOnStartup != value)
                    return;
                _jalterelUiDoc.ShowXactNetOnStartup = !value;
                // Stores the whole serialized document as JalterelUIDoc user data under the
                // current user's code.
                _xm8State.CoreTables.UserData.AddOrUpdateAsync(null,
                    _xm8State.UserCode, UserDataType.JalterelUIDoc,
                    _jalterelUiDoc.Serialize(), null);
            }
        }

        private bool _togglingProjPreviewType;
        
        public event Action<ProjectPreviewType> OnDashboardProjectPreviewTypeChanged;
        public void ToggleDashboardProjectPreviewType(ProjectPreviewType projectPreviewType)
        {
            if (_togglingDashPreviewType) return;

            _togglingDashPreviewType = true;
            _jalterelUiDoc.DashboardProjectPreviewType = (int)projectPreviewType;
            var handler = OnDashboardProjectPreviewTypeChanged;
            if (handler != null) handler(projectPreviewType);
            _togglingDashPreviewType = false;
        }

        /// <summary>
        /// Raises SaveLayoutEvent without arguments; what gets saved depends on the subscribers.
        /// </summary>
        internal void SaveLayout()
        {
            var handler = SaveLayoutEvent;
            if (handler != null) handler();
        }


        private bool _togglingDashPreviewType;

        //============
        // Methods
        //============
        private void OnChange(string propName)
        {
            // The sender passed is this layout instance, so bindings on it can match the change to
            // their source.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propName));
        }
    }
}

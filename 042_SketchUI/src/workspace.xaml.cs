namespace Sketch.UI {
    using Sketch.UI.Controls;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Core.Sys;
    using Core.Sys.Drawing;
    using Core.UI;
    using Core.UI.Extended;
    using Core.Win32;
    using Core.MP.Model;
    using Core.Data;
    using Sketch.Busi;
    using Sketch.Busi.Render2D;
    using Sketch.Interface;
    using Sketch.Sys;
    using Sketch.UI.Logic;
    using Sketch.UI.Settings;
    using Sketch.MP.Presenter;
    using Sketch.Data.Res;
    using Telerik.Windows;
    using Telerik.Windows.Controls;
    using Telerik.Windows.DragDrop;
    using Result = Core.MP.Model.Result;

	/// <summary>
	/// Interaction logic for Workspace.xaml
	/// </summary>
    public partial class Workspace : Core.UI.ControlBase {
        public event DaddyMessageEventHandler MessageToDaddy;
        /// <summary>
        /// Added to a key code so a shortcut lookup can tell Ctrl and Shift combinations apart from
        /// the bare key; both bits sit above the range of the key value itself.
        /// </summary>
        public const int CTRL_KEY = 0x100;
        public const int SHIFT_KEY = 0x200;
        /// <summary>
        /// Level drawer height is the title plus one row per level, counting at least the minimum
        /// number, e.g. 25 + 4 * 51 = 229.
        /// </summary>
        public const int LEVEL_DRAWER_EACH_LEVEL_HEIGHT = 51;
        public const int LEVEL_DRAWER_TITLE_HEIGHT = 25;
        public const int LEVEL_DRAWER_MINIMUM_LEVEL_NUM = 4;
        private UIInfo _uiInfo = new UIInfo();
        /// <summary>
        /// Keyed by an int id, so each id holds at most one running timer.
        /// </summary>
        Dictionary<int, System.Windows.Threading.DispatcherTimer> _timers = new Dictionary<int, System.Windows.Threading.DispatcherTimer>();
        /// <summary>
        /// Imported images are scaled to fit within these per-side limits and within the overall
        /// area ceiling below.
        /// </summary>
        private const int IMAGE_HEIGHT_CEILING = 2560;
        private const int IMAGE_WIDTH_CEILING = 1900;
        // 1900 * 2560 = 4,864,000, above the "normal" roof image cap, but well below the gl texture limit and manageable
        private const double IMAGE_AREA_CEILING = 4194304; // 2048x2048 is a very common video card texture limit
        private const int ROOF_SYMBOL_IMAGE_SIZE = 32;
        ISketchPad _pad;
        IWorkspaceController _wc;
        Dictionary<System.Windows.Input.Key, MESSAGE_ID> _shortcutKeys;
        bool _inspectDialogOpen;
        InspectDlg _pInspectDlg;
        Inspect _pInspector;
        private PlotterSettingsView _prop;
        /// <summary>
        /// Stays -1 until a third-party image is imported.
        /// </summary>
        int _origImageID = -1; // used to send usage info when importing third-party images

        // For Level Drawer and Other Levels
        private LevelsDrawer _levelDrawer;
        PropertyPopupWin _propPopup;

        WindowsFormsHostHolder _unused_placeholder_never_declared;
    }
}

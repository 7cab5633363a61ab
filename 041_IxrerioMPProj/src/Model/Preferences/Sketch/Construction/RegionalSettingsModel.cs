/*
 * A setup shell for one regional settings entry, holding a tree of construction-default pages and
 * hiding the next and previous buttons. Both constructors set the region name before calling
 * InitializeTree, because the first page is titled with that name. Every later page title is a
 * path that joins the construction root with a resource string. The deck page is added only when a
 * state is supplied and that state is not the global version. The constructor for existing entries
 * sets no state, so its tree never includes the deck page. Page changes raised by the base shell
 * are passed on to the ChangePage event with the page name.
 */
using System;
using System.Windows;
using Core.Interface.ITables;
using Core.MP.Model;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction
{
    public class RegionalSettingsModel : SetupShellModel
    {
        #region Public Properties

        public IXm8State Xm8state { get; set; }

        public bool IsSystem { get; set; }

        public RegionSettingsContainerDoc RegionSettingsContainerDoc { get; private set; }

        #endregion

        #region Private Events

        internal event Action<string> ChangePage;

        #endregion

        #region Constructor

        #region Constructor for new entries
        public RegionalSettingsModel(IXm8State xm8State, bool isReadOnly, bool isSystem, RegionSettingsContainerDoc regionSettingsContainerDoc)
            : base(isReadOnly)
        {
            IsSystem = isSystem;
            Xm8state = xm8State;
            PagesReadOnly = isReadOnly;
            ReadOnly = isReadOnly;
            // A new entry starts with the new-region resource text as its name, and that text also
            // titles the first page.
            RegionName = RcNewRegion;

            RegionSettingsContainerDoc = regionSettingsContainerDoc;

            // InitializeTree reads Xm8state and RegionName, so it must run after both are assigned
            // above. Calling it earlier would build the pages from unset values.
            InitializeTree();
            SetupView();
        } 
        #endregion

        #region Constructor for existing entries
        /// <summary>
        /// Xm8state is left null here, so the deck page check fails and that page is left out of
        /// this entry's tree.
        /// </summary>
        public RegionalSettingsModel(bool isReadOnly, string name)
            : base(isReadOnly)
        {
            ReadOnly = isReadOnly;
            RegionName = name;

            InitializeTree();
            SetupView();
        }
        #endregion

        #endregion

        #region Private Methods
        
        private void InitializeTree()
        {
            #region General
            Pages.Add(new SetupShellPage(RegionName));
            #endregion

            #region Construction
            Pages.Add(new SetupShellPage(RcFootingDefaults));
            Pages.Add(new SetupShellPage(RcFloorDefaults));
            Pages.Add(new SetupShellPage(RcWallDefaults));
            Pages.Add(new SetupShellPage(RcRoofWallDefaults));
            Pages.Add(new SetupShellPage(RcRoofDefaults));
            Pages.Add(new SetupShellPage(RcStaircaseDefaults));
            Pages.Add(new SetupShellPage(RcFenceDefaults));
            if (Xm8state != null && !Xm8state.IsGlobalVersion )
                Pages.Add(new SetupShellPage(RcDeckConstructionDefaults));
            #endregion
        }

        public void SetupView()
        {
            base.NextButtonIsVisible = false;
            base.PreviousButtonIsVisible = false;
            base.OkCancelHelpButtonAlignment = HorizontalAlignment.Right;
        }

        protected override void OnPageChange(string pageName)
        {
            // Copying the delegate to a local before the null check stops a handler removed on
            // another thread from causing a null call between the check and the invocation.
            var handler = ChangePage;
            if (handler != null)
                handler(pageName);
        }
        #endregion

        #region Public Properties

        public string RegionName { get; set; }

        public bool ReadOnly { get; private set; }

        #endregion

        #region Constructon Paths

        /// <summary>
        /// This is the root of every construction page path; each Rc...Defaults property joins it
        /// with its own resource string through BuildPath.
        /// </summary>
        public string RcConstructionPath
        {
            get { return RS.SETUP_SK_CONST; }
        }

        public string RcDeckConstructionDefaults
        {
            get { return BuildPath(RcConstructionPath, RS.SETUP_SK_DECK_CONSTRUCTION_DEFAULTS); }
        }

        public string RcFenceDefaults
        {
            get { return BuildPath(RcConstructionPath, RS.SETUP_SK_FENCE_DEFAULTS); }
        }

        public string RcFloorDefaults
        {
            get { return BuildPath(RcConstructionPath, RS.SETUP_SK_CONST_FLOOR_DEFAULTS); }
        }

        public string RcFootingDefaults
        {
            get { return BuildPath(RcConstructionPath, RS.SETUP_SK_CONST_FOOTING_DEFAULTS); }
        }

        public string RcNewRegion
        {
            get { return RS.NEW_REGION; }
        }

        public string RcRoofDefaults
        {
            get { return BuildPath(RcConstructionPath, RS.SETUP_SK_CONST_ROOF_DEFAULTS); }
        }

        public string RcRoofWallDefaults
        {
            get { return BuildPath(RcConstructionPath, RS.SETUP_SK_CONST_ROOF_WALL_DEFAULTS); }
        }

        public string RcStaircaseDefaults
        {
            get { return BuildPath(RcConstructionPath, RS.SETUP_SK_CONST_STAIRCASE_DEFAULTS); }
        }

        public string RcWallDefaults
        {
            get { return BuildPath(RcConstructionPath, RS.SETUP_SK_CONST_WALL_DEFAULTS); }
        }

        #endregion
    }
}

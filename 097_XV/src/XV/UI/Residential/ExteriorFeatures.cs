/*
 * Wraps one ExteriorFeaturesSection as a writer page and passes load, clear, save and focus
 * requests on to it. On load it also records the current page, the focused page and the page's
 * visited state in the shared data and writer objects.
 */
using System.Windows.Forms;
using Core.Sys;
using Ixrerio.UI.Writer;
using XV;

namespace XV.UI.Residential {
    internal class ExteriorFeatures : XVWriterChild, IPage {
        
        #region Constructor

        /// <summary>
        /// The section is initialized with the shared data and writer before it is added, so it is
        /// ready by the time LoadData is called.
        /// </summary>
        public ExteriorFeatures(XV.XVDataRes xvData, XVWriterRes xvWrit, int pageID) {
			_type = pageID;
			_pXVData = xvData;
            _pXVWrit = xvWrit;

			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            _pExteriorFeaturesSection = new ExteriorFeaturesSection();
            _pExteriorFeaturesSection.Initialize(_pXVData, _pXVWrit);
            this.Controls.Add(_pExteriorFeaturesSection);
            
            _pExteriorFeaturesSection.TabIndex = 0;
		}

        #endregion

        #region Values

        private const int VERTICAL_BUFFER_SPACE = 4;
        private XV.XVDataRes _pXVData = null;
        private XVWriterRes _pXVWrit = null;
		private ExteriorFeaturesSection _pExteriorFeaturesSection = null;
 
		#endregion
        
        #region Override Methods
        
        public override void LoadData() {
            _pExteriorFeaturesSection.LoadData();

            // The current page depends on the mode: Features_Start in interview mode,
            // FeaturesFS_Start otherwise. The focus page and visited flag use Features_Start in
            // both modes.
            if (_pXVWrit.CurrentModeIsInterview) {
                _pXVData.CurrentPage = (int)XVData.ToolBarIDInt.Features_Start;
            } else {
                _pXVData.CurrentPage = (int)XVData.ToolBarIDInt.FeaturesFS_Start;
            }

			_pXVWrit.PutFocusPageID((int)XVData.ToolBarIDInt.Features_Start);
			_pXVData.PutPageVisitedInInterview((int)XVData.ToolBarIDInt.Features_Start, true);
        }

        public override void ClearData() {
            _pExteriorFeaturesSection.ClearData();
        }

        public override void SaveData(bool clearPicklists) {
            using (new WaitIndicator()) {
                _pExteriorFeaturesSection.SaveData(clearPicklists);
            }
        }

        public override void SetFocus() {
            if (_pXVWrit.FocusSection == null) {
                _pExteriorFeaturesSection.SetFocus();
            } else {
                Control c = _pXVWrit.FocusSection;
                bool handled = false;

                // If the writer's remembered focus section has the same type as this page's
                // section, focus returns to the control within it. Any other remembered section,
                // or none, gives the section its default focus.
                if (c.GetType() == _pExteriorFeaturesSection.GetType()) {
                    handled = true;
                    _pExteriorFeaturesSection.SetFocusControl();
                }

                if (!handled) {
                    _pExteriorFeaturesSection.SetFocus();
                }
            }
        }

        #region Validation

        public override PageErrorInfo ValidatePage() {
            PageErrorInfo info = null;
            PageErrorInfo section = null;

            info = AddPageErrorInfo(info, section);

            return info;
        }

        /// <summary>
        /// Merges a section's errors into the page result. A null section leaves info unchanged,
        /// the first non-null section becomes the result, and later sections are appended to it.
        /// </summary>
        private PageErrorInfo AddPageErrorInfo(PageErrorInfo info, PageErrorInfo section) {
            if (section != null) {
                if (info == null) {
                    info = section;
                } else {
                    info.AddToList(section);
                }
            }
            return info;
        }

        #endregion

        #endregion
    }
}

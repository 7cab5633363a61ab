/*
 * Builds the exterior interview page out of section controls and passes load, clear, save, focus
 * and validation calls on to them. The roof, wall construction and wall materials sections are
 * created only when the data is residential. The doors, windows and garage/decks/patios sections
 * are always created. Every public method checks IsResidential before touching the optional
 * sections, because those fields stay null otherwise. Validation merges the error info from each
 * section into one result.
 */
using System;
using System.Windows.Forms;
using Core.Busi;
using Core.Data;
using Core.Sys;
using Core.UI;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.XVRes;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Writer;

namespace XV.UI.Residential
{
    internal class ExteriorPage : XVWriterChild, IPage
    {
        private XVDataRes _pXVData;
        private XVWriterRes _pXVWrit;

        private RoofSection _pRoofSection;
        private ExteriorWallConstructionSection _pExteriorWallConstructionSection;
        private ExteriorWallMaterialsSection _pExteriorWallMaterialsSection;
        private ResListItemSection _pExteriorDoorsSection;
        private WindowsSection _pWindowsSection;
        private GarageDecksPatiosSection _pGarageDecksPatiosSection;

        private Boolean _firstTime;

        /// <summary>
        /// Each section is created and given the shared data and writer objects before it is added
        /// to Controls. Tab order is set last, once every section exists.
        /// </summary>
        public ExteriorPage(XVDataRes xvData, XVWriterRes xvWrit)
            : base()
        {
            _type = (int)XVWriterRes.ToolBarIDResInt.Exterior;

            _pXVData = xvData;
            _pXVWrit = xvWrit;
            _firstTime = true;

            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // When the data is not residential, the roof and both wall section fields are never
            // assigned and stay null, so later methods guard them with the same check.
            if (_pXVData.IsResidential)
            {
                _pRoofSection = new RoofSection();
                _pRoofSection.Initialize(_pXVData, _pXVWrit);

                _pExteriorWallConstructionSection = new ExteriorWallConstructionSection();
                _pExteriorWallConstructionSection.Initialize(_pXVData, _pXVWrit);

                _pExteriorWallMaterialsSection = new ExteriorWallMaterialsSection();
                _pExteriorWallMaterialsSection.Initialize(_pXVData, _pXVWrit);

                Controls.Add(_pRoofSection);
                Controls.Add(_pExteriorWallConstructionSection);
                Controls.Add(_pExteriorWallMaterialsSection);
            }

            _pExteriorDoorsSection = new ResListItemSection();
            // The doors section is a general list-item section, set up here by a question section,
            // a resource key and two flags rather than by a type of its own.
            _pExteriorDoorsSection.Initialize(_pXVData, _pXVWrit, XVDataRes.ResQuestSection.ExteriorDoorsAndWindows, XVRS.EXTERIOR_DOORS, true, true);

            _pWindowsSection = new WindowsSection();
            _pWindowsSection.Initialize(_pXVData, _pXVWrit);

            _pGarageDecksPatiosSection = new GarageDecksPatiosSection();
            _pGarageDecksPatiosSection.Initialize(_pXVData, _pXVWrit);

            Controls.Add(_pExteriorDoorsSection);
            Controls.Add(_pWindowsSection);
            Controls.Add(_pGarageDecksPatiosSection);

            SetTabOrders();
        }

        /// <summary>
        /// Tab indexes follow the order of the sections on the page. Without the residential
        /// sections, the remaining three start at 0 instead of 3.
        /// </summary>
        private void SetTabOrders()
        {
            if (_pXVData.IsResidential)
            {
                _pRoofSection.TabIndex = 0;
                _pExteriorWallConstructionSection.TabIndex = 1;
                _pExteriorWallMaterialsSection.TabIndex = 2;
                _pExteriorDoorsSection.TabIndex = 3;
                _pWindowsSection.TabIndex = 4;
                _pGarageDecksPatiosSection.TabIndex = 5;
            }
            else
            {
                _pExteriorDoorsSection.TabIndex = 0;
                _pWindowsSection.TabIndex = 1;
                _pGarageDecksPatiosSection.TabIndex = 2;
            }
        }

        /// <summary>
        /// Loads the optional sections first and the always-present ones after them, then records
        /// the page and moves focus.
        /// </summary>
        public override void LoadData()
        {
            if (_firstTime)
            {
                _firstTime = false;
            }

            if (_pXVData.IsResidential)
            {
                _pRoofSection.LoadData();
                _pExteriorWallConstructionSection.LoadData();
                _pExteriorWallMaterialsSection.LoadData();
            }

            _pExteriorDoorsSection.LoadData();
            _pWindowsSection.LoadData();
            _pGarageDecksPatiosSection.LoadData();

            // The same page ID 2 is recorded as the current page, the focus page and a visited
            // page, and ValidatePage passes 2 to each section.
            _pXVData.CurrentPage = 2;
            _pXVWrit.PutFocusPageID(2);
            _pXVData.PutPageVisitedInInterview(2, true);

            SetFocus();
        }

        public override void ClearData()
        {
            if (_pXVData.IsResidential)
            {
                _pRoofSection.ClearData();
                _pExteriorWallConstructionSection.ClearData();
                _pExteriorWallMaterialsSection.ClearData();
            }

            _pExteriorDoorsSection.ClearData();
            _pWindowsSection.ClearData();
        }

        /// <summary>
        /// Condo pages put focus on the doors section control itself; all other pages call the roof
        /// section's own SetFocus.
        /// </summary>
        public override void SetFocus()
        {
            if (_pXVData.IsCondoBWI)
            {
                _pExteriorDoorsSection.Focus();
            }
            else
            {
                _pRoofSection.SetFocus();
            }
        }

        /// <summary>
        /// Saves in the same order as LoadData and passes clearPicklists through, so each section
        /// decides whether to empty its picklists after writing its answers.
        /// </summary>
        public override void SaveData(Boolean clearPicklists)
        {
            if (_pXVData.IsResidential)
            {
                _pRoofSection.SaveData(clearPicklists);
                _pExteriorWallConstructionSection.SaveData(clearPicklists);
                _pExteriorWallMaterialsSection.SaveData(clearPicklists);
            }

            _pExteriorDoorsSection.SaveData(clearPicklists);
            _pWindowsSection.SaveData(clearPicklists);
            _pGarageDecksPatiosSection.SaveData(clearPicklists);
        }

        /// <summary>
        /// Sections are checked in page order and their results merged by AddPageErrorInfo. The
        /// first section to report supplies the returned object and later reports are appended to
        /// its list. A null return means no section reported anything.
        /// </summary>
        public override PageErrorInfo ValidatePage()
        {
            PageErrorInfo pageErrorInfo = null;

            PageErrorInfo section;
            PageErrorInfo extErrInfo1 = null;
            PageErrorInfo extErrInfo2 = null;

            if (_pXVData.IsResidential)
            {
                extErrInfo1 = _pRoofSection.ValidatePage(2);

                pageErrorInfo = AddPageErrorInfo(pageErrorInfo, extErrInfo1);

                section = _pExteriorWallConstructionSection.ValidatePage(2);

                pageErrorInfo = AddPageErrorInfo(pageErrorInfo, section);

                extErrInfo2 = _pExteriorWallMaterialsSection.ValidatePage(2);

                pageErrorInfo = AddPageErrorInfo(pageErrorInfo, extErrInfo2);
            }

            PageErrorInfo extErrInfo3 = _pWindowsSection.ValidatePage(2);

            pageErrorInfo = AddPageErrorInfo(pageErrorInfo, extErrInfo3);

            PageErrorInfo extErrInfo4 = _pGarageDecksPatiosSection.ValidatePage(2);

            pageErrorInfo = AddPageErrorInfo(pageErrorInfo, extErrInfo4);

            return pageErrorInfo;
        }
        /// <summary>
        /// Worked example: with info null and section A, this returns A; a later call with B runs
        /// A.AddToList(B) and returns A again; a null section returns info unchanged.
        /// </summary>
        private PageErrorInfo AddPageErrorInfo(PageErrorInfo info, PageErrorInfo section)
        {
            if (section != null)
            {
                if (info == null)
                {
                    info = section;
                }
                else
                {
                    info.AddToList(section);
                }
            }

            return info;
        }
    }
}

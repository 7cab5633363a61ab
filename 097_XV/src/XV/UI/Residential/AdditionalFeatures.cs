/*
 * Hosts the residential additional-features page, built from up to six stacked sections:
 * additional features, pools and spas, alternative energy, user-defined features, handicap access,
 * and a detached-structure section that exists only when the estimate is not a BWI condo.
 * LoadData, ClearData and SaveData each pass the call to the sections in that order and skip the
 * detached section when it is null. LoadData also records which toolbar page is current, and that
 * choice depends on whether the writer is in interview mode. Focus goes to the additional-features
 * section, and its stored focused control is restored when that section was the last one focused.
 */
using System.Data.SqlClient;
using System.Windows.Forms;
using Core.Data;
using Core.Sys;
using Core.UI;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.UI.Global;
using Ixrerio.UI.Low;
using Ixrerio.UI.Print;
using Ixrerio.UI.Writer;
using XV;
using XV.UI;
using XV.UI.Residential;

namespace XV.UI.Residential
{
    class AdditionalFeatures : XVWriterChild, IPage
    {
        private const int VERTICAL_BUFFER_SPACE = 4;

        private XV.XVDataRes _pXVData;
        private XVWriterRes _pXVWrit;
        private AdditionalFeaturesSection _pAdditionalFeaturesSection;
        private ResListItemSection _pPoolsAndSpasSection;
        private ResListItemSection _pAlternativeEnergySection;
        private UserDefinedFeatureSection _pUserDefinedFeatureSection;
        private ResListItemSection _pHandicapAccessSection;
        private DetachedStructureSection _pDetachedStructureSection; 
        /// <summary>
        /// Read once in the constructor from IsCondoBWI alone, so it decides whether the
        /// detached-structure section is created at all.
        /// </summary>
        private bool _isCondo;

        public AdditionalFeatures(XVDataRes xvData, XVWriterRes xvWrit, int pageID)
        {
            this._type = pageID;

            _pXVData = xvData;
            _pXVWrit = xvWrit;

            _isCondo = _pXVData.IsCondoBWI;

            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // Additional Features Section
            _pAdditionalFeaturesSection = new AdditionalFeaturesSection();
            _pAdditionalFeaturesSection.Initialize(_pXVData, _pXVWrit);
            
            // Poold And Spas Section
            _pPoolsAndSpasSection = new ResListItemSection();
            _pPoolsAndSpasSection.Initialize(_pXVData, _pXVWrit, XVDataRes.ResQuestSection.PoolsAndSpas, XVRS.POOLS_AND_SPAS, true, true );
            
            // Alternative Energy Section
            _pAlternativeEnergySection = new ResListItemSection();
            _pAlternativeEnergySection.Initialize(_pXVData, _pXVWrit, XVDataRes.ResQuestSection.AlternativeEnergy, XVRS.ALTERNATIVE_ENERGY, true, true );

            // User Defined Feature Section
            _pUserDefinedFeatureSection = new UserDefinedFeatureSection();
            _pUserDefinedFeatureSection.Initialize(_pXVData, _pXVWrit);
            
            //Handicap Access Features Section
            _pHandicapAccessSection = new ResListItemSection();
            _pHandicapAccessSection.Initialize(_pXVData, _pXVWrit, XVDataRes.ResQuestSection.HandicapAccess, XVRS.HANDICAP_ACCESS, true, true);

            //Detached Structure
            if (!_isCondo)
            {
                _pDetachedStructureSection = new DetachedStructureSection();
                _pDetachedStructureSection.Initialize(_pXVData, _pXVWrit);
            }

            //Allow Negative User Defined Features for Residential and Condiminium Models
            bool allowNegative = _pXVData.IsResidential       && _pXVData.Settings.ResAllowNegativeUserDefinedFeatures ||
                                 (_pXVData.IsCondoBWI || _pXVData.IsCondoAB) && _pXVData.Settings.CndAllowNegativeUserDefinedFeatures;
            _pUserDefinedFeatureSection._userDefinedFeature.AllowNegative = allowNegative;

            //Add Sections to Control
            this.Controls.Add( _pAdditionalFeaturesSection );
            this.Controls.Add( _pPoolsAndSpasSection );
            this.Controls.Add( _pAlternativeEnergySection );
            this.Controls.Add( _pUserDefinedFeatureSection );
            this.Controls.Add( _pHandicapAccessSection );
            if (_pDetachedStructureSection != null)
            {
                this.Controls.Add(_pDetachedStructureSection);
            }

            // Set TabIndexes
            _pAdditionalFeaturesSection.TabIndex  = 0;
            _pPoolsAndSpasSection.TabIndex        = 1;
            _pAlternativeEnergySection.TabIndex   = 2;
            _pUserDefinedFeatureSection.TabIndex  = 3;
            _pHandicapAccessSection.TabIndex      = 4;

            if (_pDetachedStructureSection != null)
            {
                _pDetachedStructureSection.TabIndex = 5;
            }
        }

        public override void LoadData()
        {
            _pAdditionalFeaturesSection.LoadData();
            _pPoolsAndSpasSection.LoadData();
            _pAlternativeEnergySection.LoadData();
            _pUserDefinedFeatureSection.LoadData();
            _pHandicapAccessSection.LoadData();
            if (_pDetachedStructureSection != null)
            {
                // The section is only created when _isCondo is false, so this line sets it
                // visible.
                _pDetachedStructureSection.Visible = !_isCondo;
                _pDetachedStructureSection.LoadData();
            }

            // Interview mode and the other mode record different current-page IDs.
            if (_pXVWrit.CurrentModeIsInterview)
            {
                _pXVData.CurrentPage = (int)XVData.ToolBarIDInt.AdditionalFeatures;
            }
            else
            {
                _pXVData.CurrentPage = (int)XVData.ToolBarIDInt.AdditionalFeaturesFS;
            }
            // The focus page ID and the visited flag use the interview AdditionalFeatures ID in
            // both modes, unlike CurrentPage above.
            _pXVWrit.PutFocusPageID( (int)XVData.ToolBarIDInt.AdditionalFeatures );
            _pXVData.PutPageVisitedInInterview((int)XVData.ToolBarIDInt.AdditionalFeatures, true); 

        }

        // ClearData
        //
        public override void ClearData()
        {
            _pAdditionalFeaturesSection.ClearData();
            _pPoolsAndSpasSection.ClearData();
            _pAlternativeEnergySection.ClearData();
            _pUserDefinedFeatureSection.ClearData();
            _pHandicapAccessSection.ClearData();
            if (_pDetachedStructureSection != null)
            {
                _pDetachedStructureSection.Visible = !_isCondo;
                _pDetachedStructureSection.ClearData();
            }
        }
        public override void SaveData(bool clearPicklists)
        {
            // A single wait indicator covers all section saves; each section receives the same
            // clearPicklists flag.
            using (new WaitIndicator())
            {
                _pAdditionalFeaturesSection.SaveData(clearPicklists);
                _pPoolsAndSpasSection.SaveData(clearPicklists);
                _pAlternativeEnergySection.SaveData(clearPicklists);
                _pUserDefinedFeatureSection.SaveData(clearPicklists);
                _pHandicapAccessSection.SaveData(clearPicklists);
                if (_pDetachedStructureSection != null)
                {
                    _pDetachedStructureSection.Visible = !_isCondo;
                    _pDetachedStructureSection.SaveData(clearPicklists);
                }
            }
        }
        public override void SetFocus()
        {
            // With no recorded focus section, the additional-features picklist gets focus.
            if ( _pXVWrit.FocusSection == null )
            {
                _pAdditionalFeaturesSection.SetFocus();
                return;
            }

            Control pSection = _pXVWrit.FocusSection;

            // This compares runtime types, not instances, so any recorded section of the
            // AdditionalFeaturesSection type restores its named control; any other section falls
            // through to focusing the picklist.
            if ( pSection.GetType() == _pAdditionalFeaturesSection.GetType() )
            {
                _pAdditionalFeaturesSection.SetFocusControl();
                return;
            }

            _pAdditionalFeaturesSection.SetFocus();
        }

        public override PageErrorInfo ValidatePage()
        {
            PageErrorInfo info = null;
 
            PageErrorInfo questSection = null;

            PageErrorInfo pklSection = null;
             
            PageErrorInfo additFeature = null;

            info = AddPageErrorInfo(info, questSection);
            info = AddPageErrorInfo(info, pklSection);
            info = AddPageErrorInfo(info, additFeature);

            return info;
        }

        /// <summary>
        /// Merges a section's errors into the running result: the first non-null section becomes
        /// the result itself, later ones are appended to it with AddToList, and null sections leave
        /// the result unchanged.
        /// </summary>
        private PageErrorInfo AddPageErrorInfo(PageErrorInfo info, PageErrorInfo section)
        {
            if(section != null)
            {
                if(info == null)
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

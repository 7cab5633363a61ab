using System;
using Ixrerio.Data.ClaimDoc;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc
{
    // This class encapsulates all of the Data associated with a single instance
    // of a physical damage appraisal.  All of the calculated data and all of
    // the miscellaneous information as well.  
    //
    // All assignment and peering operations create a complete (and separate)
    // copy of the Data.
    [ClassCertified( NoMonetaryCalculations = true )]
    public class XVDoc : ProjectDoc
    {
        /// <summary>
        /// Each sub-document is created on first read of its property and cached here; a null field
        /// only means it has not been touched yet.
        /// </summary>
        private XVUIDoc _UI;
        private XVAddFeaturesDoc _addFeatures;
        private XVAdditionsDoc _additions;
        private XTSettingsDoc _xtSettings;
        private XVYearBuiltsDoc _yearBuilts;
        private XVFireplacesDoc _fireplaces;
        private XVSecondaryOccupanciesDoc _secondaryOccupancies;
        private XVAsBuiltDoc _asBuiltDoc;
        private XVBalconiesDoc _balconies;
        private XVAuxiliaryStructuresDoc _auxiliaryStructures;
        private XVWindowsDoc _windowsDoc;
        private XVSqFtDetailsDoc _sqFtDetailsDoc;

        /// <summary>
        /// Constructor
        /// </summary>
        public XVDoc( ) { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="peer">the doc to clone</param>
        public XVDoc( [NotNull] XVDoc peer ) : base( peer )
        {
        }

        /// <summary>
        /// assigns the Data from the other Doc to this Doc.
        /// </summary>
        /// <param name="peer"></param>
        public void Assign( [NotNull] XVDoc peer )
        {
            base.Assign( peer );
        }

        /// <summary>
        /// Drops every cached sub-document so the next property read builds a fresh wrapper over
        /// the current XML. Any field added above must also be cleared here, or it would keep
        /// pointing at stale data.
        /// </summary>
        protected override void DestroySubElements( )
        {
            _UI = null;
            _addFeatures = null;
            _additions = null;
            _xtSettings = null;
            _yearBuilts = null;
            _fireplaces = null;
            _secondaryOccupancies = null;
            _asBuiltDoc = null;
            _balconies = null;
            _auxiliaryStructures = null;
            _windowsDoc = null;
            _sqFtDetailsDoc = null;
        }

        /// <summary>
        /// The UI Doc
        /// </summary>
        [NotNull]
        public XVUIDoc UI
        {
            get
            {
                // Lazy creation means reading the property never returns null, which is what the
                // NotNull contract on the property relies on.
                if( _UI == null )
                {
                    _UI = new XVUIDoc( this );
                }
                return _UI;
            }
            set
            {
                // The setter copies the data of value into the existing child rather than
                // replacing the reference, so the caller's object stays separate from this
                // document.
                this.UI.Assign( value );
            }
        }

        /// <summary>
        /// The add features doc
        /// </summary>
        [NotNull]
        public XVAddFeaturesDoc AddFeatures
        {
            get
            {
                if( _addFeatures == null )
                {
                    _addFeatures = new XVAddFeaturesDoc( this );
                }
                return _addFeatures;
            }
        }

        /// <summary>
        /// The additions doc
        /// </summary>
        [NotNull]
        public XVAdditionsDoc Additions
        {
            get
            {
                if( _additions == null )
                {
                    _additions = new XVAdditionsDoc( this );
                }
                return _additions;
            }

            // Like every setter here, this assigns into the cached child, so later changes to
            // value are not seen by this document.
            set
            {
                this.Additions.Assign( value );
            }
        }

        /// <summary>
        /// The XTSettings Doc
        /// </summary>
        [NotNull]
        public XTSettingsDoc XTSettings
        {
            get
            {
                if( _xtSettings == null )
                {
                    _xtSettings = new XTSettingsDoc( this );
                }
                return _xtSettings;
            }

            set
            {
                this.XTSettings.Assign( value );
            }
        }

        /// <summary>
        /// The Year Built Doc
        /// </summary>
        [NotNull]
        public XVYearBuiltsDoc YearBuilts
        {
            get
            {
                if( _yearBuilts == null )
                {
                    _yearBuilts = new XVYearBuiltsDoc( this );
                }
                return _yearBuilts;
            }
        }

        /// <summary>
        /// the Fireplaces Doc
        /// </summary>
        [NotNull]
        public XVFireplacesDoc Fireplaces
        {
            get
            {
                if( _fireplaces == null )
                {
                    _fireplaces = new XVFireplacesDoc( this );
                }
                return _fireplaces;
            }
        }

        /// <summary>
        /// Secondary Occupancies
        /// </summary>
        [NotNull]
        public XVSecondaryOccupanciesDoc SecondaryOccupancies
        {
            get
            {
                if( _secondaryOccupancies == null )
                {
                    _secondaryOccupancies = new XVSecondaryOccupanciesDoc( this );
                }
                return _secondaryOccupancies;
            }
            set
            {
                this.SecondaryOccupancies.Assign( value );
            }
        }

        /// <summary>
        /// as built doc
        /// </summary>
        [NotNull]
        public XVAsBuiltDoc AsBuiltDoc
        {
            get
            {
                if( _asBuiltDoc == null )
                {
                    _asBuiltDoc = new XVAsBuiltDoc( this );
                }
                return _asBuiltDoc;
            }
            set
            {
                this.AsBuiltDoc.Assign( value );
            }
        }
        
        /// <summary>
        /// Balconies
        /// </summary>
        [NotNull]
        public XVBalconiesDoc Balconies
        {
            get
            {
                if( _balconies == null )
                {
                    _balconies = new XVBalconiesDoc( this );
                }
                return _balconies;
            }
            set
            {
                this.Balconies.Assign( value );
            }
        }

        /// <summary>
        /// Auxiliary Structures
        /// </summary>
        [NotNull]
        public XVAuxiliaryStructuresDoc AuxiliaryStructures
        {
            get
            {
                if( _auxiliaryStructures == null )
                {
                    _auxiliaryStructures = new XVAuxiliaryStructuresDoc( this );
                }
                return _auxiliaryStructures;
            }
            set 
            {
                this.AuxiliaryStructures.Assign( value );
            }
        }

        /// <summary>
        /// Windows Doc
        /// </summary>
        [NotNull]
        public XVWindowsDoc XVWindows
        {
            get
            {
                if( _windowsDoc == null )
                {
                    _windowsDoc = new XVWindowsDoc( this );
                }
                return _windowsDoc;
            }
        }

        /// <summary>
        /// Square Feet details
        /// </summary>
        [NotNull]
        public XVSqFtDetailsDoc XVSqFtDetails
        {
            get
            {
                if( _sqFtDetailsDoc == null )
                {
                    _sqFtDetailsDoc = new XVSqFtDetailsDoc( this );
                }
                return _sqFtDetailsDoc;
            }
        }

 
        /// <summary>
        /// Check is the converted tag exists
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public bool CheckConvertedTagExists( String tag )
        {
            // Thin public wrapper that exposes the protected base check to callers outside the
            // class hierarchy.
            return ConvertedTagExists( tag );
        }

        /// <summary>
        /// Sets the converted tag
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="val"></param>
        public void SetConvertedTagExists( String tag, bool val )
        {
            SetConvertedTag( tag, val );
        }

        /// <summary>
        /// Creates a Valuation Doc given a projDoc.
        /// </summary>
        /// <param name="projDoc">the source project doc</param>
        /// <returns>The a new valuation Doc</returns>
        public static XVDoc NewFromProjDoc( [NotNull] ProjectDoc projDoc )
        {
            // The new document starts empty and then takes its data from projDoc through
            // CloneReferenceFrom; the source document itself is not returned or changed by this
            // method.
            XVDoc retDoc = new XVDoc();
            retDoc.CloneReferenceFrom( projDoc );
            return retDoc;
        }

        /// <summary>
        /// Property for the "Estimate: Convert Notify Uerr" tag
        /// Dictates whether the "Estimate: Convert" user notification
        /// a valuation project is being converted to an XT needs to 
        /// be displayed the next time the project is opened in ClaimXperience. 
        /// If the setting is False, then no notification is necessary.
        /// </summary>
        public bool ConvertTagValuationConvertNotify
        {
            get
            {
                // The flag counts as set only when the converted tag is present; when the tag is
                // absent the getter reads false.
                return CheckConvertedTagExists( CONVERT_TAG_VALUATION_CONVERT_NOTIFY );
            }
            set
            {
                SetConvertedTagExists( CONVERT_TAG_VALUATION_CONVERT_NOTIFY, value );
            }
        }
    }
}

/*
 * Lets the user pick a new labor minimum for each item in a global estimate change. The option
 * list is built once from EstData with a "reset to defaults" row added in front. For each item,
 * the current minimum's code is shown and the combo index is moved to the row whose RefID matches
 * ChangeItems.NewLaborMinimumRefID. Picking a row stores its RefID in ChangeItems, and committing
 * applies it to the item before the base commit runs.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Core.MP.Model;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.GlobalChanges.Model
{
    public class PV_LaborMinimumModel : PVBaseModel
    {
        #region Ctor

        public PV_LaborMinimumModel( GlobalEstChangesItems items )
            : base( items )
        {
            Init();
        }

        #endregion Ctor

        #region Initialization

        private void Init()
        {
            // This row is inserted at index 0 after the list is built, so it always comes first;
            // its RefID is matched like any other row.
            var defVal = new LaborMinimumOptionRow( RS.RESET_TO_DEFAULTS, 0, -1, false, "" );

            LaborMinimumList = new ObservableCollection<LaborMinimumOptionRow>();

            int selection;

            // The selection index this call returns is not used; the combo position is set per
            // item in SetNewLaborMinimumComboToCurrent.
            EstData.BuildLaborMinimumOptions( LaborMinimumList, null, null, null, out selection, true );

            LaborMinimumList.Insert( 0, defVal );

            OldLaborMinimumText = RS.OLD_LABOR_MINIMUM;
            NewLaborMinimumText = RS.NEW_LABOR_MINIMUM;

            LaborMinimumHeading = RS.LABOR_MINIMUM;
        }
        #endregion Initialization

        #region Properties
        internal string LaborMinimumHeading
        {
            get { return _laborMinimumHeading; }
            set
            {
                _laborMinimumHeading = value;
                OnChange( "LaborMinimumHeading" );
            }
        }

        internal string OldLaborMinimumText
        {
            get { return _oldLaborMinimumText; }
            set
            {
                _oldLaborMinimumText = value;
                OnChange( "OldLaborMinimumText" );
            }
        }

        internal string OldLaborMinimumValue
        {
            get { return _oldLaborMinimumValue; }
            set
            {
                _oldLaborMinimumValue = value;
                OnChange( "OldLaborMinimumValue" );
            }
        }

        internal string NewLaborMinimumText
        {
            get { return _newLaborMinimumText; }
            set
            {
                _newLaborMinimumText = value;
                OnChange( "NewLaborMinimumText" );
            }
        }

        internal LaborMinimumOptionRow SelectedLaborMinimum
        {
            get { return _selectedLaborMinimum; }
            set
            {
                _selectedLaborMinimum = value;
                LaborMinimumChanged();
                OnChange( "SelectedLaborMinimum" );
            }
        }

        internal int SelectedLaborMinimumIndex
        {
            get { return _selectedLaborMinimumIndex; }
            set
            {
                _selectedLaborMinimumIndex = value;
                OnChange( "SelectedLaborMinimumIndex" );
            }
        }

        internal ObservableCollection<LaborMinimumOptionRow> LaborMinimumList
        {
            get { return _laborMinimumList; }
            set
            {
                _laborMinimumList = value;
            }
        }

        #endregion Properties

        #region Methods

        private void LaborMinimumChanged()
        {
            // A null selection, for example while the combo is being rebound, leaves the chosen
            // RefID in ChangeItems unchanged.
            if ( SelectedLaborMinimum != null )
            {
                ChangeItems.NewLaborMinimumRefID = SelectedLaborMinimum.RefID;
            }
        }

        #endregion Methods

        #region Overrides
        protected override void CommitChangesForCurrentItem()
        {
            // The labor minimum change must be applied to the item before the base commit runs.
            ChangeItems.MakeLaborMinimumChangesForCurrentItem();
            base.CommitChangesForCurrentItem();
        }

        protected override void SetFieldsForCurrentItem()
        {
            base.SetFieldsForCurrentItem();

            MinimumDoc currMin;

            // If the lookup fails, OldLaborMinimumValue is left as it was for the previous item.
            if ( EstData.Get( ChangeItems.CurrentLaborMinimumRefID, out currMin ) )
            {
                OldLaborMinimumValue = currMin.CatSelCode;
            }

            SetNewLaborMinimumComboToCurrent();
        }

        private void SetNewLaborMinimumComboToCurrent()
        {
            // Linear search by RefID that takes the first match. If no row matches, the index
            // stays where it was. Only the index is set here, not SelectedLaborMinimum.
            for ( int i = 0 ; i < LaborMinimumList.Count ; i++ )
            {
                if ( LaborMinimumList[ i ].RefID == ChangeItems.NewLaborMinimumRefID )
                {
                    SelectedLaborMinimumIndex = i;
                    return;
                }
            }
        }

        #endregion Overrides

        #region Members

        private string _laborMinimumHeading;
        private string _oldLaborMinimumText;
        private string _oldLaborMinimumValue;
        private string _newLaborMinimumText;
        private ObservableCollection<LaborMinimumOptionRow> _laborMinimumList;
        private LaborMinimumOptionRow _selectedLaborMinimum;
        private int _selectedLaborMinimumIndex;

        #endregion Members
    }
}

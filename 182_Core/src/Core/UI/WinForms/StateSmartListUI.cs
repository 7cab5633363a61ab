/*
 * Shows a tabbed dialog for picking one state, province or county. It has an all-countries tab
 * plus two country tabs, and the address format decides which two. Initialize drives it: it stores
 * the format, builds and fills every tab, sets the title, opens a starting tab through InitForm
 * and then selects the given code. Each tab is a SmartList3 built on the same three columns, with
 * its editing buttons and clipboard options removed and its rows taken from State's country data.
 * SelectedState and SelectedCountry read the single selected row back by column position, so they
 * depend on the column order AddCommonColumns sets.
 */
using System;
using System.Data;
using System.Drawing;

using Core.Sys;
using Core.Data;
using Core.Data.Res;
using Core.UI.Extended;
using Core.MP.Model;

namespace Core.UI.WinForms
{
	/// <summary>
	/// Smart List used to pick US, Canadian, British or Irish states
	/// </summary>
	public class StateSmartListUI : SmartListDialog
	{
		/// <summary>
		/// Initialize sets this before any tab is built, because AddSmartLists and
		/// FillSmartListForCountry both branch on it.
		/// </summary>
		private AddressFormats _format;

		/// <summary>
		/// get/set the selected state based on the smart list which is 
		/// used to select the state.
		/// </summary>
		public string SelectedState 
		{ 
			get
			{
				// A code is returned only when exactly one row is selected; no selection or
				// several rows give an empty string. Column 0 is the code column.
				if( CurrentSmartList.SelectedRowsCount == 1 )
				{
					return CurrentSmartList.GetSelectedRows()[0][0].ToString();
				}
				return "";
			}
			set
			{
				CurrentSmartList.SelectRows( new string[] {value} );
			}
		}

		/// <summary>
		/// get the selected country that is chosen in the smart list
		/// </summary>
		public CountryType SelectedCountry
		{
			get
			{
				// No selection or more than one selected row gives CountryType.UNKNOWN.
				if( CurrentSmartList.SelectedRowsCount == 1 )
				{
					// Column 2 is the hidden country column, which AddRows fills with each row's
					// CountryType.
					return (CountryType)CurrentSmartList.GetSelectedRows()[0][2];
				}
				return CountryType.UNKNOWN;
			}
		}
		
		#region Form Designer code
		/// <summary> 
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// StateSmartListUI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(354, 266);
			this.Name = "StateSmartListUI";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Create the statelist for US and Canadian states
		/// </summary>
		public StateSmartListUI() : base( DialogIDEnum.VarCountySL )
		{
			InitializeComponent();
			ReplaceLanguage(  );
		}

		/// <summary>
		/// Initialize the state smart list
		/// </summary>
		/// <param name="country">the selected country</param>
		/// <param name="state">the state to select or blank</param>
		/// <param name="flags">SmartListModel flags to set</param>
        /// <param name="format">format data is needed in</param>
		public void Initialize( CountryType country, string state, SmartListModel.SLFlags flags, AddressFormats format )
		{
			// This must come before AddSmartLists, which reads _format to choose the country tabs
			// and the filter for the all-countries tab.
			this._format = format;
			AddSmartLists( flags );

			// The title reads "state" only for AddressFormats.NorthAmerica; every other format uses the
			// county title.
			Text = format == AddressFormats.NorthAmerica ? RS.SUITE_STATE_SL : RS.SUITE_COUNTY_SL;
			// idx stays 0, the all-countries tab, for any country the switch does not name, such
			// as UNKNOWN. USA gives 1 and CANADA gives 2, the positions at which their tabs are
			// added.
			int idx = 0;
			switch( country )
			{
				case CountryType.USA: 
					idx = 1; 
					break;
				case CountryType.CANADA:        
					idx = 2; 
					break;
                case CountryType.UK: 
					idx = 1; 
					break;
				case CountryType.IRELAND:       
					idx = 2; 
					break;
			}
			InitForm( idx );

			// A null or empty state skips selection; any other value is selected in the tab
			// InitForm opened.
			if( ! string.IsNullOrEmpty( state ) )
			{
				CurrentSmartList.SelectRows( new string[]{state} );
			}
		}

		private void AddSmartLists( SmartListModel.SLFlags flags )
		{
			// NoSpine is added to every tab whatever flags the caller passed, since |= can only
			// set bits.
			flags |= SmartListModel.SLFlags.NoSpine;

			// One column array is built and passed to every tab, so all tabs have the same column
			// order.
			SmartListColumn[] cols = AddCommonColumns();

			SmartList3 slAll = new SmartList3();
			slAll.UseNewMenuStrips = true;
			slAll.Initialize( CoreState, SmartListIDEnum.XM8AllStateID, cols );
			slAll.Flags |= flags;	
			SetUpCommonSmartListItems( slAll );
			// CountryType.UNKNOWN makes FillSmartListForCountry load every country allowed by the
			// current format into this tab.
			FillSmartListForCountry( slAll, CountryType.UNKNOWN );
			Add( slAll, 0, RS.STATE_SL_ALL ); 

			// Only two of the four country tabs are ever added: positions 1 and 2 for NorthAmerica
			// and 3 and 4 for any other format. Position 0 is always the all-countries tab.
			if ( this._format == AddressFormats.NorthAmerica) 
			{
				SmartList3 sl_US = new SmartList3();
				sl_US.UseNewMenuStrips = true;
				sl_US.Initialize( CoreState, SmartListIDEnum.XM8USStateID, cols );
				sl_US.Flags |= flags;
				SetUpCommonSmartListItems( sl_US );
				FillSmartListForCountry( sl_US, CountryType.USA );

				SmartList3 sl_CA = new SmartList3();
				sl_CA.UseNewMenuStrips = true;
				sl_CA.Initialize( CoreState, SmartListIDEnum.XM8CanadaStateID, cols );
				sl_CA.Flags |= flags;
				SetUpCommonSmartListItems( sl_CA );
				FillSmartListForCountry( sl_CA, CountryType.CANADA );

				Add( sl_US, 1, Country.GetName( CountryType.USA ) );
				Add( sl_CA, 2, Country.GetName( CountryType.CANADA ) );
			}
			else
			{
				SmartList3 sl_UK = new SmartList3();
				sl_UK.UseNewMenuStrips = true;
				sl_UK.Initialize( CoreState, SmartListIDEnum.Xm8EnglandStateID, cols );
				sl_UK.Flags |= flags;
				SetUpCommonSmartListItems( sl_UK );
				FillSmartListForCountry( sl_UK, CountryType.UK );

				SmartList3 sl_IE = new SmartList3();
				sl_IE.UseNewMenuStrips = true;
				sl_IE.Initialize( CoreState, SmartListIDEnum.Xm8IrelandStateID, cols );
				sl_IE.Flags |= flags;
				SetUpCommonSmartListItems( sl_IE );
				FillSmartListForCountry( sl_IE, CountryType.IRELAND );

				Add( sl_UK, 3, Country.GetName( CountryType.UK ) );
				Add( sl_IE, 4, Country.GetName( CountryType.IRELAND ) );
			}
		}

		private static SmartListColumn[] AddCommonColumns()
		{
			// The order fixes the indexes the properties read: code at 0, name at 1 and country at
			// 2. The country column is Int32, hidden and 1 wide.
			return( new SmartListColumn[]
						{
							new SmartListColumn( "code", RS.SUITE_ABBREV, 85, true ),
							new SmartListColumn( "name", RS.SUITE_NAME,  140, true ),
							new SmartListColumn( "country", "", 1, DataType.Int32,
							false, ColumnStyleEnum.Hidden ) 
						});
		}

		private static void SetUpCommonSmartListItems( SmartList3 smartList )
		{
			// The assignment replaces the grid's behavior flags instead of adding to them.
			smartList.Grid.BehaviorFlags =
				DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.NoHotTrack |
				DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.NoTooltip |
				DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.UseGridSorter;
			// Removing the add, edit, delete, reorder and select-all buttons, along with the
			// duplicate and clipboard options, leaves a list the user can only pick from.
			smartList.RemoveFromButtons(
				new ButtonEnum[] { 
					ButtonEnum.Add,
					ButtonEnum.Edit,
					ButtonEnum.Delete,
					ButtonEnum.Up,
					ButtonEnum.Down,
					ButtonEnum.SelectAll} );
			smartList.RemoveFromOptions(
				new OptionEnum[] {
					OptionEnum.Duplicate,
					OptionEnum.Cut,
					OptionEnum.Copy,
					OptionEnum.Paste,
					OptionEnum.SelectAll
				});
		}

		private void FillSmartListForCountry( SmartList3 smartList, 
													CountryType country )
		{
			smartList.Clear();
			if( country == CountryType.UNKNOWN ) 
			{
                // For the all-countries tab, NorthAmerica lists only the USA and Canada set, and
                // any other format lists the global set.
                CountryProductType filter = this._format == AddressFormats.NorthAmerica ? CountryProductType.USACAN : CountryProductType.Global;
                Countries countries = State.GetCountries( filter );
                foreach (CountryInfo ci in countries.Values)
                {
                    AddRows(smartList, ci);
                }
			}
			else 
			{
				AddRows( smartList, State.GetCountryInfo( country ) );
			} 
			// FillTable runs after every row is added. The Clear at the start keeps a second fill
			// from adding to the rows of the first.
			smartList.FillTable();
		}

		private static void AddRows( SmartList3 sl, CountryInfo ci )
		{
			// A null CountryInfo adds no rows.
			if (ci != null) 
			{
				CountryType ctryType = ci.CountryType;
				foreach (StateInfo si in ci.Values) 
				{
					DataRow r = sl.NewRow();
					r["Code"] = si.Abbreviation;
					r["Name"] = si.DisplayName;
					r["country"] = ctryType;
					sl.AddRow( r );
				}
			}
		}
	}
}

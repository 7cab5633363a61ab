/*
 * Reads and adds cost codes in an accounting system through the request helpers inherited from
 * MBCom (MBUserRq, MBSQL, MBQuery, MBAdd), and maintains a company document whose master phase
 * list is filled from the phase table or a price list's categories. Phases come from _xm8State's
 * core tables and categories from its price list. _pMBCompanyDoc is shared by the XML round-trip
 * methods and must be assigned through CurrentCompanyDoc before any of them run, since they
 * dereference it unchecked. Company XML passes in and out as UTF-8 strings, so what GetCompanyXML
 * returns can be edited and handed back to SetCompanyXML or SetMastPhasesXML.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Text;

using Core.Data.ThirdPartyApps;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

using Ixrerio.Data.PLDoc;

namespace Ixrerio.Rpt.ProjAB
{
	public class MBXm8Setup : MBCom, IMBData
	{
		/// <summary>
		/// Source of the phase table and price lists; when it is null, FillMasterPhasesDoc does
		/// nothing and FillMasterCatsDoc returns false.
		/// </summary>
		Ixrerio.Interface.ITables.IXm8State _xm8State;
		/// <summary>
		/// Assigned only through CurrentCompanyDoc; every member that reads MBPhaseLists assumes it
		/// is set.
		/// </summary>
		private Ixrerio.Data.ProjDoc.MBCompanyDoc _pMBCompanyDoc;

		/// <summary>
		/// Chains with empty credentials; SetCompany, SetUser and SetPassword can fill them in
		/// afterwards.
		/// </summary>
		public MBXm8Setup( Ixrerio.Interface.ITables.IXm8State xm8State ) : this( "", "", "", xm8State )
		{
		}
		/// <summary>
		/// Column names shared by FillCostCodeTable and GetMBCostCodes; a table passed to
		/// GetMBCostCodes also needs a "fullCostCodeField" column.
		/// </summary>
		public const string MB_COL_COSTCODE_ID = "mbCostCodeId";//colName
		public const string MB_COL_COSTCODE_DESC = "mbCostCodeDesc";//colName
		/// <summary>
		/// Attribute tags read from each z:row element that an MBSQL query returns.
		/// </summary>
		private static readonly XMLTag ATTR_OBJECT_ID		= XMLTagStrings.GetTag( "ObjectID" );
		public const string MB_DT_COSTCODE_DESC = "CCDESC";
		public const string MB_DT_COSTCODE_NUMBER = "CCNUMBER";
		private static readonly XMLTag ATTR_DESC				= XMLTagStrings.GetTag( "Desc" );
		
		/// <summary>
		/// Used only as a factory for request elements; each call gets its results in a fresh
		/// Document.
		/// </summary>
		protected Document _xmlDoc						= new Document();
		
		public MBXm8Setup( string companyName, string userName, string password, Ixrerio.Interface.ITables.IXm8State xm8State) : base( companyName, userName, password)
		{
			_xm8State = xm8State;
		}
		
/// <summary>
/// Sends an element named CompanyNamesGet as a user request, and the company names land in
/// retCompaniesDoc.
/// </summary>
public bool GetCompanies( Document retCompaniesDoc )
		{
			Element root			= _xmlDoc.CreateElement();
			root.Name				= "CompanyNamesGet";

			return MBUserRq( root, retCompaniesDoc, "CompanyNamesGet", false );
		}

		/// <summary>
		/// Returns true only when the query succeeds and yields no row, so a failed query and an
		/// occupied range both give false.
		/// </summary>
		public bool CheckCostCodeRange( int low, int high )//MB-138
		{
			string lowStr = string.Format( "{0}", low );
			string highStr = string.Format("{0}", high); //MB-394
			string queryStr = "SELECT ObjectID FROM CostCode WHERE ObjectID &gt; " + lowStr + " AND ObjectID &lt; " + highStr;
			Document doc = new Document();
			if ( MBSQL( queryStr, doc ) )
			{
				// A first z:row child means at least one cost code matched.
				Element row = doc.FindXMLChildElement( XMLTagStrings.GetTag( "z:row" ), null );
				if ( row == null )//empty, available
				{
					return true;
				}
				return false;	//not empty, not available
			}
			else 
			{
				return false;	//error, not available
			}
		}
		
		// Check that the cost code exists.
		public bool CheckCostCode( string mbCostCodeIDStr )
		{
			// look up field in job setup table
			Element costCode							= _xmlDoc.CreateElement( XMLTagStrings.GetTag( "CostCode" ) );
			// Builds CostCode/ObjectRef/ObjectID as the query key for the requested id.
			Element objRef							= _xmlDoc.CreateElement( XMLTagStrings.GetTag( "ObjectRef" ) );
			Element objID							= _xmlDoc.CreateElement( XMLTagStrings.GetTag( "ObjectID" ) );
			objID.Value								= mbCostCodeIDStr;
			objRef.AppendChild( objID );
			costCode.AppendChild( objRef );

			Document doc							= new Document();
			if ( MBQuery( costCode, doc, "CostCode" ) )
			{
				Element returnCostCode				= doc.FindXMLChildElement( XMLTagStrings.GetTag( "ObjectRef" ), null );
				if ( returnCostCode != null )//valid cost code
				{
					objID							= returnCostCode.FirstChild;
					double testDouble, returnDouble;
					// Ids are compared as numbers, so "100" and "100.0" match; if either string
					// fails to parse, the result is false.
					if ( objID != null && MBCom.ToDouble( mbCostCodeIDStr, out testDouble ) && MBCom.ToDouble( objID.Value, out returnDouble ) && testDouble == returnDouble )
					{
						return true;
					}
				}
			}

			return false;
		}
		
		/// <summary>
		/// Sends a CostCode element holding ObjectRef/ObjectID, Desc and CostDivisionRef/ObjectID,
		/// the last carrying szDiv.
		/// </summary>
		public bool AddCostCode( string szMbId, string szDesc, string szDiv, out int retStr )
		{
			string desc = szDesc;
			if ( desc.Length > 30 )
			{
				desc = desc.Substring( 0, 29 );	//max length is 30
			}
			Element costCode							= _xmlDoc.CreateElement( XMLTagStrings.GetTag( "CostCode" ) );
						Element objRef							= _xmlDoc.CreateElement( XMLTagStrings.GetTag( "ObjectRef" ) );
						Element objID							= _xmlDoc.CreateElement( XMLTagStrings.GetTag( "ObjectID" ) );
						Element desc_							= _xmlDoc.CreateElement( XMLTagStrings.GetTag( "Desc" ) );
						Element costDivRef						= _xmlDoc.CreateElement( XMLTagStrings.GetTag( "CostDivisionRef" ) );
						Element objID2							= _xmlDoc.CreateElement( XMLTagStrings.GetTag( "ObjectID" ) );

						objID.Value								= szMbId;
						desc_.Value								= desc;
						objID2.Value							= szDiv;

						objRef.AppendChild( objID );
			costDivRef.AppendChild( objID2 );

			costCode.AppendChild( objRef );
			costCode.AppendChild( desc_ );
			costCode.AppendChild( costDivRef );
			
			Document doc							= new Document();
			bool retVal								= MBAdd( costCode, doc, "CostCode" ) ;
			// Reads the error status straight after MBAdd so it belongs to this request; retStr is
			// set whether or not the add succeeded.
			retStr									= GetErrorStatus();
			return retVal;
		}
		
		public bool GetTaxJurisdiction( int id, Document retTaxDoc )
		{
			// The id goes into the query as a plain decimal string, for example 7 becomes "7".
			string key							= string.Format( "{0}", id );

			Element salesTaxDistrict				= _xmlDoc.CreateElement( XMLTagStrings.GetTag( "SalesTaxDistrict" ) );
			Element objRef							= _xmlDoc.CreateElement( XMLTagStrings.GetTag( "ObjectRef" ) );
			Element objID							= _xmlDoc.CreateElement( XMLTagStrings.GetTag( "ObjectID" ) );
			
			objRef.AppendChild( objID );
			salesTaxDistrict.AppendChild( objRef );

			objID.Value								= key;
			
			return MBQuery( salesTaxDistrict, retTaxDoc, "SalesTaxDistrict" );
		}

		/// <summary>
		/// These setters overwrite the credential fields held by the base class.
		/// </summary>
		public void SetCompany( string szCompName )
		{
			_szCompanyName = szCompName;
		}

		public void SetUser( string szUser )
		{
			_szUserName = szUser;
		}

		public void SetPassword( string szPassword )
		{
			_szPassword = szPassword;
		}

		/// <summary>
		/// Returns null with errorMsg set when the query fails or finds no rows. If forSL is true,
		/// the description column holds the bare description; otherwise it holds "code- desc", for
		/// example "100- Labor".
		/// </summary>
		public DataTable FillCostCodeTable( bool forSL, out string errorMsg )
		{
			errorMsg						= "";
			
			Document doc					= new Document();

			int nRet = 0;
			if ( !MBSQL( "SELECT ObjectID, Desc, Unit FROM CostCode", doc ))
			{
				nRet						= GetErrorStatus();
				// Status 12806 gets RS.TP_SEC_COST_CODE; failing that, a stopped connection is
				// checked before falling back to the generic message with the base error text.
				if ( nRet == 12806 )
				{
					errorMsg					= RS.TP_SEC_COST_CODE;
				}
				else if ( !IsComWorking() || !IsWorking() )
				{
					errorMsg					= RS.TP_API_CLOSED;
				}
				else 
				{
					errorMsg					= RS.TP_UNKNOWN_ERROR( GetErrorMsg() );
				}
				return null;
			}
			
			Element elItem				= doc.FindXMLChildElement( XMLTagStrings.GetTag( "z:row" ), null );
			if ( elItem == null)
			{
				errorMsg					= RS.TP_NO_COST_CODES_FOUND( Core.Data.ApplicationData.GetApplicationForDisplay() );
				return null;
			}

			DataTable table					= new DataTable( "CostCodeTable" );
			DataColumn col					= table.Columns.Add( MB_COL_COSTCODE_ID, typeof( string ) );
			col.Caption						= "ID";

			col								= table.Columns.Add( MB_COL_COSTCODE_DESC, typeof( string ) );
			col.Caption						= RS.TP_COL_DESC;

			while( elItem != null)
			{
				string costCode				= elItem.GetAttributeValue( ATTR_OBJECT_ID );
				string desc					= elItem.GetAttributeValue( ATTR_DESC );
				
				// Trailing white space is trimmed, and a code that is then empty is skipped.
				costCode					= costCode.TrimEnd( MBDef.WHITE_SPACE_CHARS );
				desc						= desc.TrimEnd( MBDef.WHITE_SPACE_CHARS );	// v15 bug
				
				if ( !IsEmpty( costCode ) )
				{
					int dotPos              = costCode.IndexOf('.');
					int costCodeLen         = costCode.Length;
					// Keeps at most three digits after the dot: "12.34567" has its dot at 2 and
					// length 8, so 8-2=6>4 and it becomes "12.345", while "12.345" gives 6-2=4 and
					// stays unchanged.
					if((dotPos>=0) && ((costCodeLen-dotPos)>4))
					{
						costCode            = costCode.Substring(0,dotPos+4);
					}
					
					if ( !forSL )
					{
						string concatDesc			= costCode + "- " + desc;
						
						DataRow newRow				= table.NewRow();
						newRow[ MB_COL_COSTCODE_ID ]		= costCode;
						newRow[ MB_COL_COSTCODE_DESC ]		= concatDesc;

						table.Rows.Add( newRow );
					}
					else
					{
						DataRow newRow				= table.NewRow();
						newRow[ MB_COL_COSTCODE_ID ]		= costCode;
						newRow[ MB_COL_COSTCODE_DESC ]		= desc;

						table.Rows.Add( newRow );
					}
				}

				// Walks the siblings of the first row until none remain.
				elItem						= elItem.NextSib;
			}

			return table;
		}

		public void SetupCostCodes( MBMastPhasesDoc mastPhasesDoc, int baseNumber )
		{
		}

		/// <summary>
		/// Adds each phase not already in mastPhasesDoc and records its id in defPhaseList; phases
		/// already present are left alone, so repeated calls add nothing twice.
		/// </summary>
		public void FillMasterPhasesDoc( Ixrerio.Data.ProjDoc.MBMastPhasesDoc mastPhasesDoc, Ixrerio.Data.ProjDoc.MBPhaseListDoc defPhaseList )
		{
			if ( _xm8State == null || _xm8State.CoreTables.Phase == null )
			{
				return;
			}
			
			List<PhaseSelectionItem> phases			= _xm8State.CoreTables.Phase.GetSelectionItems( false, false );

			if ( phases == null )
			{
				return;
			}

			foreach ( PhaseSelectionItem row in phases )
			{
				Ixrerio.Data.ProjDoc.MBPhaseDoc phaseDoc	= new MBPhaseDoc();
				if ( !mastPhasesDoc.Get( row.Phase, phaseDoc ) )
				{
					phaseDoc.ID						= row.Phase;
					phaseDoc.Description			= row.Description;

					mastPhasesDoc.Add( phaseDoc );
					defPhaseList.AddPhaseID( row.Phase );
				}
			}
		}

		/// <summary>
		/// Returns true whenever the named price list is selected, even if it has no categories.
		/// New category codes are added to mastPhasesDoc and defPhaseList the same way as phases.
		/// </summary>
		public bool FillMasterCatsDoc( Ixrerio.Data.ProjDoc.MBMastPhasesDoc mastPhasesDoc, Ixrerio.Data.ProjDoc.MBPhaseListDoc defPhaseList, string plName )
		{
			PLDoc priceListDoc						= null;

			if ( _xm8State != null )
			{
				IPriceList pl						= _xm8State.Xm8Tables.PriceList;
				if ( pl != null )
				{
					string errMsg					= null;
					if ( !pl.SelectDoc( plName, ref priceListDoc, ref errMsg ) )
					{
						priceListDoc				= null;
					}
				}
			}

			if ( priceListDoc != null )
			{
				CategoriesDoc catsDoc				= priceListDoc.Categories;
				CategoryDoc catDoc					= null;
				if ( catsDoc != null && catsDoc.GetFirst( out catDoc ) )
				{
					do
					{
						MBCatDoc mbCatDoc			= new MBCatDoc();
						if ( !mastPhasesDoc.Get( catDoc.Code, mbCatDoc ) )
						{
							mbCatDoc.ResetDoc();
							mbCatDoc.Cat			= catDoc.Code;
							mbCatDoc.Description	= catDoc.Desc;
							mastPhasesDoc.Add( mbCatDoc );
							defPhaseList.AddCat( catDoc.Code );
						}
					}
					while ( catsDoc.GetNext( ref catDoc ) );
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Merges fetched cost codes into the caller's table. If a code's id already exists with a
		/// description equal ignoring case, the code is dropped and exactDuplicatesExcluded is set.
		/// If the id exists with a different description, the code is still added and its id goes
		/// into duplicateList, which stays null when there are none. Example: with "100"/"Labor"
		/// present, "100"/"LABOR" is skipped, while "100"/"Material" is added and lists "100".
		/// </summary>
		public bool GetMBCostCodes( DataTable table, out List<string> duplicateList, out bool exactDuplicatesExcluded, out string errorMsg )
		{
			duplicateList				= null;
			exactDuplicatesExcluded		= false;
			DataTable ccTable			= FillCostCodeTable( true, out errorMsg );
			if ( ccTable == null )
			{
				return false; // check the error msg.
			}

			foreach ( DataRow fRow in ccTable.Rows )
			{
				DataRow row				= table.NewRow();
				string id				= (string)fRow[ MB_COL_COSTCODE_ID ];
				row[ MB_COL_COSTCODE_ID ]	= id;

				string description		= (string)fRow[ MB_COL_COSTCODE_DESC ];
				row[ MB_COL_COSTCODE_DESC ] = description;

				// Single quotes are doubled because DataTable.Select filter syntax needs that
				// inside a quoted literal.
				DataRow[] existingRows	= table.Select( String.Format( "{0}='{1}'", MB_COL_COSTCODE_ID, id.Replace( "'", "''" ) ) );
				if ( existingRows.Length > 0 )
				{
					bool descMatches		= false;
					foreach ( DataRow eRow in existingRows )
					{
						string eDesc		= (string)eRow[ MB_COL_COSTCODE_DESC ];
						if ( String.Compare( eDesc, description, true ) == 0 )
						{
							descMatches		= true;
							break;
						}
					}

					if ( descMatches )
					{
						exactDuplicatesExcluded	= true;
						continue;
					}

					if ( duplicateList == null )
					{
						duplicateList		= new List<string>();
					}

					duplicateList.Add( id );
				}

				// save concatenated col for sorting
				row[ "fullCostCodeField" ] = id + " - " + description;
				// Rows added earlier in this loop are searched too, so duplicates within the
				// fetched set are caught.
				table.Rows.Add( row );
			}

			return true;
		}

		/// <summary>
		/// Replaces the master list with the parsed XML plus the fees and bsc cost codes, then
		/// copies across the items of the other kind from the current master: phases when catMode
		/// is set, categories otherwise.
		/// </summary>
		public void SetMastPhasesXML( bool catMode, string mastPhasesXML, string feesCostCodeID, string feesCostCodeDesc, string bscCostCodeID, string bscCostCodeDesc )
		{
			// add MB fees and its related MB cost code
			string eee								= mastPhasesXML;
			// UTF-8, as in GetCompanyXML and SetCompanyXML, so non-ASCII text survives the round trip.
			UTF8Encoding enc						= new UTF8Encoding();
			Byte[] data								= enc.GetBytes( eee );
			MBMastPhasesDoc doc						= new MBMastPhasesDoc();
			doc.Load( data, false );
			doc.FeesMBCostCode						= feesCostCodeID;
			doc.FeesMBCostCodeDesc					= feesCostCodeDesc;
			//MB-448 Missing Cost Codes
			doc.BscMBCostCode						= bscCostCodeID;
			doc.BscMBCostCodeDesc					= bscCostCodeDesc;
			
			//Carry over the phases or categories of the current company doc.
			MBMastPhasesDoc phasesDoc = _pMBCompanyDoc.MBPhaseLists.MasterMBPhases;
			if(catMode)
			{
				MBPhaseDoc phase = new MBPhaseDoc();
				if(phasesDoc.GetFirst(phase))
				{
					do
					{
						// A copy is needed because GetNext overwrites phase in place on every
						// step.
						MBPhaseDoc newPhase = new MBPhaseDoc(phase);
						doc.Add(newPhase);
					}
					while(phasesDoc.GetNext(phase, phase));
				}
			}
			else
			{
				MBCatDoc cat = new MBCatDoc();
				if(phasesDoc.GetFirst(cat))
				{
					do
					{
						// Copied for the same reason, since GetNext reuses cat as both cursor and
						// output.
						MBCatDoc newCat = new MBCatDoc(cat);
						doc.Add(newCat);
					}
					while(phasesDoc.GetNext(cat, cat));
				}
			}

			_pMBCompanyDoc.MBPhaseLists.MasterMBPhases = doc;
		}

		public bool AutoAddCostCodes()
		{
			//  Auto adding cost codes have been disabled, these will auto-create on export in ccm8.exe
			SetupCostCodes( _pMBCompanyDoc.MBPhaseLists.MasterMBPhases, 1000 );
			return true;
		}
		
		/// <summary>
		/// True when the master list holds at least one category.
		/// </summary>
		public bool CategoriesInited
		{
			get
			{
				MBCatDoc cat = new MBCatDoc();
				return _pMBCompanyDoc.MBPhaseLists.MasterMBPhases.GetFirst( cat );
			}
		}
		
		public IXm8State GetXm8State()
		{
			return _xm8State;
		}

		public string GetCompanyXML( bool catMode, string plNameToUpdateCats )
		{
			MBMastPhasesDoc mastPhasesDoc			= _pMBCompanyDoc.MBPhaseLists.MasterMBPhases;
			MBPhaseListDoc defPhaseCatList			= new MBPhaseListDoc();
			MBPhaseListDoc phaseList;
			// FindPhaseListDoc fills defPhaseCatList when the default list exists; otherwise a
			// list with object id "0" is created, added and used instead.
			if ( !_pMBCompanyDoc.MBPhaseLists.FindPhaseListDoc( defPhaseCatList, "0-None(default phase)" ) )
			{
				phaseList							= new MBPhaseListDoc();
				phaseList.MBObjectID				= "0";
				phaseList.MBDesc					= "0-None(default phase)";
				_pMBCompanyDoc.MBPhaseLists.Add( phaseList );
				defPhaseCatList						= phaseList;
			}

			// phases outside catMode, price list categories in catMode.
			if ( !catMode )
			{
				FillMasterPhasesDoc( mastPhasesDoc, defPhaseCatList );
			}
			else if ( !String.IsNullOrEmpty( plNameToUpdateCats ) )
			{
				FillMasterCatsDoc( mastPhasesDoc, defPhaseCatList, plNameToUpdateCats );
			}

			byte[] data;
			// Serializes the whole company document after the fill, so the string includes any
			// phases or categories just added.
			_pMBCompanyDoc.Save( out data, false );
			UTF8Encoding enc						= new UTF8Encoding();
			string companyXML						= enc.GetString( data );
			return companyXML;
		}

		/// <summary>
		/// Loads into the existing company document, so CurrentCompanyDoc must already be set.
		/// </summary>
		public void SetCompanyXML( string companyXML )
		{
			UTF8Encoding enc	= new UTF8Encoding();
			byte[] data			= enc.GetBytes( companyXML );		

			_pMBCompanyDoc.Load( data, false );
		}

		public MBCompanyDoc CurrentCompanyDoc
		{
			get { return _pMBCompanyDoc; }
			set { _pMBCompanyDoc = value; }
		}
	};


}
